/*
 * If the match panel is still under the anchor after a game is finished, its scale is restored to
 * one.
 */
using UnityEngine;

/// <summary>
/// 排位赛界面
/// </summary>
public class UIGameMatchHandle : MonoBehaviour
{
	//  制作完游戏（销售结果确定后）：排位赛面板还在锚点下时恢复显示
	public void MakeGameFinishHandle ()
	{
		Transform gameMatchPanel = MainScripts.GetAnchor.transform.FindChild ("GameMatchPanel");
		if (gameMatchPanel != null) {
			gameMatchPanel.localScale = Vector3.one;
		}
	}
}
