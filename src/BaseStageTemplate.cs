/*
 * Data holder of one int area, seven string columns type1 to type7, and stage, place and pvp; only
 * area and pvp are ints.
 */
using UnityEngine;
public class BaseStageTemplate
{
    /// <summary>
    /// stage holds task IDs as text rather than an int, and the pvp column maps to the field
    /// m_pvpId.
    /// </summary>
    [ColumnMapping("area")]
    public int m_area;
    //第一行按钮类型
    [ColumnMapping("type1")]
    public string m_type1;
    //第二行按钮类型
    [ColumnMapping("type2")]
    public string m_type2;
    //第三行按钮类型
    [ColumnMapping("type3")]
    public string m_type3;
    //第四行按钮类型
    [ColumnMapping("type4")]
    public string m_type4;
    //第五行按钮类型
    [ColumnMapping("type5")]
    public string m_type5;
    //第六行按钮类型
    [ColumnMapping("type6")]
    public string m_type6;
    //第七行按钮类型
    [ColumnMapping("type7")]
    public string m_type7;
    //任务ID
    [ColumnMapping("stage")]
    public string m_stage;
    //新场景
    [ColumnMapping("place")]
    public string m_place;
    //PVP匹配按钮对应ID
    [ColumnMapping("pvp")]
    public int m_pvpId;
}
