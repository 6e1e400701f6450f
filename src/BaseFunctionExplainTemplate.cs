/*
 * Field names differ from the columns they map: m_ExplainId to id, m_titleDes to title, m_contDes
 * to content.
 */
using UnityEngine;
public class  BaseFunctionExplainTemplate
{
    [ColumnMapping("id")]
    public int m_ExplainId;

    [ColumnMapping("title")]
    public string m_titleDes;

    [ColumnMapping("content")]
    public string m_contDes;
}
