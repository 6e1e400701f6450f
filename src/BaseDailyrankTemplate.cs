/*
 * Int id, cash and diamond fields, each tied to its column by ColumnMapping.
 */
using UnityEngine;
public class BaseDailyrankTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("cash")]
    public int m_cash;
    [ColumnMapping("diamond")]
    public int m_diamond;
}
