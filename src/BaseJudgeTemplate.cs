/*
 * Has lv but no id field; the joy column maps to m_fun, not to a field named after it.
 */
using UnityEngine;
public class  BaseJudgeTemplate
{
    [ColumnMapping("lv")]
    public int m_lv;

    [ColumnMapping("joy")]
    public int m_fun;

    [ColumnMapping("art")]
    public int m_art;

    [ColumnMapping("technology")]
    public int m_technology;
}
