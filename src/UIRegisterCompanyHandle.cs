/*
 * Handles creating a company on first entry. FirstRegisterGame loads the panel, and the OK click
 * sends a create-role request with the typed name. CreateRoleHandle then handles the reply: it
 * enters the game with the new role id or shows an error.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 首次进入区服（没有角色）时的注册公司面板
/// </summary>
public class UIRegisterCompanyHandle : MonoBehaviour
{
	private GameObject m_registerCompanyPanel;	//  注册公司面板

	public IEnumerator FirstRegisterGame ()
	{
		if (m_registerCompanyPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_registerCompanyPanel, "Windows/Login/RegisterCompanyPanel", MainScripts.GetAnchor.transform, true);
		}
		yield return null;
	}

	//  确定：以输入的公司名创建角色（10, 3）
	private void RegisterCompanyOkBtnClick ()
	{
		ClientSocketData.loginData.createRole_Write.roleName = m_registerCompanyPanel.transform.FindChild ("companyNameInput").GetComponent<UIInput> ().value;
		ClientSocketData.loginData.createRole_Write.send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	//  创建角色回复：成功则以新角色进入游戏，失败提示，面板留着
	public void CreateRoleHandle ()
	{
		Login_Data.CreateRole_Read createRole = ClientSocketData.loginData.createRole_Read;
		if (createRole.result != 0) {
			// Result 1 means the name is taken. Any other nonzero result shows the generic failure
			// text. In both cases the panel stays open for another try.
			MainScripts.GetAnchor.GetComponent<NewsHandle> ().ShowPrompt ("创建失败", createRole.result == 1 ? "该公司名已被使用" : "创建失败");
			return;
		}
		LoadingResourceType.DestoryObject (m_registerCompanyPanel);
		UIGameLoginHandle login = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle> ();
		login.playerId = createRole.nRoleId;
		login.CreatAfterEnterGame ();
	}
}
