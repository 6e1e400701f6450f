/*
 * Id and type are ints; description and content are text, each tied to its column.
 */
using UnityEngine;
public class BaseMailTemplate
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("description")]
    public string m_description;

    [ColumnMapping("content")]
    public string m_content;

    [ColumnMapping("type")]
    public int m_type;
}
