using UnityEngine;
/// <summary>
/// One row of the share text table, with no id column.
/// </summary>
public class BaseShareTemplate
{
    #region 基本属性
    /// <summary>
    /// 名称
    /// </summary>
    [ColumnMapping("name")]
    public string m_name;

    /// <summary>
    /// 描述1
    /// </summary>
    [ColumnMapping("description1")]
    public string m_description1;

    /// <summary>
    /// 描述2
    /// </summary>
    [ColumnMapping("description2")]
    public string m_description2;

    #endregion
}
