/*
 * Data holder whose fields, each tied by ColumnMapping, are all ints except icon and description;
 * chance and rechance are separate int columns.
 */
using UnityEngine;
public class  BaseMarkTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("grid")]
    public int m_grid;
    [ColumnMapping("level")]
    public int m_level;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("amount")]
    public int m_amount;
    [ColumnMapping("icon")]
    public string m_icon;
    [ColumnMapping("chance")]
    public int m_chance;
    [ColumnMapping("rechance")]
    public int m_rechance;
    [ColumnMapping("description")]
    public  string m_description;
}
