/*
 * Sends the engine-upgrade request through the game socket's write cache, tagged with the
 * character-fate main command and decision sub-command 3.
 */
using UnityEngine;

/// <summary>
/// 引擎升级界面
/// </summary>
public class EngineUpgradeViewhHandle : MonoBehaviour
{
	//  升级发动机（回复为人物决议子命令 3）
	void EngineUpgrade ()
	{
		ClientSocketData.decisionData.engineUpgrade_Write.Send ((int)MainCMD.CharacterFateReceiveId, (int)DecisionDataCmd.SC_EngineUpgrade, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
}
