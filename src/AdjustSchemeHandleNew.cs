/*
 * Shows the adjust-scheme panel while a game is being made, pausing the making timer while it is
 * open. The OK button destroys the panel and resumes the timer.
 */
using UnityEngine;

/// <summary>
/// 制作游戏中的调整方案面板
/// </summary>
public class AdjustSchemeHandleNew : MonoBehaviour
{
	private GameObject m_AdjustSchemePanel;	//  调整方案面板

	//  打开调整方案面板，style 为第几次调整（isAdjustStyle 1、2），打开期间制作暂停
	public void OpenAdjustSchemeHandle (int style)
	{
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().stopMakeGameTime (true);
		if (m_AdjustSchemePanel == null) {
			// The panel is loaded only when the field is null, so reopening it reuses the live
			// copy; the OK handler nulls the field so the next open loads a fresh one.
			LoadingResourceType.GetResourceLoad (out m_AdjustSchemePanel, "Windows/MakeGameView/AdjustSchemePanel", MainScripts.GetAnchor.transform, true);
		}
		Transform contents = m_AdjustSchemePanel.transform.FindChild ("contents");
		contents.FindChild ("gameNameTxt").GetComponent<UILabel> ().text = "— " + ClientSocketData.createGameData.newGameDataManager.curGameName + " —";
		contents.FindChild ("themeTxt").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.curTheme.m_name;
		contents.FindChild ("styleTxt").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.curStyle.m_name;
		// All four labels are refilled on every open from the game currently held by
		// newGameDataManager.
		contents.FindChild ("adjustNum").GetComponent<UILabel> ().text = style.ToString ();
	}

	//  确定：关闭面板，继续制作
	private void AdjustSchemeOkBtnClick ()
	{
		LoadingResourceType.DestoryObject (m_AdjustSchemePanel);
		m_AdjustSchemePanel = null;
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().stopMakeGameTime (false);
	}
}
