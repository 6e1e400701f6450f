/*
 * Data holder whose value column is a string while money and diamond are ints.
 */
using UnityEngine;
public class BaseInvitationTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("value")]
    public string m_value;
    /// <summary>
    /// The field keeps the spelling m_descprition while its column is description.
    /// </summary>
    [ColumnMapping("description")]
    public string m_descprition;
    [ColumnMapping("money")]
    public int m_money;
    [ColumnMapping("diamond")]
    public int m_diamond;
}
