/*
 * Splits one sale result across ten provinces and plays it as a bar chart.
 * showSalesGameButtomHandle divides the server's sale count and profit by a weight row, loads the
 * bottom bar and starts the first column. begenShowSaleAnimation starts one column per call and
 * re-schedules itself with Invoke, while LateUpdate reads the growing column each frame to count
 * up its label and the running total. The per-province lists, curSaleIdx and isShowAnimation are
 * the state these steps share. After the tenth column the bar is torn down and the result panel
 * opens.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 每次铺货后销量逐一显示的总界面
/// </summary>
public class SalesGameButtomHandle : MonoBehaviour {

	private const float POS_X = 40f;		//第一个传输柱的界面x位置
	private const float POS_Y = -2.6f;		//第一个传输柱的界面y位置
	private const float GAP_WIDTH = 35f; 	//两个传输柱x方向变化值
	private const float COLUMN_Y = -44f; 	//传输柱的y位置
	private const float COLUMN_HEIGHT = 88f;//传输柱的高度
	private GameObject m_salesGameButtomBar;//订货总界面对象

	/// <summary>
	/// Per-province lists indexed 0 to 9: sales, profit share, running sales total, target column
	/// height and the spawned item objects. Heights and items are added as each column starts.
	/// </summary>
	public List<int> saleList;
	public List<int> saleMoneyList;
	public List<int> totalSaleList;
	public List<int> saleColumnHeightList;
	public List<GameObject> saleItemList;
	/// <summary>
	/// curSaleIdx counts columns already started, so the column currently growing is curSaleIdx -
	/// 1. maxSaleNum is the largest province's sales.
	/// </summary>
	int caseIdx;
	int allSale;
	int saleNum;
	int saleMoney;
	int curSaleIdx;
	int maxSaleNum;

	float m_uiHeight;
	float m_uiHeightCoefficient;
	float m_uiWidth;
	bool isShowAnimation;
	float curSaleColumnValue;
	int curSaleValue;

	bool isShowOpularize;

	void Awake()
	{
		// Fixed UI height of 640 units; the coefficient turns screen pixels into UI units. On a
		// 1280×720 screen it is 640/720 ≈ 0.889, so the width is about 1138 units.
		m_uiHeight = 640;
		m_uiHeightCoefficient = m_uiHeight / Screen.height;
		m_uiWidth = Screen.width * m_uiHeightCoefficient;
	}
	void Start () 
	{
	
	}

	void LateUpdate()
	{
		// isShowAnimation is only set after curSaleIdx has been incremented, so curSaleIdx - 1 is
		// never negative here.
		if (isShowAnimation)
		{
			if(saleItemList.Count > (curSaleIdx - 1) && saleList.Count > (curSaleIdx - 1) && saleColumnHeightList.Count > (curSaleIdx - 1))
			{
				curSaleColumnValue = saleItemList[curSaleIdx - 1].transform.FindChild("column").GetComponent<TweenHeight>().value;
				// The tween's current height is scaled back to units: shown value = height × sales
				// ÷ full column height, so the label counts up to the province's sales as the bar
				// grows. A column of height zero has no growth to scale by, so it shows its sales.
				curSaleValue = saleColumnHeightList[curSaleIdx - 1] == 0 ? saleList[curSaleIdx - 1] : (int)(curSaleColumnValue * saleList[curSaleIdx - 1] / saleColumnHeightList[curSaleIdx - 1]);
				saleItemList[curSaleIdx - 1].transform.FindChild("saleNum").GetComponent<UILabel>().text = ToolSet.RegularizationValue(curSaleValue);
				// The label rides 12 units above the top of the growing column, whose base sits at
				// COLUMN_Y.
				saleItemList[curSaleIdx - 1].transform.FindChild("saleNum").localPosition = new Vector3(-4, COLUMN_Y + curSaleColumnValue + 12, 0); 

				// The progress label adds the current count to the running total of the finished
				// provinces. After provinces of 54 and 80, a third column shows 134 plus its
				// partial value.
				if(curSaleIdx > 1)
				{
					m_salesGameButtomBar.transform.FindChild("progressValue").GetComponent<UILabel>().text = ToolSet.RegularizationValue(totalSaleList[curSaleIdx - 2] + curSaleValue); 
				}
				else
				{
					m_salesGameButtomBar.transform.FindChild("progressValue").GetComponent<UILabel>().text = ToolSet.RegularizationValue(curSaleValue);
				}
			}
		}

	}

	public void showSalesGameButtomHandle()
	{
		MainScripts.musicManage.PlayBackMusic(eMusicState.music1023, true);
		isShowAnimation = false;
		isShowOpularize = false;
		ClientSocketData.createGameData.newGameDataManager.beginSaleGame();
		// Each list is created on first use and emptied so that a new run starts again from
		// province 0.
		if(saleList == null)
		{
			saleList = new List<int>();
		}
		if(saleList != null)
		{
			saleList.Clear();
		}

		if(totalSaleList == null)
		{
			totalSaleList = new List<int>();
		}
		if(totalSaleList != null)
		{
			totalSaleList.Clear();
		}

		if(saleItemList == null)
		{
			saleItemList = new List<GameObject>();
		}
		if(saleItemList != null)
		{
			saleItemList.Clear();
		}

		if(saleColumnHeightList == null)
		{
			saleColumnHeightList = new List<int>();
		}
		if(saleColumnHeightList != null)
		{
			saleColumnHeightList.Clear();
		}

		if(saleMoneyList == null)
		{
			saleMoneyList = new List<int>();
		}
		saleMoneyList.Clear();

		// A pending popularize style forces weight row 3; otherwise the row is Random.value * 3,
		// truncated.
		if(ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle > 0)
		{
			caseIdx = 3;
		}
		else
		{
			caseIdx = (int)(Random.value * 3.0f);
		}

		saleList.Clear();
		allSale = 0;
		saleNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
		saleMoney = ClientSocketData.createGameData.saleGame_Read.profitNum;
		int tempSale = 0;
		int tempMoney = 0;
		curSaleIdx = 0;
		int curSale = 0;
		int totalMoney = 0;
		maxSaleNum = 1;

		//首先算出总和
		for(int i = 0; i < 10; i++)
		{
			allSale += ConfigurationChange.SALES_CASE[caseIdx, i];
		}

		//前面9个省更具权重，按照比例自动计算
		for(int i = 0; i < 9; i++)
		{
			//这里取总销数和收益的功能完全一样，用现金收益用变量区分开，方便调试
			tempSale = saleNum * ConfigurationChange.SALES_CASE[caseIdx, i] / allSale;
			// Both shares truncate. With profitNum 1000, weight 3 and a row total of 55, 3000 / 55
			// gives 54.
			tempMoney = saleMoney * ConfigurationChange.SALES_CASE[caseIdx, i] / allSale;
			
			saleList.Add(tempSale);
			saleMoneyList.Add(tempMoney);
			curSale += tempSale;
			totalMoney += tempMoney;
			totalSaleList.Add(curSale);
			
			if(tempSale > maxSaleNum)
			{
				maxSaleNum = tempSale;
			}
		}

		//最后一个省，为总和销售减去前面9个省份的效果（主要为了修改因为取整公式造成的－－因为最后一个省的数据可能是最大的）
		saleList.Add(saleNum - curSale);
		saleMoneyList.Add(saleMoney - totalMoney);
		// The last running total is saleNum itself, so the progress label ends on the full sale
		// count.
		totalSaleList.Add(saleNum);

		if(saleNum - curSale > maxSaleNum)
		{
			maxSaleNum = saleNum - curSale;
		}

		if(m_salesGameButtomBar == null)
		{
			LoadingResourceType.GetResourceLoad(out m_salesGameButtomBar,
			                                    "Windows/MakeGameView/SalesGameButtomBar", 
			                                    new Vector3(0, -320f + 61.5f, 0), 
			                                    Vector3.one, 
			                                    "SalesGameButtomBar", 
			                                    MainScripts.GetAnchor.transform);
			// Horizontal scale is the coefficient capped at 1, so the bar shrinks on screens
			// taller than 640 pixels but is never enlarged. Its y puts it 61.5 units above the
			// bottom edge of the 640-unit UI.
			m_salesGameButtomBar.transform.localScale = new Vector3(m_uiHeightCoefficient > 1 ? 1: m_uiHeightCoefficient, 1, 1);
			m_salesGameButtomBar.transform.localPosition = new Vector3(0, -(m_uiHeight / 2) + 61.5f, 0);
		}
			
		MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(1);
		initViewData();
		begenShowSaleAnimation();
	}

	/// <summary>
	/// 展示下一个省份的销量图形化界面
	/// </summary>
	public void continueShowSales()
	{
		begenShowSaleAnimation();
	}

	void begenShowSaleAnimation()
	{
		// This pause happens once per run, after two columns have started. With a pending
		// popularize style the chain stops and the popularize panel opens. continueShowSales then
		// resumes at the third province, and isShowOpularize keeps that call from pausing again.
		if(curSaleIdx == 2 && !isShowOpularize)
		{
			isShowOpularize = true;
			if(ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle > 0)
			{
				isShowAnimation = false;
				CancelInvoke("begenShowSaleAnimation");
				MainScripts.GetAnchor.GetComponent<PopularizeResultHandle>().OpenPopularizeResultHandle();
				return;
			}
		}

		if(m_salesGameButtomBar == null)
		{
			return;
		}
		
		StartCoroutine(MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeGoldEveryTime(saleMoneyList[curSaleIdx]));
		GameObject gObj = null;
		// Items sit GAP_WIDTH apart, so item 3 is at x = 40 + 3 × 35 = 145.
		if(saleItemList.Count > curSaleIdx)
		{
			gObj = saleItemList[curSaleIdx];
		}
		else
		{
			LoadingResourceType.GetResourceLoad(out gObj,
			                                    "Windows/MakeGameView/SaleItem",
			                                    new Vector3(POS_X + curSaleIdx * GAP_WIDTH, POS_Y, 0), 
			                                    Vector3.one, 
			                                    "saleItem" + curSaleIdx, 
			                                    m_salesGameButtomBar.transform.FindChild("salePane"));
			
			if(gObj != null)
			{
				gObj.SetActive(true);
			}
			saleItemList.Add(gObj);
		}
		
		if(gObj != null)
		{
			gObj.transform.FindChild("column").GetComponent<TweenHeight>().from = 0;

			if(saleColumnHeightList.Count > curSaleIdx) 
			{
				// Columns scale against the largest province, so the best one is 88 units tall.
				// maxSaleNum starts at 1, so a game with no sales gets flat columns.
				saleColumnHeightList[curSaleIdx] = (int)(COLUMN_HEIGHT * saleList[curSaleIdx] / maxSaleNum);
			}
			else
			{
				// Example: sales of 54 with a largest province of 200 gives 88 × 54 / 200 = 23.76,
				// truncated to 23 units.
				saleColumnHeightList.Add((int)(COLUMN_HEIGHT * saleList[curSaleIdx] / maxSaleNum));
			}

			gObj.transform.FindChild("column").GetComponent<TweenHeight>().to = saleColumnHeightList[curSaleIdx];
			gObj.transform.FindChild("column").GetComponent<TweenHeight>().duration = 1.0f;
			gObj.transform.FindChild("column").GetComponent<TweenHeight>().PlayForward();

			gObj.transform.FindChild("saleNum").GetComponent<UILabel>().text = "0";
		}
		
		// The index advances before scheduling, so the next call reads the next province. After
		// the tenth province the animation stops and the bar hides 1 s later; otherwise the next
		// column starts after 1.5 s.
		curSaleIdx ++;
		isShowAnimation = true;
		if(curSaleIdx >= 10)
		{
			CancelInvoke("begenShowSaleAnimation");
			Invoke("stopShowAnimation", 1f);
			Invoke("hideSalesGameButtomHandle", 1f);
		}
		else
		{
			Invoke("begenShowSaleAnimation", 1.5f);
		}
		
	}

	void stopShowAnimation()
	{
		isShowAnimation = false;
	}

	void hideSalesGameButtomHandle()
	{
		ClientSocketData.createGameData.newGameDataManager.isMakeGame = false;
		// isShowAnimation is cleared before the bar and items are destroyed, so LateUpdate stops
		// reading them.
		isShowAnimation = false;
		LoadingResourceType.DestoryObject(m_salesGameButtomBar);
		m_salesGameButtomBar = null;
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().setMainButtomBarVisible(true);
		MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().OpenResultSalesHandle();

		if(saleItemList != null)
		{
			foreach (GameObject gObj in saleItemList)
			{
				Destroy(gObj);
			}

			saleItemList.Clear();
		}
	}

	/// <summary>
	/// 初始化界面
	/// </summary>
	void initViewData()
	{
		if(m_salesGameButtomBar != null)
		{
			m_salesGameButtomBar.transform.FindChild("gameNameTxt").GetComponent<UILabel>().text =  "— " + ClientSocketData.createGameData.newGameDataManager.saleGameName + " —";
			m_salesGameButtomBar.transform.FindChild("progressValue").GetComponent<UILabel>().text =  "0";
		}
	}


}
