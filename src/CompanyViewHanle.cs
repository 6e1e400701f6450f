/*
 * Opens, fills and closes the company panel. It loads the panel from Resources in the editor, or
 * from asset bundles elsewhere, and both paths then send a company info request and show the info
 * tab. The server replies are read through updateCompanyPanel and updateCompanyGames. Those two do
 * nothing until the panel and its list exist, and they read the latest data from
 * ClientSocketData.companyData. The index given at open time is kept in status and decides, on
 * close, whether the main mask is hidden or the rank panel is brought back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CompanyViewHanle : MonoBehaviour
{
	private GameObject m_companyPanel = null;   //  公司面板
	private GameObject m_dataList = null;		//  历史游戏面板
	
	private GameObject GradeObj = null;  //  游戏UI资源
	
	private Company_Data.CompanyGames_Read GameList;   //  游戏列表数据
	private Company_Data.CompanyAdditionalInfo_Read companyAdditionalInfo;	//  公司附加数据
	
	/// <summary>
	/// Holds -1 when the panel was opened from the main view; any other value means it was opened
	/// from the rank panel, which CloseCompanyView then restores.
	/// </summary>
	private int status;
	
	void Start ()
	{
	}
	
	void Update ()
	{	
	}
	
	/// <summary>
	/// Both branches do the same setup in the same order: they get the panel, find the list, tween
	/// the scale up, send the request, select the info tab and store status.
	/// </summary>
	public void OpenCompanyViewHandle (int index = -1)
	{
		if (MainScripts.isEditor) {
			Debug.LogError ("isEditor");
			// In the editor path, an existing panel is reused. A destroyed panel compares equal to
			// null in Unity, so reopening after CloseCompanyView loads it again.
			if (m_companyPanel == null) {
				LoadingResourceType.GetResourceLoad (out m_companyPanel, "Windows/CompanyView/CompanyPanel", MainScripts.GetAnchor.transform, true);
			}
			m_dataList = m_companyPanel.transform.Find ("Record/ItemListPanel").gameObject;
			TweenScale tween = m_companyPanel.GetComponent<TweenScale> ();
			if (tween == null) {
				m_companyPanel.AddComponent<TweenScale> ();
			}
			TweenScale.Begin (this.m_companyPanel, 0.3f, Vector3.one);
			
			// This row template is needed by updateCompanyGames in the editor path, which builds
			// rows with Object.Instantiate.
			GradeObj = Resources.Load ("Windows/CompanyView/GameItem") as GameObject;
			
			ClientSocketData.companyData.companyAdditionalInfo_Write.send (13, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			ChooseCompany ();
			status = index;
		} else {
			StartCoroutine (loadCompanyPanel (index));
		}
	}
	
	IEnumerator loadCompanyPanel (int index)
	{
		if (m_companyPanel == null) {
			// Both bundles are downloaded only when no panel exists, so GradeObj is set only on
			// that pass.
			yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "CompanyPanel", Resource_Type.Resource_Windows));
			yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "GameItem", Resource_Type.Resource_Windows));
			GradeObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().BundleObj ("GameItem", Resource_Type.Resource_Windows);
		}
		// A new panel instance is created on every call, even when m_companyPanel was already set.
		m_companyPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("CompanyPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
		m_dataList = m_companyPanel.transform.Find ("Record/ItemListPanel").gameObject;
		// The scale starts at zero so the tween grows the panel from nothing to full size over 0.3
		// seconds.
		m_companyPanel.transform.localScale = Vector3.zero;
		TweenScale scale = m_companyPanel.GetComponent<TweenScale> ();
		if (scale == null) {
			m_companyPanel.AddComponent<TweenScale> ();
		}
		TweenScale.Begin (m_companyPanel, 0.3f, Vector3.one);
		
		ClientSocketData.companyData.companyAdditionalInfo_Write.send (13, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		ChooseCompany ();
		status = index;
	}
	
	//  更新游戏公司面板的数据  接收响应生效
	public void updateCompanyPanel ()
	{
		// m_dataList is set only after the panel opens, so a reply that arrives earlier is
		// ignored.
		if (m_dataList != null) {
			companyAdditionalInfo = ClientSocketData.companyData.companyAdditionalInfo_Read;
			
			Transform Information = m_companyPanel.transform.FindChild ("Information/data");
			//公司等级
			int level = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			UILabel level_txt = Information.FindChild ("lv").gameObject.GetComponent<UILabel> ();
			level_txt.text = level.ToString ();
			//公司基金
			string fundTemp = ToolSet.RegularizationValue (MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyFund]);
			UILabel fund_txt = Information.FindChild ("fund").gameObject.GetComponent<UILabel> ();
			fund_txt.text = fundTemp;
			//公司经验值
			UISprite experiencePan = Information.FindChild ("experiencePan/pan").gameObject.GetComponent<UISprite> ();
			// The bar fills by experience over the amount the level needs. For example, 50
			// experience against a need of 200 gives 0.25. Level is used as an index into lvup, so
			// it must fall within that table.
			experiencePan.fillAmount = (float)MainScripts.playDataManage.company.companyInfo.m_CompanyExp / (float)MainScripts.GetDataBase.lvup [level].m_exp;
			//游戏数量
			UILabel games_txt = Information.FindChild ("games").gameObject.GetComponent<UILabel> ();
			games_txt.text = companyAdditionalInfo.m_gameNum.ToString ();
			//游戏种类
			UILabel kind_txt = Information.FindChild ("kind").gameObject.GetComponent<UILabel> ();
			kind_txt.text = companyAdditionalInfo.m_typeNum.ToString ();
			//流行主题
			UILabel theme_txt = Information.FindChild ("theme").gameObject.GetComponent<UILabel> ();
			theme_txt.text = companyAdditionalInfo.m_themeNum.ToString ();
			//技术点数
			UILabel rewards_txt = Information.FindChild ("rewards").gameObject.GetComponent<UILabel> ();
			rewards_txt.text = companyAdditionalInfo.m_rewardsNum.ToString ();
			//发行渠道
			UILabel channel_txt = Information.FindChild ("channel").gameObject.GetComponent<UILabel> ();
			channel_txt.text = companyAdditionalInfo.m_ChannelNum.ToString ();
			//经验增长
			UILabel experience_txt = Information.FindChild ("experiencePan/numLabel").gameObject.GetComponent<UILabel> ();
			experience_txt.text = MainScripts.playDataManage.company.companyInfo.m_CompanyExp + "/" + MainScripts.GetDataBase.lvup [level].m_exp;
			
			//游戏总销量
			UILabel salasLabel = m_companyPanel.transform.FindChild ("Information/record/salas").gameObject.GetComponent<UILabel> ();
			salasLabel.text = companyAdditionalInfo.m_totalSalas.ToString () + "套";
			//游戏总访问
			UILabel visitLabel = m_companyPanel.transform.FindChild ("Information/record/visits").gameObject.GetComponent<UILabel> ();
			visitLabel.text = companyAdditionalInfo.m_totalVisit.ToString () + "人";
			
			// This only ever turns the VIP mark on. On a reused panel, it stays on once shown.
			if (MainScripts.playDataManage.company.companyInfo.vipSurDay > 0) {
				m_companyPanel.transform.FindChild ("Information/isVip").gameObject.SetActive (true);
			}
		}
	}
	
	//  更新游戏公司发售的游戏列表数据  接收响应生效
	public void updateCompanyGames ()
	{
		if (m_dataList == null)
			return;
		GameList = ClientSocketData.companyData.companyGames_Read;
		GameObject gradeObject = null;
		int i = 0;
		// Rows are added on every call, and rows from an earlier call are not removed.
		for (; i<GameList.gameList.Length; i++) {            //  填充公司游戏数据.
			if (MainScripts.isEditor) {
				gradeObject = Object.Instantiate (GradeObj) as GameObject;
				gradeObject.transform.parent = m_dataList.transform;
			} else {
				gradeObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("GameItem", m_dataList.transform, Resource_Type.Resource_Windows);
			}
			// Each row sits 64 units below the one before, starting at -190, so row 0 is at -190
			// and row 2 is at -318.
			gradeObject.transform.localPosition = new Vector3 (16, i * -64 - 190, 0);
			gradeObject.transform.name = "ResearchLabelItem" + i.ToString ();
			
			UILabel rank = gradeObject.transform.FindChild ("rank").gameObject.GetComponent<UILabel> ();
			// D2 pads the rank to two digits, for example 1 becomes "01".
			rank.text = (i + 1).ToString ("D2");
			UILabel gameName = gradeObject.transform.FindChild ("gameNameTxt").gameObject.GetComponent<UILabel> ();
			gameName.text = GameList.gameList [i].name;
			UILabel salasNum = gradeObject.transform.FindChild ("salas").gameObject.GetComponent<UILabel> ();
			salasNum.text = GameList.gameList [i].salas.ToString ();
			gradeObject.transform.localScale = Vector3.one;
			
			gradeObject.transform.GetComponent<UIGameButtonMessage> ().index = i;
			// The first three rows show a rank badge whose sprite name ends in the rank number, 1
			// to 3. Only row 0 also gets the highlighted frame.
			if (i < 3) {            //  设置前三名的颜色.
				gradeObject.transform.FindChild ("rankbg").gameObject.GetComponent<UISprite> ().spriteName = "7_icon_no." + (i + 1).ToString ();
				gradeObject.transform.FindChild ("rankbg").gameObject.SetActive (true);
			}
			if (i == 0) {
				gradeObject.transform.FindChild ("bg2").gameObject.GetComponent<UISprite> ().spriteName = "y_frame_number2a";//高亮第一名
			}
		}
		Debug.Log ("i =" + i);
		// When there are one to three games, an extra row of scale zero is added at -460, so it
		// never shows. It always uses Object.Instantiate with GradeObj, even outside the editor.
		if (i < 4 && i > 0) {
			gradeObject = Object.Instantiate (GradeObj) as GameObject;
			gradeObject.transform.parent = m_dataList.transform;
			gradeObject.transform.localPosition = new Vector3 (16, -460, 0);
			gradeObject.transform.localScale = Vector3.zero;
		}
	}
	
	/*
	*按钮事件
	*/
	private void ChooseCompany ()
	{
		// Shows the info tab: its label gets the light colour, the record label gets the dark
		// blue, and only the Information group stays active. ChooseRecord is the mirror of this.
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		Debug.Log ("ChooseCompany");
		if (m_companyPanel == null) {
			Debug.Log ("m_companyPanel == null");
		}
		//按钮--底部
		Transform BottomButton = m_companyPanel.transform.FindChild ("Button/ChooseButton");
		BottomButton.Find ("CompanyInformtion/name").GetComponent<UILabel> ().color = new Color (0.91764706f, 0.9647059f, 0.99215686f);//232,246,253
		BottomButton.Find ("Record/name").GetComponent<UILabel> ().color = new Color (0, 0.2627451f, 0.45490196f);
		UIToggle toggle = BottomButton.Find ("CompanyInformtion/CompanyInformtion").GetComponent<UIToggle> ();
		toggle.isChecked = true;
		//信息
		Transform companyInformtion = m_companyPanel.transform.FindChild ("Information");
		companyInformtion.gameObject.SetActive (true);
		//记录
		Transform record = m_companyPanel.transform.FindChild ("Record");
		record.gameObject.SetActive (false);
	}
	
	private void ChooseRecord ()
	{
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		Debug.Log ("ChooseRecord");
		if (m_companyPanel == null) {
			Debug.Log ("m_companyPanel == null");
		}
		//按钮--底部
		Transform BottomButton = m_companyPanel.transform.FindChild ("Button/ChooseButton");
		BottomButton.Find ("CompanyInformtion/name").GetComponent<UILabel> ().color = new Color (0, 0.2627451f, 0.45490196f);
		BottomButton.Find ("Record/name").GetComponent<UILabel> ().color = new Color (0.91764706f, 0.9647059f, 0.99215686f);//232,246,253
		UIToggle toggle = BottomButton.Find ("Record/Record").GetComponent<UIToggle> ();
		toggle.isChecked = true;
		//信息
		Transform companyInformtion = m_companyPanel.transform.FindChild ("Information");
		companyInformtion.gameObject.SetActive (false);
		//记录
		Transform record = m_companyPanel.transform.FindChild ("Record");
		record.gameObject.SetActive (true);
	}
	
	//点击游戏列表单个游戏
	private void SelectGameItemClick (int index)
	{
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		
		// The panel is hidden by setting its scale to zero, not destroyed, so
		// RecovetyCompanyInfoPanel can show it again with its data intact.
		m_companyPanel.transform.localScale = Vector3.zero;
		// The index is passed to the summary panel unchanged.
		MainScripts.GetAnchor.GetComponent<GameSummaryHandle> ().OpenGameSummaryPanelAt (index);
	}
	
	public void RecovetyCompanyInfoPanel ()
	{
		// This assumes the panel still exists, meaning it was hidden by SelectGameItemClick and
		// not destroyed by CloseCompanyView.
		m_companyPanel.transform.localScale = Vector3.one;
	}
	
	/*
	*  方程
	*/
	private void upGameSalasList ()
	{
	}
	
	#region 关闭公司面板
	public void CloseCompanyView ()
	{
		if (m_companyPanel == null) {
			return;
		}
		// With status -1, closing hides the main mask and plays the click sound. Otherwise, the
		// panel is destroyed and the rank panel is restored with 3.
		if (status == -1) {
			MainScripts.GetAnchor.transform.FindChild ("MainPane/maskBg").gameObject.SetActive (false);
			MainScripts.musicManage.PlaySingleMusic ("music1003");
			LoadingResourceType.DestoryObject (m_companyPanel);
		} else {
			LoadingResourceType.DestoryObject (m_companyPanel);
			MainScripts.GetAnchor.GetComponent<RankViewHandle> ().RecovertyRankPanel (3);
		}
		
	}
	#endregion
}
