/*
 * Data holder with no id field: name and shader are text and num is an int, each tied to its
 * column by ColumnMapping.
 */
using UnityEngine;

public class BaseAssetBundleTemplate
{
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("shader")]
    public string m_shader;
    [ColumnMapping("num")]
    public int m_num;
}
