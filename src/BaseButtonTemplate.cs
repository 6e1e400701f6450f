/*
 * Three int fields, id, taskid and cueid, each tied to a column by ColumnMapping.
 */
using UnityEngine;
public class BaseButtonTemplate
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("taskid")]
    public int m_taskid;

    [ColumnMapping("cueid")]
    public int m_cueid;
}
