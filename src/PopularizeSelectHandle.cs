/*
 * Runs the popup where the player picks one promotion style for the current game and pays for it.
 * OpenPopularizeSelectHandle resets the selection, cost and shared popularize style, then loads
 * the panel from editor resources or an asset bundle. Item clicks toggle a single selection and
 * redraw the cost as digit pictures. The OK handler checks funds and the selection, then
 * PopularizeSelectOk writes three flags, sends them, and stops the make-game timer. Before
 * sending, checkIfSlectRightStyle stores the chosen style in isNeedPopularizeStyle if it is among
 * the theme's highest-weighted styles, which PopularizeResultHandle later reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 处理选择推广方式弹屏2013-03-11
/// </summary>
public class PopularizeSelectHandle : MonoBehaviour
{
	/// <summary>
	/// Number of promotion items on the panel and of flags sent; item objects are named
	/// PopularizeItem0 to PopularizeItem2.
	/// </summary>
	private const int SELECT_NUM = 3;
	
	private GameObject m_PopularizeSelectPanel;
	/// <summary>
	/// Selected styles as 1-based ids; the click handler clears it before each add, so it holds
	/// zero or one entry.
	/// </summary>
	private List<int> sytleList = new List<int> ();
	private int needMoney = 0;
	private int lev;
	
	private List<GameObject> numList;
	
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void OpenPopularizeSelectHandle ()
	{
		// Game types above 1 take the PvP path and set up its scene player; types below 2 send an
		// engine info message instead.
		if(ClientSocketData.createGameData.progressDetailHandle_Read.gameType>1)
			MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().initScenePlayer();
		
		if(ClientSocketData.createGameData.progressDetailHandle_Read.gameType<2)
			ClientSocketData.decisionData.engineInfo_Write.Send(16, 2, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

		
		needMoney = 0;
		// Resetting to -1 and then 0 means no result popup unless checkIfSlectRightStyle later
		// stores a matching style.
		ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle = -1;
		sytleList.Clear ();
		if(ToolSet.getStaffList(4).Count>=0){//暂时修改为可以无限放，2012-3-11
		ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle = 0;
		if (m_PopularizeSelectPanel == null) {
			if (MainScripts.isEditor) {
				PopularizeSelectPanel_editor ();
			} else {
				StartCoroutine (PopularizeSelectPanel_Ie ());
			}
		}
	}else
		PopularizeSelectOkBtnClick();
	}

	void PopularizeSelectPanel_editor ()
	{
		LoadingResourceType.GetResourceLoad (out m_PopularizeSelectPanel, "Windows/MakeGameView/PopularizeSelectPanel", MainScripts.GetAnchor.transform, true);
		initSelectViewData ();
	}

	IEnumerator PopularizeSelectPanel_Ie ()
	{
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "PopularizeSelectPanel", Resource_Type.Resource_Windows));
		m_PopularizeSelectPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("PopularizeSelectPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		initSelectViewData ();
	}

	void initSelectViewData ()
	{
		if (m_PopularizeSelectPanel == null) {
			return;
		}
		m_PopularizeSelectPanel.transform.Find ("contents/gameNameTxt").gameObject.GetComponent<UILabel> ().text = "— " + ClientSocketData.createGameData.newGameDataManager.curGameName + " —";

		m_PopularizeSelectPanel.transform.Find ("contents/popularizeMoneyValue").GetComponent<UISprite>().spriteName="t_36pdi_0";
		m_PopularizeSelectPanel.transform.Find ("contents/commentValue").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.gamePoint + "分";


		for (int i=0; i<SELECT_NUM; i++) {
			// Every selection marker starts hidden, matching the emptied sytleList.
			m_PopularizeSelectPanel.transform.Find ("contents/Popularizes/PopularizeItem" + i + "/selectIcon").gameObject.SetActive (false);
		}

		if(ClientSocketData.createGameData.progressDetailHandle_Read.gameType>1)
			MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeTopVsIcon("icon1127");
	}

	//清楚所有的选项
	void ClearAllSelectHandle ()
	{
		if (m_PopularizeSelectPanel != null) {
			for (int i=0; i<SELECT_NUM; i++) {
				m_PopularizeSelectPanel.transform.Find ("contents/Popularizes/PopularizeItem" + i + "/selectIcon").gameObject.SetActive (false);
				// The list is cleared on each pass, so one marker reset and one list reset happen
				// however many items there are.
				sytleList.Clear();
			}
		}
	}

	/// <summary>
	/// idx is 1-based: clicking idx 2 toggles the marker on PopularizeItem1. Clicking the already
	/// selected item deselects it, and clicking another replaces the selection.
	/// </summary>
	void PopularizeItemSelectClick (int idx)
	{
		needMoney = 0;
		if (sytleList.Contains (idx)) {
			ClearAllSelectHandle ();
		} else {
			ClearAllSelectHandle ();
			m_PopularizeSelectPanel.transform.Find ("contents/Popularizes/PopularizeItem" + (idx - 1) + "/selectIcon").gameObject.SetActive (true);
			sytleList.Add (idx);
		}
		
		if(sytleList.Count>0)
		{
			// The company level is clamped to at least 1 and at most the popularize table count
			// before it is used as the table key.
			lev = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			if (lev < 1) {
				lev = 1;
			}
			if (lev > MainScripts.GetDataBase.popularize.Count) {
				lev = MainScripts.GetDataBase.popularize.Count;
			}
			// Cost is the level's price times the selection count, so with one item chosen and a
			// price of 500 needMoney is 500; with none it stays 0.
			needMoney = MainScripts.GetDataBase.popularize [lev].m_popularize * sytleList.Count;
		}
		// Digit pictures from the previous redraw are destroyed so the new amount does not overlap
		// them.
		if (numList != null && numList.Count > 0) {
			foreach (GameObject item in numList) {
				Destroy (item);
			}
		}
		numList = ToolSet.setTextNumToPicture (m_PopularizeSelectPanel.transform.Find ("contents/popularizeMoneyValue").gameObject, ToolSet.RegularizationValue (needMoney), 25);
	}

	void PopularizeSelectOkBtnClick ()
	{
		Debug.LogError("PopularizeSelectOkBtnClick");
		// Funds are checked first, so a shortfall shows the warning even when nothing is selected.
		if (MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyFund] < needMoney) {
			StartCoroutine (MainScripts.GetAnchor.GetComponent<NewsHandle> ().CreateWindWorlds ("资金不足", true));
			return;
		}

		if (sytleList.Count <= 0) {
			// With no selection, a tip window opens and receives the method name
			// PopularizeSelectOk instead of sending right away.
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow (MainScripts.GetDataBase.cues [10120].m_text, "PopularizeSelectOk", TipClickOk_Type.type_none, string.Empty, string.Empty);
			return;
		}
		PopularizeSelectOk ();
	}

	void PopularizeSelectOk ()
	{
		ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Clear ();
		
		// Builds one flag per item in order; with style 2 selected the list is [0, 1, 0].
		for (int i = 0; i < SELECT_NUM; i++) {
			if (sytleList.Contains (i + 1)) {
				ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Add (1);
			} else {
				ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Add (0);
			}
		}

		if (sytleList.Count > 0) {
			// Runs before the send so the shared popularize style is set by the time the server
			// reply flow continues.
			checkIfSlectRightStyle ();
		}
		
		ClientSocketData.createGameData.popularizeGame_Write.Send (14, 6, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		
		//finally close PopularizeSelectPanel panel
		//停止制作时间
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().stopMakeGameTime (false);
		//只能显示游戏信息界面和开发日志按钮
		MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle> ().SetStopBtnVisible (false);
		MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle> ().SetStopBtnVisible (false);
		
		MainScripts.GetAnchor.GetComponent<UIIncidentHandle> ().OpenIncidentHandle (UIIncidentHandle.incidentStage.flag7);
		
		sytleList.Clear ();

		// The selection is cleared and the panel destroyed last, after all game-state calls that
		// follow the send.
		LoadingResourceType.DestoryObject (m_PopularizeSelectPanel);
		m_PopularizeSelectPanel = null;
	}

	private List<RepresentSortItem> representList;

	private List<RepresentSortItem> okList;
	private class RepresentSortItem
	{
		public int type;

		public int num;

    }

	private static System.Comparison<RepresentSortItem> tv;
	/// <summary>
	/// 检查选择的推广是否有效
	/// </summary>
	void checkIfSlectRightStyle(){
		
		BaseTypeemphasisTemplate template = ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel;
		// Drops the first and last characters of the theme's weight string and splits the rest on
		// the full-width comma, so "[3，5，5]" becomes weights 3, 5 and 5 for styles 1, 2 and 3.
		string tempStr = template.m_popularize.Substring (1, template.m_popularize.Length-2);
	    string[] weights = tempStr.Split(new char[] { '，' });
		if (representList == null) {
			representList = new List<RepresentSortItem> ();
		}
		if (okList == null) {
			okList = new List<RepresentSortItem> ();
		}
		representList.Clear ();
		okList.Clear ();
		RepresentSortItem item = null;
		for (int i = 0; i < weights.Length; i++) {
			item = new RepresentSortItem (){
				num = int.Parse( weights[i]),
				type = i+1
			};
			representList.Add(item);
		}
	    // Sorts by weight from highest to lowest, so the first entry carries the top weight.
	    representList.Sort(delegate(RepresentSortItem x, RepresentSortItem y)
			{
	            return y.num.CompareTo(x.num);

	        });
		
		if(representList.Count>0){
			// Keeps every style tied at the top weight; for 3, 5, 5 that is styles 2 and 3.
			okList = representList.FindAll(delegate(RepresentSortItem sortItem) {  
	            return sortItem.num == representList[0].num;  
	        });
			
				if(okList.Count>0){
					for (int i = 0; i < sytleList.Count; i++) {
						RepresentSortItem tempItem = okList.Find(delegate(RepresentSortItem arg){
							 return arg.type == sytleList[i]; 
						});
						if(tempItem!=null){
							// The first selected style found among the top-weighted ones is
							// stored; picking style 1 in the example leaves the value at 0, so no
							// result popup appears.
							ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle = tempItem.type;
							break;
						}
					}
				}
		}
		
	}
}
