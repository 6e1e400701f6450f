/*
 * Runs a swipeable carousel for choosing a sales channel. The panel is loaded on demand, and the
 * server's channel list is drawn into five rotating slot objects. The centred channel drives the
 * detail panel and the buy and select buttons. Update turns a horizontal drag on the frame into
 * one MoveBossPlay step, which shifts the slots and refills the one that wraps to the far side.
 * curPanelIdx, counted from 1, names the centred channel, and moveFlag blocks new swipes until a
 * step ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectChannelHandle : MonoBehaviour {
	
	public GameObject m_SelectView;				//选择销售渠道的界面
	private GameObject m_ChannelUIList;			//装载渠道的界面对象
	private List<BaseChanelTemplate> channelValueList;	//渠道列表
	/// <summary>
	/// Keeps the digit images made for the cost so initViewState can destroy them before drawing a
	/// new cost.
	/// </summary>
	private List<GameObject> moneyList;	//购买渠道所花费的数值
	private int curSlectItemId = -1;	//当前选中的渠道Id

	private Vector3 clickPos = Vector3.one;		//鼠标滑动操作初始化的位置
	private int curPanelIdx;		//当前是第几个渠道
	private float MoveTime = 0.5f;	//转动效果
	private bool needFreshCurPage; 	//是否更新当前界面
	bool isPress;
	private int nowBossIndex;
	private bool moveFlag;
	int moneyNum;

	void Start () 
	{
	}

	/// <summary>
	/// 处理对于选取销售渠道界面的优化（防止鼠标滑动会造成两种效果同时触发）
	/// </summary>
	void Update () 
	{
		if(m_SelectView != null && m_ChannelUIList != null)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The press is only recorded when it lands on ChannelPanel_AllFrame, so a release
				// after a press elsewhere is ignored.
				if (UICamera.lastHit.transform != null && UICamera.lastHit.transform.name == "ChannelPanel_AllFrame")
				{
					isPress = true;
					clickPos = Input.mousePosition;
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if(!isPress)
				{
					return;
				}
				isPress = false;
				// The drag is measured in screen pixels from the press position. More than 35 to
				// the right shows the previous channel, and more than 35 to the left shows the
				// next. With exactly two channels the carousel stops at either end instead of
				// wrapping.
				float move = Input.mousePosition.x - clickPos.x;
				if(moveFlag)
				{
					return;
				}
				if (channelValueList.Count == 1)
				{
					return;
				}
				
				if (move > 35)
				{
					if (channelValueList.Count == 2 && curPanelIdx ==1)
					{
						return;
					}
					StartCoroutine(MoveBossPlay(1));
				}
				else if (move < -35)
				{
					if (channelValueList.Count == 2 && curPanelIdx == 2)
					{
						return;
					}
					StartCoroutine(MoveBossPlay(0));
				}
			}
		}
	}
	
	/// <summary>
	/// Slots are named by position: ChannelItemk sits at x = (k - 2) × 230, so ChannelItem2 is the
	/// centre. Names are shifted along with the tweens so that each name still means a position
	/// after the step.
	/// </summary>
	IEnumerator MoveBossPlay(int flag)
	{
		moveFlag = true;
		if (flag == 1)
		{
			Debug.Log("\tif(flag == 1");
			TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem2").gameObject, MoveTime, new Vector3(0.8f, 0.8f, 0.8f));
			TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem1").gameObject, MoveTime, Vector3.one);
			Debug.Log("curThemeIdx = " + curPanelIdx);
			// Going back from channel 1 wraps to the last channel.
			curPanelIdx --;
			if (curPanelIdx <= 0)
			{
				curPanelIdx = channelValueList.Count;
			}
			// The rightmost slot is parked under a temporary name at the far left, -460. Items 3
			// down to 0 are then renamed one higher; walking downwards means each target name has
			// already been freed.
			m_ChannelUIList.transform.FindChild("ChannelItem4").name = "ChannelItem5";
			m_ChannelUIList.transform.FindChild("ChannelItem5").localPosition = new Vector3(-460f, 0, 0);
			for (int i = 3; i >= 0; i--)
			{
				Transform item = m_ChannelUIList.transform.FindChild("ChannelItem" + i);
				TweenPosition.Begin(item.gameObject, MoveTime, new Vector3((i - 1) * 230, 0, 0));
				item.name = "ChannelItem" + (i + 1);
			}
			
			m_ChannelUIList.transform.FindChild("ChannelItem5").name = "ChannelItem0";
			// The new leftmost slot shows the channel two before the centre. The centre's 0-based
			// index is curPanelIdx - 1, so this one is curPanelIdx - 3. With 5 channels and
			// curPanelIdx 1 that is -2, which initOneItem wraps to index 3.
			initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem0"), curPanelIdx - 3);
			
		}
		else if (flag == 0)
		{
			Debug.Log("flag == 0");
			TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem2").gameObject, MoveTime, new Vector3(0.8f, 0.8f, 0.8f));
			TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem3").gameObject, MoveTime, Vector3.one);
			// Mirror step: everything shifts one slot left and the index wraps from the last
			// channel to 1. ChannelItem0 is recycled to the far right and filled with the channel
			// two after the centre, 0-based index curPanelIdx + 1.
			curPanelIdx ++;
			if (curPanelIdx > channelValueList.Count)
			{
				curPanelIdx = 1;
			}
			m_ChannelUIList.transform.FindChild("ChannelItem0").name = "ChannelItem5";
			m_ChannelUIList.transform.FindChild("ChannelItem5").localPosition = new Vector3(460f, 0, 0);
			for (int i = 1; i < 5; i++)
			{
				Transform item = m_ChannelUIList.transform.FindChild("ChannelItem" + i);
				TweenPosition.Begin(item.gameObject, MoveTime, new Vector3((i - 3) * 230, 0, 0));
				item.name = "ChannelItem" + (i - 1);
			}
			m_ChannelUIList.transform.FindChild("ChannelItem5").name = "ChannelItem4";
			initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem4"), curPanelIdx + 1);
		}
		
		// The detail refresh and the release of moveFlag wait for the tween length, so the next
		// swipe starts from settled positions.
		yield return new WaitForSeconds(MoveTime);
		initViewState(channelValueList[curPanelIdx - 1]);
		moveFlag = false;
	}

	/// <summary>
	/// 生成选择销售渠道界面
	/// </summary>
	public void changeGamePublishCilck()
	{
		// Opens only when no panel exists. In the editor the prefab loads directly; otherwise its
		// asset bundle is downloaded first. Both paths end in initViewData.
		if(m_SelectView == null)
		{
			if(MainScripts.isEditor)
			{
				SelectChannelPanel_editor();
			}
			else
			{
				StartCoroutine(SelectChannelPanel_Ie());
			}
		}
	}
	
	void SelectChannelPanel_editor()
	{
		LoadingResourceType.GetResourceLoad(out m_SelectView,
		                                    "Windows/MakeGameView/SelectChannelPanel",
		                                    MainScripts.GetAnchor.transform,
		                                    true);
		initViewData();
	}
	
	IEnumerator SelectChannelPanel_Ie()
	{
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, 
		                                                                                                    "SelectChannelPanel",
		                                                                                                    Resource_Type.Resource_Windows));
		m_SelectView = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("SelectChannelPanel", 
		                                                                                       MainScripts.GetAnchor.transform, 
		                                                                                       Resource_Type.Resource_Windows, 
		                                                                                       true);
		initViewData();
	}
	
	/// <summary>
	/// 初始化界面
	/// </summary>
	void initViewData()
	{
		// Each opening starts with channel 1 in the centre.
		curPanelIdx = 1;
		needFreshCurPage = false;
		MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(0);
		if(null != m_SelectView)
		{
			m_ChannelUIList = m_SelectView.transform.Find("contents/ChannelPanel_AllFrame").gameObject;
		}
		if(moneyList == null)
		{
			moneyList = new List<GameObject>();
		}
		if(channelValueList == null)
		{
			channelValueList = new List<BaseChanelTemplate>();
		}
		initSelectPublishView();
		//先画已有列表再请求, 回复(14,3)后由 initSelectPublishView 重画
		ClientSocketData.createGameData.showChannel_Write.Send(14, 3, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// 初始化左边销售渠道界面
	/// </summary>
	public void initSelectPublishView()
	{
		// Draws only when the panel, the channel database and a non-empty server reply are all
		// present.
		if(m_SelectView != null && 
		   null != m_ChannelUIList && 
		   MainScripts.GetDataBase.channel.Values.Count > 0 &&
		   ClientSocketData.createGameData.showChannel_Read.channelLen > 0)
		{
			channelValueList.Clear();

			// The list follows reply order and skips ids missing from the local database. Each
			// entry's profit, portion and bought flag are written into the shared database
			// template, so anything else holding that template sees them too.
			foreach(CreateGame_Data.ChannelDatail channelDetail in ClientSocketData.createGameData.showChannel_Read.channelList)
			{
				if(MainScripts.GetDataBase.channel.ContainsKey(channelDetail.channelId))
				{
					MainScripts.GetDataBase.channel[channelDetail.channelId].m_profit = channelDetail.profit;
					MainScripts.GetDataBase.channel[channelDetail.channelId].m_portion = channelDetail.portion;
                    MainScripts.GetDataBase.channel[channelDetail.channelId].m_isBuy = channelDetail.isBuy;
					channelValueList.Add(MainScripts.GetDataBase.channel[channelDetail.channelId]);
				}
			}

			//如果不是切换标签，则重设渠道条目
			if(!needFreshCurPage)
			{
				// After a purchase, needFreshCurPage is set. The slots and the bought/total
				// counter are then left as they are, and only the detail panel below is refreshed.
				int curChannelCount = channelValueList.Count;
				
				m_SelectView.transform.Find("contents/pageNum").transform.GetComponent<UILabel>().text = "(" 
					+ ClientSocketData.createGameData.showChannel_Read.yetBuyNum + "/" + 
						ClientSocketData.createGameData.showChannel_Read.channelLen + "）"; 
				// With one or two channels the unused neighbours are hidden. With more, the centre
				// and the two slots to its right get indices 0, 1 and 2, and the two slots to its
				// left get the last two channels, so the ring wraps.
				if(curChannelCount == 1)
				{
					m_ChannelUIList.transform.FindChild("ChannelItem1").gameObject.SetActive(false);
					m_ChannelUIList.transform.FindChild("ChannelItem3").gameObject.SetActive(false);
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem2"), 0);
				}
				
				if(curChannelCount == 2)
				{
					m_ChannelUIList.transform.FindChild("ChannelItem1").gameObject.SetActive(false);
					m_ChannelUIList.transform.FindChild("ChannelItem4").gameObject.SetActive(false);
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem3"), 1);
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem2"), 0);
				}
				
				if(curChannelCount > 2)
				{
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem3"), 1);
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem2"), 0);
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem1"), channelValueList.Count - 1);
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem0"), channelValueList.Count - 2);
					initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem4"), 2);
				}
			}
			// curPanelIdx counts from 1, hence the - 1.
			initViewState(channelValueList[curPanelIdx - 1]);
		}
	}


	void initOneItem(Transform itemTran, int index)
	{
		if(channelValueList != null && m_SelectView != null)
		{
			// Any index wraps into the list: a negative one is counted from the end, then the
			// modulo folds large ones. With 4 channels, -1 becomes 3 and 5 becomes 1.
			if(index < 0)
			{
				index = channelValueList.Count + index;
			}
			index = index % channelValueList.Count;
			BaseChanelTemplate cValue = channelValueList[index];
			if (cValue != null)
			{
				itemTran.Find("channelIcon").transform.GetComponent<UISprite>().spriteName = cValue.m_icon;
				itemTran.Find("channelName").GetComponent<UILabel>().text = "— " + cValue.m_name + " —";

				// The badge appears only from company level 10. A portion of 50 or more gets one
				// sprite, 6 or less gets the other, and anything between hides it.
				if(MainScripts.playDataManage.company.companyInfo.m_CompanyLevel >= 10)
				{
					if(cValue.m_portion >= 50)
					{
						itemTran.Find("hotState").transform.GetComponent<UISprite>().spriteName = "Y-grbq";
						itemTran.Find("hotState").gameObject.SetActive(true);
					}
					else if(cValue.m_portion <= 6)
					{
						itemTran.Find("hotState").gameObject.SetActive(true); 
						itemTran.Find("hotState").transform.GetComponent<UISprite>().spriteName = "Y-gdbq";
					}
					else
					{
						itemTran.Find("hotState").gameObject.SetActive(false);
					}
				}
				else
				{
					itemTran.Find("hotState").gameObject.SetActive(false);
				}

			}
		}
	}

	void initViewState(BaseChanelTemplate channelTem)
	{
		if(m_SelectView != null)
		{
			// The centred channel becomes the selection that both the select and buy handlers
			// send.
			curSlectItemId = channelTem.m_Id;
			if (channelTem.m_isBuy > 0)
			{
				m_SelectView.transform.Find("contents/isBuyPanel").gameObject.SetActive(true);
				m_SelectView.transform.Find("contents/noBuyPanel").gameObject.SetActive(false);
				m_SelectView.transform.Find("contents/isBuyPanel/portionNum").transform.GetComponent<UILabel>().text = channelTem.m_portion + "%";
				m_SelectView.transform.Find("contents/isBuyPanel/profitNum").transform.GetComponent<UILabel>().text = channelTem.m_profit + "%";
			}
			else
			{
				m_SelectView.transform.Find("contents/isBuyPanel").gameObject.SetActive(false);
				m_SelectView.transform.Find("contents/noBuyPanel").gameObject.SetActive(true);
			   
				// Old digit images are destroyed before the new cost is drawn, so repeated calls
				// do not stack them.
				if(moneyList != null && moneyList.Count > 0)
				{
					foreach(GameObject go in moneyList)
					{
						Destroy(go);
					}
				}

				moneyList = ToolSet.setTextNumToPicture(m_SelectView.transform.Find("contents/noBuyPanel/MoneyTxt").gameObject, 
				                                        ToolSet.RegularizationValue(channelTem.m_costcash), 25);
			}
		}
	}
	
	/// <summary>
	/// 确定选择销售渠道(主界面发送的处理)
	/// </summary>
	void SlectChannelOkBtnClick()
	{
		// A selection id of 0 or less, such as the initial -1, sends nothing but still closes the
		// panel.
		if(curSlectItemId > 0)
		{
			BaseChanelTemplate channelTemplate = MainScripts.GetDataBase.channel[curSlectItemId];
			if(channelTemplate != null)
			{
				ClientSocketData.createGameData.newGameDataManager.curChanel = channelTemplate;
				ClientSocketData.createGameData.slectChannel_Write.channel = curSlectItemId;
				ClientSocketData.createGameData.slectChannel_Write.Send(14, 2, 
				                                                        ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			}
		}
		SlectChannelCloseBtnClick();
	}

	void BuyChannelOkBtnClick()
	{
		// With this flag set, the next initSelectPublishView keeps the slots and only refreshes
		// the detail panel.
		needFreshCurPage = true;
		ClientSocketData.createGameData.channelBuy_Write.channelId = curSlectItemId;
		ClientSocketData.createGameData.channelBuy_Write.Send(14, 9, 
		                                                       ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// 关闭选择销售渠道的界面
	/// </summary>
	void SlectChannelCloseBtnClick()
	{
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
		MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncidentHandle(UIIncidentHandle.incidentStage.flag7);
		
		// Nulling m_SelectView lets Update go idle and lets changeGamePublishCilck open a fresh
		// panel next time.
		needFreshCurPage = false;
		LoadingResourceType.DestoryObject(m_SelectView);
		m_SelectView = null;
		System.GC.Collect();
	}
}
