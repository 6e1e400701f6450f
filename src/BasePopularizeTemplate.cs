/*
 * Two int fields, lv and popularize, each tied to its column.
 */
using UnityEngine;
public class  BasePopularizeTemplate
{
    [ColumnMapping("lv")]
    public int m_lv;

    [ColumnMapping("popularize")]
    public int m_popularize;
}
