/*
 * Attaches a Staff to a scene model. SetPvPDate uses the company's own staff when serialId is
 * known and otherwise builds one from the template. Play only records the action name in
 * curAction.
 */
using UnityEngine;

/// <summary>
/// 场景里的员工模型
/// </summary>
public class Role : MonoBehaviour
{
    public Staff staff;
    public Animation m_Animation;
    public string curAction = string.Empty; //正在播放的动作

    /// <summary>
    /// PVP 里的员工: 我方按唯一id取公司的员工, 对手按员工表建
    /// </summary>
    public void SetPvPDate(BaseStaffTemplate staffTemplate, int serialId)
    {
        if (!MainScripts.playDataManage.company.staffList.TryGetValue(serialId, out staff))
        {
            staff = new Staff();
            staff.SetBaseId(staffTemplate.m_Id);
        }
    }

    public void Play(string action, WrapMode mode)
    {
        curAction = action;
    }
}
