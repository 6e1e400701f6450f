/*
 * Five int fields with lv in place of an id: exp, gold, diamond and energy.
 */
using UnityEngine;
public class  BaseLvUpTemplate
{
    [ColumnMapping("lv")]
    public int m_lv;
    [ColumnMapping("exp")]
    public int m_exp;
    [ColumnMapping("gold")]
    public int m_gold;
    [ColumnMapping("diamond")]
    public int m_diamond;
    [ColumnMapping("energy")]
    public int m_energy;
}
