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
}
