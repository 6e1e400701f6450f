/*
 * Id is an int while name and add are both text columns.
 */
using UnityEngine;
public class  BaseNameTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("add")]
    public string m_add;
}
