/*
 * Two int fields, id and rmb, each tied to its column by ColumnMapping.
 */
using UnityEngine;
public class BaseLimitTemplate
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("rmb")]
    public int m_rmb;
}
