/*
 * Shows a daily ranking window. OpenRankDay creates the panel once: from a Resources path in the
 * editor, or from a downloaded asset bundle otherwise. It then shows the main view's mask and
 * sends the daily-rank request. UpdateDayRankPanel later rebuilds one row per entry in
 * playerRankDay_Read, marks the row whose playId equals the logged-in role id, and fills the
 * separate mySale block. m_dayRank is the only state: DayRankClick and ShowDayRank hide and
 * re-show it, while CloseDayRank destroys it, drops the mask and clears the field so the next open
 * loads it again.
 */
using UnityEngine;
using System.Collections;

public class DayRankHandle : MonoBehaviour {

    /// <summary>
    /// Root of the instantiated panel. While it is null, OpenRankDay loads it and
    /// UpdateDayRankPanel draws nothing.
    /// </summary>
    private GameObject m_dayRank;
	// Use this for initialization
	void Start () 
    {
	
	}
	
    
    /// <summary>
    /// Must be run as a coroutine; on the non-editor path it waits for the bundle download to
    /// finish before instancing the panel. The mask and the request are sent on every call, whether
    /// or not the panel was just created.
    /// </summary>
    public IEnumerator OpenRankDay()
    {
        if (null == m_dayRank)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_dayRank, "Windows/DayRank/DayRankPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "DayRankPanel", Resource_Type.Resource_Windows));
                m_dayRank = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("DayRankPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }

          
        }
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
        // Sent only after the panel exists; UpdateDayRankPanel returns without drawing while
        // m_dayRank is null.
        ClientSocketData.rankData.playerRankDay_Write.Send((int)MainCMD.RankReceiveId, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        
    }

    /// <summary>
    /// Rebuilds the list from the last read reply. It returns with nothing changed if the panel is
    /// not loaded or the reply list is null. An empty list clears the old rows and fills only the
    /// mySale block.
    /// </summary>
    public void  UpdateDayRankPanel()
    {
        if (null == m_dayRank)
        {
            return;
        }
        Rank_Data.PlayerRankDay_Read m_pPlayerRankDay_Read = ClientSocketData.rankData.playerRankDay_Read;
        if (null == m_pPlayerRankDay_Read.playerRankDayList)
        {
            return;
        }
        // The row prefab always comes from Resources, even outside the editor, where the panel
        // itself comes from a bundle.
        GameObject rankItem = Resources.Load("Windows/DayRank/dayRankItem") as GameObject;
        Transform rankList = m_dayRank.transform.FindChild("rankList");
        // 先清掉上一次回复的行
        foreach (Transform oldItem in rankList)
        {
            Destroy(oldItem.gameObject);
        }
        int count = m_pPlayerRankDay_Read.playerRankDayList.Count;
        // 1-based place of the player's own row, or -1 when no row carries the player's role id;
        // if several rows match, the last one wins.
        int m_myselfRank = -1;
        int m_myselfPlayId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.nRoleId;
        for (int i = 0; i < count; i++)
        {
            Rank_Data.PlayerRankDayTemplate playerRankDayTemplate = m_pPlayerRankDay_Read.playerRankDayList[i];
            GameObject obj = Instantiate(rankItem) as GameObject;
            // Each row goes 62 units below the one before it. The rows of an earlier reply were
            // destroyed above.
            obj.transform.parent = rankList;
            obj.transform.localPosition = new Vector3(0, i * -62, 0);
            obj.transform.localScale = Vector3.one;
            int rank = i + 1;
            // Two-digit place text: 7 becomes "07", while 12 stays "12".
            string showRank = rank < 10 ? "0" + rank : rank.ToString();
            obj.transform.FindChild("rank/rank").GetComponent<UILabel>().text = showRank;
            // Only places 1 to 3 get the medal sprite, chosen by appending the place number to the
            // sprite name.
            if (rank <= 3)
            {
                obj.transform.FindChild("rank/topIcon").gameObject.SetActive(true);
                obj.transform.FindChild("rank/topIcon").GetComponent<UISprite>().spriteName = "7_icon_no." + rank;
            }
            obj.transform.FindChild("gameName/gameName").GetComponent<UILabel>().text = playerRankDayTemplate.gameName;
            // The reward table is indexed by the 1-based place, so it needs an entry for every
            // place the reply can list.
            obj.transform.FindChild("rew/rew1/num").GetComponent<UILabel>().text = "X" + MainScripts.GetDataBase.dailyrank[rank].m_diamond.ToString();
            obj.transform.FindChild("rew/rew2/num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(MainScripts.GetDataBase.dailyrank[rank].m_cash);
            obj.transform.FindChild("companyName/companyName").GetComponent<UILabel>().text = playerRankDayTemplate.companyName;
            obj.transform.FindChild("sales/sales").GetComponent<UILabel>().text = playerRankDayTemplate.salas.ToString();
            // Only a value of exactly 1 shows the VIP mark.
            bool isVip = playerRankDayTemplate.isVip == 1 ? true : false;
            obj.transform.FindChild("isVip").gameObject.SetActive(isVip);
            // Stores the row's playId on the row's button component.
            obj.GetComponent<UIGameButtonMessage>().index = playerRankDayTemplate.playId;
            if (playerRankDayTemplate.playId == m_myselfPlayId)
            {
                m_myselfRank = i+1;
                obj.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title3";
            }
        }
        #region 我的指数
        Transform m_mySale = m_dayRank.transform.FindChild("mySale");
        // Zero or negative own sales fill every field with dashes and hide the rewards. With sales
        // but no matching row, the place shows the not-ranked text and the rewards are hidden, but
        // the game name and sales are still filled in below.
        if (m_pPlayerRankDay_Read.myGameSales > 0)
        {
            string companyName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
            if (m_myselfRank > -1)
            {
                if (m_myselfRank <= 3)
                {
                    m_mySale.transform.FindChild("rank/topIcon").gameObject.SetActive(true);
                    m_mySale.transform.FindChild("rank/topIcon").GetComponent<UISprite>().spriteName = "7_icon_no." + m_myselfRank;
                }
                string showMyRank = m_myselfRank < 10 ? "0" + m_myselfRank : m_myselfRank.ToString();
                m_mySale.transform.FindChild("rank/rank").GetComponent<UILabel>().text = showMyRank;
                // Uses the same place-indexed reward lookup as the rows, but here both rewards are
                // formatted through ResourceToStr.
                m_mySale.transform.FindChild("rew/rew1/num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(MainScripts.GetDataBase.dailyrank[m_myselfRank].m_diamond);
                m_mySale.transform.FindChild("rew/rew2/num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(MainScripts.GetDataBase.dailyrank[m_myselfRank].m_cash);
                m_mySale.transform.FindChild("companyName/companyName").GetComponent<UILabel>().text = companyName;
            }
            else
            {
                m_mySale.transform.FindChild("rank/rank").GetComponent<UILabel>().text = "未入榜";
                m_mySale.transform.FindChild("rew").gameObject.SetActive(false);
            }

            
            m_mySale.FindChild("gameName/gameName").GetComponent<UILabel>().text = m_pPlayerRankDay_Read.myGameName;
            m_mySale.FindChild("sales/sales").GetComponent<UILabel>().text = m_pPlayerRankDay_Read.myGameSales.ToString();
        }
        else
        {
            m_mySale.transform.FindChild("rank/rank").GetComponent<UILabel>().text = "未入榜";
            m_mySale.FindChild("gameName/gameName").GetComponent<UILabel>().text = "-";
            m_mySale.FindChild("sales/sales").GetComponent<UILabel>().text = "-";
            m_mySale.transform.FindChild("rew").gameObject.SetActive(false);
            m_mySale.transform.FindChild("companyName/companyName").GetComponent<UILabel>().text = "-";
        }
        #endregion



    }

    private void DayRankClick(int playId)
    {
        // Only hides the panel, so it and its rows stay loaded and ShowDayRank can bring it back
        // without a new request.
        m_dayRank.gameObject.SetActive(false);
        MainScripts.GetAnchor.GetComponent<PlayerDetailInfoHandle>().OpenPlayerDetailInfoViewHandle(-2, playId);
    }

    public void ShowDayRank()
    {
        if (null != m_dayRank)
        {
            m_dayRank.gameObject.SetActive(true);
        }
    }

    private void CloseDayRank()
    {
        if (null != m_dayRank)
        {
            // Destroying rather than hiding means the next OpenRankDay loads the panel again. The
            // mask is released only here, pairing with the ShowMask in OpenRankDay.
            LoadingResourceType.DestoryObject(m_dayRank);
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
            m_dayRank = null;
        }
    }
}
