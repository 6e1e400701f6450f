/*
 * Shows one player's details from the daily rank. The panel is loaded once under the anchor and
 * then reused, and its labels are filled from the cached daily-rank list. Closing destroys the
 * panel and shows the daily rank again through DayRankHandle.
 */
using UnityEngine;

/// <summary>
/// 玩家详细信息面板（从每日排行打开）
/// </summary>
public class PlayerDetailInfoHandle : MonoBehaviour
{
	private GameObject m_PlayerDetailInfoPanel;	//  玩家详细信息面板

	//  查看每日排行里玩家 playId 的公司、游戏和销量，from 为打开的来源（每日排行为 -2）
	public void OpenPlayerDetailInfoViewHandle (int from, int playId)
	{
		if (m_PlayerDetailInfoPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_PlayerDetailInfoPanel, "Windows/PlayerDetailInfo/PlayerDetailInfoPanel", MainScripts.GetAnchor.transform, true);
		}
		m_PlayerDetailInfoPanel.transform.FindChild ("playId").GetComponent<UILabel> ().text = playId.ToString ();
		// Looks the player up in the last daily-rank reply that Rank_Data read, so that reply must
		// arrive before this opens. The first entry with a matching playId is used.
		Rank_Data.PlayerRankDayTemplate player = ClientSocketData.rankData.playerRankDay_Read.playerRankDayList.Find (p => p.playId == playId);
		m_PlayerDetailInfoPanel.transform.FindChild ("companyName").GetComponent<UILabel> ().text = player.companyName;
		m_PlayerDetailInfoPanel.transform.FindChild ("gameName").GetComponent<UILabel> ().text = player.gameName;
		m_PlayerDetailInfoPanel.transform.FindChild ("sales").GetComponent<UILabel> ().text = player.salas.ToString ();
	}

	//  关闭，恢复每日排行面板
	private void ClosePlayerDetailInfo ()
	{
		LoadingResourceType.DestoryObject (m_PlayerDetailInfoPanel);
		m_PlayerDetailInfoPanel = null;
		MainScripts.GetAnchor.GetComponent<DayRankHandle> ().ShowDayRank ();
	}
}
