/*
 * Data holder with many columns; star, start, value, article, resource and staffid are kept as
 * strings, while money, bossid, enemyicon and image are ints, each tied by ColumnMapping.
 */
using UnityEngine;
public class BaseCopyCityTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("area")]
    public int m_area;
    /// <summary>
    /// Both area and place come as an int code plus a separate text name column.
    /// </summary>
    [ColumnMapping("areaname")]
    public string m_areaname;
    [ColumnMapping("place")]
    public int m_place;
    [ColumnMapping("placename")]
    public string m_placename;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("lv")]
    public int m_lv;
    [ColumnMapping("style")]
    public string m_style;
    [ColumnMapping("star")]
    public string m_star;
    [ColumnMapping("bossid")]
    public int m_bossid;
    [ColumnMapping("start")]
    public string m_start;
    [ColumnMapping("value")]
    public string m_value;
    [ColumnMapping("money")]
    public int m_money;
    [ColumnMapping("article")]
    public string m_article;
    [ColumnMapping("resource")]
    public string m_resource;
    [ColumnMapping("summary")]
    public string m_summary;
    [ColumnMapping("enemyicon")]
    public int m_enemyicon;
    [ColumnMapping("staffid")]
    public string m_staffid;
    [ColumnMapping("image")]
    public int m_image;
}
