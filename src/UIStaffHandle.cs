/*
 * Keeps the company's staff data and scene models in step with server replies. UpdateStaffList
 * rebuilds staffList from the staff-list reply and gives each staff member a Role model.
 * UpdateAngelSurTime stores angel timers and puts a head mark on staff in the scene. The remaining
 * methods pick the top staff member per department and colour name labels by grade.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 员工界面
/// </summary>
public class UIStaffHandle : MonoBehaviour
{
	//  停止培训时钟（这里没有走着的时钟）
	public void StopStaffSurTimeCount ()
	{
	}

	//  员工列表回复(12/1): 按唯一id重建公司的员工和三项能力等级, 每个员工在场景里有个模型
	public void UpdateStaffList ()
	{
		Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		// Only staffList is cleared; existing Role models are kept and receive the new Staff
		// object.
		staffList.Clear ();
		foreach (StaffTemplate t in ClientSocketData.staffData.stafflist_Read.staffList) {
			Staff staff = new Staff ();
			staff.m_SerialId = t.m_serialId;
			staff.SetBaseId (t.m_baseid);
			// The three levels from the reply fill the job's three abilities in order; SetBaseId
			// has just created those entries.
			staff.attributeList [staff.GetStaffAbilityOfNum (0)].lv = t.m_lvOne;
			staff.attributeList [staff.GetStaffAbilityOfNum (1)].lv = t.m_lvTwo;
			staff.attributeList [staff.GetStaffAbilityOfNum (2)].lv = t.m_lvThree;
			staffList [t.m_serialId] = staff;
			Role role;
			// A destroyed model compares equal to null, so it is loaded again as well.
			if (!sceneStaffList.TryGetValue (t.m_serialId, out role) || role == null) {
				GameObject model;
				LoadingResourceType.GetResourceLoad (out model, "Model/Role/" + staff.staffTemplate.m_model, MainScripts.GetScencRoot.transform);
				role = model.AddComponent<Role> ();
				sceneStaffList [t.m_serialId] = role;
			}
			role.staff = staff;
		}
	}

	//  天使剩余时间回复(12/8): 场景里的这个员工头顶有天使标记
	public void UpdateAngelSurTime ()
	{
		foreach (Staff_Data.AngelSurType angel in ClientSocketData.staffData.staffAngelSurTime_Read.angelSurTypeList) {
			MainScripts.playDataManage.company.staffList [angel.staffId].AngelSurTime = angel.surTime;
			Role role;
			string markName = "staffHeadAngel" + angel.staffId;
			// The mark's name includes the staff id, so a second reply doesn't add a duplicate
			// mark.
			if (MainScripts.playDataManage.company.sceneStaffList.TryGetValue (angel.staffId, out role) && MainScripts.GetAnchor.transform.FindChild (markName) == null) {
				GameObject mark;
				LoadingResourceType.GetResourceLoad (out mark, "Windows/ScencShow/staffHeadAngel", MainScripts.GetAnchor.transform);
				mark.name = markName;
				mark.AddComponent<StaffHeadAngel> ().SetRole (role.transform);
			}
		}
	}

	//  策划、美术、程序、市场四个部门里星级最高的员工（部门没人则缺）
	public List<Staff> TopAbiltyStaffList ()
	{
		List<Staff> list = new List<Staff> ();
		StaffType[] types = { StaffType.Designer, StaffType.Artist, StaffType.Programmer, StaffType.Market };
		foreach (StaffType type in types) {
			Staff top = null;
			foreach (Staff staff in ToolSet.getSceneStaffList (type)) {
				// Strict greater-than keeps the first staff member found when grades tie.
				if (top == null || staff.grade > top.grade) {
					top = staff;
				}
			}
			if (top != null) {
				list.Add (top);
			}
		}
		return list;
	}

	//  员工名字，颜色按星级（老板和无星级用第 5 种颜色、无描边）
	public void UpdateStaffName (Transform nameLabel, Staff staff)
	{
		UILabel label = nameLabel.GetComponent<UILabel> ();
		if (staff.grade > 0 && staff.staffTemplate.m_type != (int)StaffType.Boss) {
			// Grade 3 uses index 2 of the colour arrays.
			label.color = ConfigurationChange.STAFF_NAME_COLOR [staff.grade - 1];
			label.effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR [staff.grade - 1];
		} else {
			label.color = ConfigurationChange.STAFF_NAME_COLOR [4];
			label.effectStyle = UILabel.Effect.None;
		}
		label.text = staff.m_Name;
	}
}
