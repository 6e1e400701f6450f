using UnityEngine;
/// <summary>
/// One row of the staff level table; exp is read per id.
/// </summary>
public class  BaseStaffLvTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("exp")]
    public int m_exp;
}
