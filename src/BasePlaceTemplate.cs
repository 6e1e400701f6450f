/*
 * Five int fields, id, post, lv, cost and camera, each tied to a column.
 */
using UnityEngine;
public class BasePlaceTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("post")]
    public int m_post;
    [ColumnMapping("lv")]
    public int m_lv;
    [ColumnMapping("cost")]
    public int m_cost;
    [ColumnMapping("camera")]
    public int m_camera;
}
