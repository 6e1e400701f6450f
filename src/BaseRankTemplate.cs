/*
 * Data holder whose id field is the lowercase m_id rather than the m_Id used in the other
 * templates.
 */
using UnityEngine;
public class  BaseRankTemplate
{
    [ColumnMapping("id")]
    public int m_id;

    [ColumnMapping("type")]
    public int m_type;

    [ColumnMapping("name")]
    public string m_name;

    /// <summary>
    /// These column names contain a space, description 1 and description 2, while the field names
    /// drop it.
    /// </summary>
    [ColumnMapping("description 1")]
    public string m_description1;

    [ColumnMapping("description 2")]
    public string m_description2;

    [ColumnMapping("resource")]
    public string m_resource;

}
