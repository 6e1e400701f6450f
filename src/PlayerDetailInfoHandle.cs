using UnityEngine;

/// <summary>
/// 玩家详细信息面板
/// </summary>
public class PlayerDetailInfoHandle : MonoBehaviour
{
	private const int FROM_DAY_RANK = -2;	//  从每日排行打开
	private GameObject m_PlayerDetailInfoPanel;	//  玩家详细信息面板
	private int fromIndex;	//  从哪里打开的

	//  查看玩家 playId 的信息，from 为打开的来源
	public void OpenPlayerDetailInfoViewHandle (int from, int playId)
	{
		fromIndex = from;
		if (m_PlayerDetailInfoPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_PlayerDetailInfoPanel, "Windows/PlayerDetailInfo/PlayerDetailInfoPanel", MainScripts.GetAnchor.transform, true);
		}
		m_PlayerDetailInfoPanel.transform.FindChild ("playId").GetComponent<UILabel> ().text = playId.ToString ();
		if (from == FROM_DAY_RANK) {
			//  每日排行里这位玩家的公司、游戏和销量
			Rank_Data.PlayerRankDayTemplate player = ClientSocketData.rankData.playerRankDay_Read.playerRankDayList.Find (p => p.playId == playId);
			m_PlayerDetailInfoPanel.transform.FindChild ("companyName").GetComponent<UILabel> ().text = player.companyName;
			m_PlayerDetailInfoPanel.transform.FindChild ("gameName").GetComponent<UILabel> ().text = player.gameName;
			m_PlayerDetailInfoPanel.transform.FindChild ("sales").GetComponent<UILabel> ().text = player.salas.ToString ();
		}
	}

	//  关闭；从每日排行打开的，恢复每日排行面板
	private void ClosePlayerDetailInfo ()
	{
		LoadingResourceType.DestoryObject (m_PlayerDetailInfoPanel);
		m_PlayerDetailInfoPanel = null;
		if (fromIndex == FROM_DAY_RANK) {
			MainScripts.GetAnchor.GetComponent<DayRankHandle> ().ShowDayRank ();
		}
	}
}
