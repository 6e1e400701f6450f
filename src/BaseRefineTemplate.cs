/*
 * Data holder of int id, relv, color, type and suit and text name and icon, each tied to its
 * column by ColumnMapping.
 */
using UnityEngine;

public class BaseRefineTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("relv")]
    public int m_relv;
    [ColumnMapping("icon")]
    public string m_icon;
    [ColumnMapping("color")]
    public int m_color;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("suit")]
    public int m_suit;
}
