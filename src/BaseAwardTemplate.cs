/*
 * Id, type and description fields, each tied to a column by ColumnMapping.
 */
using UnityEngine;
public class BaseAwardTemplate
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("type")]
    public int m_type;

    [ColumnMapping("description")]
    public string m_description;
}
