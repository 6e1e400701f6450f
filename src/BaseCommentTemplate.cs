/*
 * Data holder whose ColumnMapping fields come with two untagged ones, point and commentDes, which
 * also lack the m_ prefix.
 */
using UnityEngine;
public class BaseCommentTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("title")]
    public string m_title;
    [ColumnMapping("head")]
    public string m_head;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("comment")]
    public string m_comment;
    public int point;
    public string commentDes;
}
