/*
 * Data holder of five int fields, each tied by ColumnMapping to the column it is named after.
 */
using UnityEngine;
public class BaseActrewardTemplate
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("value")]
    public int m_value;

    [ColumnMapping("money")]
    public int m_money;

    [ColumnMapping("research")]
    public int m_research;

    [ColumnMapping("diamond")]
    public int m_diamond;
}
