/*
 * Shows the team-skill panel with the current game's name for two seconds. It must be run as a
 * coroutine. Each run loads its own panel, so overlapping runs don't share one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 制作游戏中的团队技能表现
/// </summary>
public class StaffTeamSkillHandle : MonoBehaviour
{
	private const float SHOW_TIME = 2f;	//  展示时间

	//  展示团队技能面板，SHOW_TIME 秒后关闭
	public IEnumerator StartPlayTeamSkill ()
	{
		GameObject teamSkillPanel;
		LoadingResourceType.GetResourceLoad (out teamSkillPanel, "Windows/MakeGameView/TeamSkillPanel", MainScripts.GetAnchor.transform, true);
		teamSkillPanel.transform.FindChild ("gameNameTxt").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.curGameName;
		yield return new WaitForSeconds (SHOW_TIME);
		LoadingResourceType.DestoryObject (teamSkillPanel);
	}
}
