/*
 * Shows one game from the company's list in a summary panel under the anchor. The panel is loaded
 * once and reused until it is closed. Closing destroys it, clears the field and has
 * CompanyViewHanle restore the company panel.
 */
using UnityEngine;

/// <summary>
/// 公司历史游戏的单个游戏总结
/// </summary>
public class GameSummaryHandle : MonoBehaviour
{
	private GameObject m_GameSummaryPanel;	//  游戏总结面板

	//  打开公司游戏列表中第 index 个游戏的总结（公司面板此时已缩为 0）
	public void OpenGameSummaryPanelAt (int index)
	{
		if (m_GameSummaryPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_GameSummaryPanel, "Windows/CompanyView/GameSummaryPanel", MainScripts.GetAnchor.transform, true);
		}
		// index is zero-based and must lie within gameList.
		Company_Data.CompanyGame game = ClientSocketData.companyData.companyGames_Read.gameList [index];
		// D2 pads to two digits: index 0 shows 01, index 11 shows 12.
		m_GameSummaryPanel.transform.FindChild ("rank").GetComponent<UILabel> ().text = (index + 1).ToString ("D2");
		m_GameSummaryPanel.transform.FindChild ("gameNameTxt").GetComponent<UILabel> ().text = game.name;
		m_GameSummaryPanel.transform.FindChild ("salas").GetComponent<UILabel> ().text = game.salas.ToString ();
	}

	//  关闭，恢复公司面板
	private void CloseGameSummaryPanel ()
	{
		LoadingResourceType.DestoryObject (m_GameSummaryPanel);
		// Cleared so that the next open loads a fresh panel instead of touching a destroyed one.
		m_GameSummaryPanel = null;
		MainScripts.GetAnchor.GetComponent<CompanyViewHanle> ().RecovetyCompanyInfoPanel ();
	}
}
