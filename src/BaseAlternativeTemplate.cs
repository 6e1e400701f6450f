/*
 * Data holder pairing an int id with three text fields, each tied to its column by ColumnMapping.
 */
using UnityEngine;
public class BaseAlternativeTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("company")]
    public string m_company;
    [ColumnMapping("staff")]
    public string m_staff;
    [ColumnMapping("game")]
    public string m_game;
}
