/*
 * Data holder whose name and icon fields are text while id, lv, condition, score and coin are
 * ints, each tied to a column.
 */
using UnityEngine;
public class  BaseEngineTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("lv")]
    public int m_lv;
    [ColumnMapping("icon")]
    public string m_icon;
    [ColumnMapping("condition")]
    public int m_condition;
    [ColumnMapping("score")]
    public int m_score;
    [ColumnMapping("coin")]
    public int m_coin;
}
