/*
 * Switches every model in the company's scene staff list to the work action or the stand action,
 * or makes all of them active again. Role.Play only records the action name.
 */
using UnityEngine;

/// <summary>
/// 场景中员工的动作
/// </summary>
public class StaffActionEvent : MonoBehaviour
{
	private const string WORK_ACT = "act1004";	//  工作动作
	private const string STAND_ACT = "act1001";	//  站立动作

	//  场景中所有员工开始工作
	public void AllStaffGoToWork ()
	{
		foreach (Role role in MainScripts.playDataManage.company.sceneStaffList.Values) {
			role.Play (WORK_ACT, WrapMode.Loop);
		}
	}

	//  场景中所有员工停止工作
	public void AllStaffStopWork ()
	{
		foreach (Role role in MainScripts.playDataManage.company.sceneStaffList.Values) {
			role.Play (STAND_ACT, WrapMode.Loop);
		}
	}

	//  恢复场景中员工的模型显示
	public void ReplyStaffModel ()
	{
		foreach (Role role in MainScripts.playDataManage.company.sceneStaffList.Values) {
			role.gameObject.SetActive (true);
		}
	}
}
