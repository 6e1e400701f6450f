/*
 * Sends the achievement requests through the game socket's shared write cache under the
 * achievement main command. Sub-command 0 asks for the list, and sub-command 1 claims the award
 * for one achievement id.
 */
using UnityEngine;

/// <summary>
/// 成就界面
/// </summary>
public class AchieveViewHandle : MonoBehaviour
{
	//  进入游戏后请求成就列表（回复为成就协议的子命令 0）
	public void LoadOnFinished ()
	{
		ClientSocketData.achieveData.achiveInfo_Write.Send ((int)MainCMD.AchieveReceiveId, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	//  领取成就奖励: 按钮的 index 即成就 id（回复为子命令 1）
	void GetAward (int id)
	{
		ClientSocketData.achieveData.getAward_Write.Send ((int)MainCMD.AchieveReceiveId, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache, id);
	}
}
