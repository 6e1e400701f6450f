/*
 * Shows the sales result panel once a made game has finished selling. OpenResultSalesHandle loads
 * the panel from editor resources or an asset bundle, then initResultSaleData fills it. It reads
 * sales and profit from the sale reply, names and score from the shared game data, the popularize
 * cost from the flags sent by the selection popup, and the development cost. It also shows two
 * different random summary comments and a result face chosen by score bands. The OK handler closes
 * the view, resets the shared game data, finishes the make-game flow and runs either a flagged
 * incident or the post-game guide.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 处理销售数量2013-3-7第二版
/// </summary>
public class ResultSalesHandle : MonoBehaviour
{
	/// <summary>
	/// Null whenever no panel is shown; OpenResultSalesHandle loads only when it is null, and
	/// ResultSalesCloseViewHandle sets it back.
	/// </summary>
	private GameObject m_ResultSalesPanel;
	private BaseTypeemphasisTemplate template;
	/// <summary>
	/// Cached copy of the game score used by showResultIcon to pick the face and text sprites.
	/// </summary>
	int gamePoint = 0;
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void OpenResultSalesHandle ()
	{
		if (m_ResultSalesPanel == null) {
			if (MainScripts.isEditor) {
				ResultSalesPane_editor ();
			} else {
				StartCoroutine (ResultSalesPane_Ie ());
			}
		}
	}

	void ResultSalesPane_editor ()
	{
		LoadingResourceType.GetResourceLoad (out m_ResultSalesPanel, "Windows/MakeGameView/ResultSalesPane", MainScripts.GetAnchor.transform, true);
		initResultSaleData ();
	}

	/// <summary>
	/// The bundle download must finish before InstanceObject can create the panel, so the fill step
	/// comes last in the coroutine.
	/// </summary>
	IEnumerator ResultSalesPane_Ie ()
	{
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "ResultSalesPane", Resource_Type.Resource_Windows));
		m_ResultSalesPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("ResultSalesPane", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);

		initResultSaleData ();
	}

	void initResultSaleData ()
	{
		// Every fill step, including showResultIcon, relies on this check, so nothing is drawn or
		// dereferenced without a panel.
		if (m_ResultSalesPanel != null) {
			//销售完成
			MainScripts.GetAnchor.GetComponent<UIGuideHandle> ().PlayMakeGameGuide (3);

			// Sales are drawn as digit pictures, while the cost, comment and profit values further
			// down are plain labels.
			ToolSet.setTextNumToPicture (m_ResultSalesPanel.transform.Find ("contents/salesNum").gameObject, ToolSet.RegularizationValue (ClientSocketData.createGameData.saleGame_Read.saleNum), 25);

			m_ResultSalesPanel.transform.Find ("contents/gameNameTxt").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.curGameName;
			m_ResultSalesPanel.transform.Find ("contents/themeAndStyleValue").GetComponent<UILabel> ().text = "(" + ClientSocketData.createGameData.newGameDataManager.curTheme.m_name + "+" + ClientSocketData.createGameData.newGameDataManager.curStyle.m_name + ")";
			//研发
			int needMoney = ToolSet.getMakeGameNeedMoney ();
			m_ResultSalesPanel.transform.Find ("contents/Items/Item1/yanfanValue").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (needMoney);
			//推广
			if (ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Contains(1)) {
				m_ResultSalesPanel.transform.Find ("contents/Items/Item3/popuValue").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (MainScripts.GetDataBase.popularize [MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_popularize);
			} else {
				m_ResultSalesPanel.transform.Find ("contents/Items/Item3/popuValue").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (0);
			}
			//评论
			m_ResultSalesPanel.transform.Find ("contents/Items/Item0/commentValue").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.gamePoint.ToString ();
			//利润
			m_ResultSalesPanel.transform.Find ("contents/Items/Item4/profitValue").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (ClientSocketData.createGameData.saleGame_Read.profitNum);

			
			// Returns two different indexes from 0 to 2, so the two summary lines never repeat the
			// same comment.
			int[] tempArray = RandomSummarizeTips();
			
			//游戏总结
			m_ResultSalesPanel.transform.Find ("contents/summarizeValue1").GetComponent<UILabel> ().text = ToolSet.getFristComment (ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel, tempArray[0]);
			m_ResultSalesPanel.transform.Find ("contents/summarizeValue2").GetComponent<UILabel> ().text = ToolSet.getFristComment (ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel, tempArray[1]);

			showResultIcon ();

			// Scores of 16 or less also show the help tips, the same range that gets the low-score
			// faces in showResultIcon.
			if (ClientSocketData.createGameData.newGameDataManager.gamePoint <= 16) {
				m_ResultSalesPanel.transform.FindChild ("contents/HelpTips").gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// 随机出两个提示
	/// </summary>
	int[] RandomSummarizeTips(){
		int[] finalArray = new int[2];
		// Random.Range with integer arguments excludes the upper bound, so each draw is 0, 1 or 2.
		int first = Random.Range(0,3);
		finalArray [0] = first;
		// The second value is redrawn until it differs from the first. With first 1, draws of 1
		// and then 0 give [1, 0]; with three values each draw has a two-in-three chance to end the
		// loop.
		while (true) {
			int second = Random.Range(0,3);
			if(second!=first){
				finalArray [1] = second;
				break;
			}
			
		}
		return finalArray;
	}

	private void showResultIcon ()
	{
		// The best-sale icon needs sales above the recorded maximum and more than one game made,
		// so a first game never shows it.
		if (ClientSocketData.createGameData.saleGame_Read.saleNum > ClientSocketData.createGameData.hasGameDetail_Read.saleMax&&ClientSocketData.createGameData.hasGameDetail_Read.gameNum>1) {
			m_ResultSalesPanel.transform.Find ("contents/BestSaleIcon").gameObject.SetActive (true);
		}
		
		gamePoint = ClientSocketData.createGameData.newGameDataManager.gamePoint;
		if (m_ResultSalesPanel != null) {
			// Score bands, checked from the top: above 39, 38 to 39, 35 to 37, then 13 to 16, 9 to
			// 12, 8 or less; scores 17 to 34 hide the face and text. For example, 38 fails the
			// check above 39, passes the check above 37 and gets the second high set.
			if (gamePoint > 34) {
				if (gamePoint > 39) {
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().spriteName = "p_szbq";
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().spriteName = "p_sz";
				} else if (gamePoint > 37) {
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().spriteName = "p_dtjbq";
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().SetDimensions (117,93);
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().spriteName = "p_dtj";
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().SetDimensions (139,83);
				} else {
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().spriteName = "p_bjjbq";
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().SetDimensions (110,93);
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().spriteName = "p_bjj";
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().SetDimensions (139,83);
				}
				// Only the high bands turn on ResultsShow; the low bands hide it and the middle
				// band hides all three objects.
				m_ResultSalesPanel.transform.Find ("contents/ResultsShow").gameObject.SetActive (true);
				m_ResultSalesPanel.transform.Find ("contents/ResultsFace").gameObject.SetActive (true);
				m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").gameObject.SetActive (true);
			} else if (gamePoint < 17) {
				if (gamePoint > 12) {
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().spriteName = "p_zzbq";
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().SetDimensions (96,88);
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().spriteName = "p_zz";
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().SetDimensions (100,65);
					// Each low band moves the text sprite to the same position after resizing it
					// to 100 by 65.
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.localPosition = new Vector3(403f,178f,0f);
				} else if (gamePoint > 8) {
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().spriteName = "p_czbq";
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().SetDimensions (96,130);
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().spriteName = "p_cz";
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().SetDimensions (100,65);
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.localPosition = new Vector3(403f,178f,0f);
				} else {
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().spriteName = "p_lzbq";
					m_ResultSalesPanel.transform.Find ("contents/ResultsFace").transform.GetComponent<UISprite> ().SetDimensions (96,88);
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().spriteName = "p_lz";
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.GetComponent<UISprite> ().SetDimensions (100,65);
					m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").transform.localPosition = new Vector3(403f,178f,0f);
				}
				
				m_ResultSalesPanel.transform.Find ("contents/ResultsShow").gameObject.SetActive (false);
				m_ResultSalesPanel.transform.Find ("contents/ResultsFace").gameObject.SetActive (true);
				m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").gameObject.SetActive (true);
			} else {
				m_ResultSalesPanel.transform.Find ("contents/ResultsShow").gameObject.SetActive (false);
				m_ResultSalesPanel.transform.Find ("contents/ResultsFace").gameObject.SetActive (false);
				m_ResultSalesPanel.transform.Find ("contents/ResultsTxt").gameObject.SetActive (false);
			}
		}
		
	}
	

	
	public void ResultSalesOkBtnClick ()
	{
		// The view is closed and the shared game data reset before the finish handler and the
		// guide run.
		ResultSalesCloseViewHandle ();
		ClientSocketData.createGameData.newGameDataManager.resetDataHandle ();
		MainScripts.GetAnchor.GetComponent<UIGameMatchHandle> ().MakeGameFinishHandle ();
		
		MainScripts.GetAnchor.GetComponent<UIGuideHandle> ().PlayMakeGameGuide (4);
		// The flag10 incident opens only when it is pending and the task section is not 0;
		// otherwise the after-game guide runs instead.
		if (MainScripts.GetAnchor.GetComponent<UIIncidentHandle> ().IsHaveFlagIncident (UIIncidentHandle.incidentStage.flag10) && MainScripts.playDataManage.taskManage.section != 0) {//2013-03-25
			StartCoroutine (MainScripts.GetAnchor.GetComponent<UIIncidentHandle> ().OpenIncident (0f, UIIncidentHandle.incidentStage.flag10));
		} else {
			MainScripts.GetAnchor.GetComponent<UIGuideHandle> ().AfterMakeGameGuide ();
		}
	}

	private void ResultSalesCloseViewHandle ()
	{
		MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle> ().hideMakeGameTopBarHandle ();
		//恢复大背景音乐
		MainScripts.musicManage.PlayBackMusic (eMusicState.music1002,true);
		
		LoadingResourceType.DestoryObject (m_ResultSalesPanel);
		// Clearing the reference lets the next OpenResultSalesHandle call load the panel again.
		m_ResultSalesPanel = null;
	}

}
