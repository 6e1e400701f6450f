/*
 * Plain data holder with no methods: each public field is tagged by ColumnMapping with a column
 * name, and the field's int or string type sets what that column must hold.
 */
using UnityEngine;
public class BaseAchieveTemplate
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("name")]
    public string m_name;

    [ColumnMapping("description")]
    public string m_description;

    [ColumnMapping("type")]
    public int m_type;

    [ColumnMapping("value")]
    public int m_value;

    [ColumnMapping("iconlv")]
    public int m_iconLv;

    [ColumnMapping("train")]
    public int m_train;

    [ColumnMapping("awardtype")]
    public int m_awardType;

    [ColumnMapping("awardvalue")]
    public int m_awardValue;

    [ColumnMapping("progress")]
    public int m_progress;

    [ColumnMapping("add")]
    public int m_add;
}
