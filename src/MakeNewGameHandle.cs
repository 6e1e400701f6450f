using UnityEngine;

/// <summary>
/// 新建游戏面板
/// </summary>
public class MakeNewGameHandle : MonoBehaviour
{
	private GameObject m_MakeNewGamePanel;	//  新建游戏面板

	//  对战中新建游戏：主题和类型由关卡给定（battleStyle 为开发流程、pve 或 pvp）
	public void OpenCreateNewGameInMatch (byte battleStyle, int theme, int style)
	{
		ClientSocketData.createGameData.newGameDataManager.curTheme = MainScripts.GetDataBase.typeexpand [theme];
		ClientSocketData.createGameData.newGameDataManager.curStyle = MainScripts.GetDataBase.typeexpand [style];
		ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel = MainScripts.GetDataBase.typeemphasisList.Find (p => p.m_theme == theme && p.m_type == style);
		if (m_MakeNewGamePanel == null) {
			LoadingResourceType.GetResourceLoad (out m_MakeNewGamePanel, "Windows/MakeGameView/MakeNewGamePanel", MainScripts.GetAnchor.transform, true);
		}
		m_MakeNewGamePanel.transform.FindChild ("contents/themeTxt").GetComponent<UILabel> ().text = MainScripts.GetDataBase.typeexpand [theme].m_name;
		m_MakeNewGamePanel.transform.FindChild ("contents/styleTxt").GetComponent<UILabel> ().text = MainScripts.GetDataBase.typeexpand [style].m_name;
	}
}
