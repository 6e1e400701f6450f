/*
 * Unlike the other templates it derives from MonoBehaviour, so an instance is a Unity component on
 * a GameObject; its fields are ints except item, a string, each tied by ColumnMapping.
 */
using UnityEngine;
public class BaseRewardTemplate : MonoBehaviour
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("type")]
    public int m_type;

    [ColumnMapping("subid")]
    public int m_subid;

    [ColumnMapping("getcondition")]
    public int m_getcondition;

    [ColumnMapping("physical")]
    public int m_physical;

    [ColumnMapping("money")]
    public int m_money;

    [ColumnMapping("diamond")]
    public int m_diamond;

    [ColumnMapping("experience")]
    public int m_experience;

    [ColumnMapping("fans")]
    public int m_fans;

    [ColumnMapping("staff")]
    public int m_staff;

    [ColumnMapping("item")]
    public string m_item;
}
