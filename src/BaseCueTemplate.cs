/*
 * Id, text and area fields, each tied to its column by ColumnMapping.
 */
using UnityEngine;
public class BaseCueTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("text")]
    public string m_text;
    [ColumnMapping("area")]
    public int m_area;
}
