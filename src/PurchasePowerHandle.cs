/*
 * Runs a panel of six stamina slots where the player spends jewels to refill spent stamina or to
 * unlock more slots. Opening the panel loads its prefab (from a resource path in the editor,
 * otherwise from an asset bundle). initPurchaseView then builds or reuses the slot objects in
 * m_ClearList and sets each slot's sprite, click target and collider from myPowerNum (unlocked
 * slots) and canUsePowerNum (current energy). Clicking a slot opens a confirmation panel whose OK
 * handler sends a powerPurchase_Write request. The server's answer reaches BuyPowerReturn or
 * PowerInfoChangeReturn, which play effects and rebuild the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PurchasePowerHandle : MonoBehaviour {

	/// <summary>
	/// Root of the main panel; null while it is closed, and most methods check it before touching
	/// any UI.
	/// </summary>
	private GameObject m_PurchasePowerPane;
	/// <summary>
	/// Slot objects cloned from the plowerItem template; entry i is slot i, placed at x =
	/// POWER_GAP_X * i, and the effect coroutines index into it by slot number.
	/// </summary>
	private List<GameObject> m_ClearList;

	/// <summary>
	/// Unlocked slot count, refreshed from companyPowerInfo_Read.m_powerNum; slots at or above this
	/// index show as locked.
	/// </summary>
	private int myPowerNum = 4;
	/// <summary>
	/// Current energy taken from the company resources; unlocked slots below this index show as
	/// full and the rest as empty and buyable.
	/// </summary>
	private int canUsePowerNum = 3;
	private int leftTime = 0;
	/// <summary>
	/// Filled from ClientSocketData the first time it is needed and then kept.
	/// </summary>
	Company_Data.CompanyPowerInfo_Read companyPowerInfo_Read;

	GameObject buyPowerEff;
	GameObject buyPoolEff;

	private GameObject m_IfPurchasePowerPane;
	/// <summary>
	/// Points of energy the pending refill will buy, set by PurchasePowerBtnClick.
	/// </summary>
	private int curPurchaseNum = 0;

	private GameObject m_ClearLockPane;
	/// <summary>
	/// Slots the pending unlock covers, set by ClearLockBtnClick and reset to 0 when its dialog
	/// closes.
	/// </summary>
	private int curClearLockNum = 0;
	/// <summary>
	/// Jewel cost of the pending unlock from InitIfClearLockPowerData; BuyPowerReturn reports it
	/// for the restore event, and closing the dialog does not reset it.
	/// </summary>
	private int needMoney = 0;

	private static int POWER_MAX_NUM = 6;//体力块最大数量
	private static int POWER_GAP_X = 122; //体力块X坐标的间距		
	private static int BUY_POWER_NEED_JEWEL = 5;  //买（补充）点体力需要的珠宝数量
	/// <summary>
	/// Indexed by (unlocked count before this slot - 3): unlocking from 3 slots costs 20, from 4
	/// costs 50, from 5 costs 100.
	/// </summary>
	private static int[] CLEAR_LOCK_POWER_NEED_JEWEL = new int[]{20,50,100}; //解锁一槽可用体力需要的珠宝数量

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Copies the slot count and remaining time from the latest power-info reply, forwards the time
	/// to the main view, then rebuilds the panel, which does nothing if it is closed.
	/// </summary>
	public void PowerInfoChangeReturn()
	{
		myPowerNum = ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum;
		leftTime = ClientSocketData.companyData.companyPowerInfo_Read.m_leftTime;
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().updatePowerLeftTime(leftTime);

		Debug.LogError("myPowerNum:"+myPowerNum+"leftTime:"+leftTime);
		initPurchaseView();
	}

	/// <summary>
	/// Only a result of 0 goes on. The buyType stored in the outgoing request tells a refill
	/// (BY_SELF) from an unlock (RESTORE). A refill reports BUY_POWER_NEED_JEWEL * buyNum as its
	/// cost, so 3 points gives 15.
	/// </summary>
	public void BuyPowerReturn()
	{
		if( ClientSocketData.companyData.powerPurchase_Read.result == 0 )
		{
			if( companyPowerInfo_Read == null )
			{
				companyPowerInfo_Read = ClientSocketData.companyData.companyPowerInfo_Read;
			}
			if( ClientSocketData.companyData.powerPurchase_Write.buyType == (int)USE_ENERGY_TYPE.TYPE_Energy_BY_SELF )
			{
				StartCoroutine(LoadBuyPowerEffect());
				Umeng.Analytics.Event("button13");
				Umeng.GA.Buy("2009",ClientSocketData.companyData.powerPurchase_Write.buyNum,BUY_POWER_NEED_JEWEL*ClientSocketData.companyData.powerPurchase_Write.buyNum);
			}
			else if( ClientSocketData.companyData.powerPurchase_Write.buyType == (int)USE_ENERGY_TYPE.TYPE_Energy_RESTORE )
			{
				StartCoroutine(LoadBuyPoolEffect());
				Umeng.Analytics.Event("button14");
				Umeng.GA.Buy("2010",ClientSocketData.companyData.powerPurchase_Write.buyNum,needMoney);
			}
			initPurchaseView();
		}
	}

	/// <summary>
	/// Plays only if the panel was open when it started. After the bundle downloads, it places one
	/// effect per bought point, 59 units right of the slot.
	/// </summary>
	IEnumerator  LoadBuyPowerEffect()
	{
		if( m_PurchasePowerPane != null )
		{
			yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1007",Resource_Type.Resource_Effect));

			int buyNum = ClientSocketData.companyData.powerPurchase_Write.buyNum;
			// Energy after the purchase, so nowPower - buyNum is the first newly filled slot: with
			// energy 5 after buying 2, effects go on slots 3 and 4.
			int nowPower = (int)MainScripts.playDataManage.company.companyInfo.companyResource[ CompanyResource.CompanyEnergy ];
			for( short i=0;i<buyNum;i++ )
			{
				if( m_ClearList[nowPower-buyNum+i] != null )
				{
					buyPowerEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject( "effect1007",m_PurchasePowerPane.transform.Find("contents/items"),Resource_Type.Resource_Effect,true);
					buyPowerEff.transform.localPosition = new Vector3(m_ClearList[nowPower-buyNum+i].transform.localPosition.x+59,m_ClearList[nowPower-nowPower+i].transform.localPosition.y,0);
				}
			}
		}
	}

	/// <summary>
	/// Same pattern for unlocks. nowPower here is the slot count, so the effects land on the newly
	/// unlocked slots, offset by (62, 1).
	/// </summary>
	IEnumerator  LoadBuyPoolEffect()
	{
		if( m_PurchasePowerPane != null )
		{
			yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1006",Resource_Type.Resource_Effect));


			int buyNum = ClientSocketData.companyData.powerPurchase_Write.buyNum;
			int nowPower = ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum;
			for( short i=0;i<buyNum;i++ )
			{
				if( m_ClearList[nowPower-buyNum+i] != null )
				{
					buyPoolEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject( "effect1006",m_PurchasePowerPane.transform.Find("contents/items"),Resource_Type.Resource_Effect,true);
					buyPoolEff.transform.localPosition = new Vector3(m_ClearList[nowPower-buyNum+i].transform.localPosition.x+62,m_ClearList[nowPower-buyNum+i].transform.localPosition.y+1,0);
				}
			}
		
		}
	}


	#region 开界面
	#region 点击体力图标
	/// <summary>
	/// Does nothing while the panel is already open. The editor loads it at once; builds load it
	/// through a coroutine.
	/// </summary>
	public void OpenPurchasePowerHandle()
	{
		if( m_PurchasePowerPane == null )
		{
			if( MainScripts.isEditor == true)
			{
				OpenPurchasePower_editor();
			}
			else
			{
				StartCoroutine(OpenPurchasePower_Ie());
			}
		}
	}

	private void OpenPurchasePower_editor()
	{
		LoadingResourceType.GetResourceLoad(out m_PurchasePowerPane,"Windows/PurchaseRelated/PurchasePowerPanel",MainScripts.GetAnchor.transform,true);

		initPurchaseView();
	}

	/// <summary>
	/// Waits for the bundle download before instancing, so initPurchaseView runs only once the
	/// panel exists.
	/// </summary>
	IEnumerator OpenPurchasePower_Ie()
	{
		if( m_PurchasePowerPane == null )
		{
			//添加界面
			yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"PurchasePowerPanel",Resource_Type.Resource_Windows));
			
			m_PurchasePowerPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("PurchasePowerPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		}
		initPurchaseView();
	}
	#endregion

	#region 体力相关界面逻辑内容初始化
	/// <summary>
	/// The unlock button is greyed and its collider disabled once all six slots are unlocked. The
	/// refill button is disabled once energy already fills every unlocked slot. Then each of the
	/// six slots is reused from m_ClearList or cloned.
	/// </summary>
	private void initPurchaseView()
	{
		if( m_PurchasePowerPane != null )
		{
			if( companyPowerInfo_Read == null )
			{
				companyPowerInfo_Read = ClientSocketData.companyData.companyPowerInfo_Read;
			}
			canUsePowerNum = ( int )MainScripts.playDataManage.company.companyInfo.companyResource[ CompanyResource.CompanyEnergy ];
			myPowerNum = companyPowerInfo_Read.m_powerNum;

			if( myPowerNum >= POWER_MAX_NUM )
			{
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = false;//不允许解锁
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<UISprite>().spriteName = "g_Button2";
			}
			else
			{
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = true;//允许解锁
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<UISprite>().spriteName = "g_Button1";
			}

			if( canUsePowerNum >= myPowerNum )
			{
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = false;//不允许补满
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<UISprite>().spriteName = "g_Button2";
			}
			else
			{
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<UISprite>().spriteName = "g_Button3";
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = true;//允许补满
			}

			// The template stays in the hierarchy; clones share its parent and sit at x = 0, 122,
			// 244 and onward.
			GameObject oneTempGameObject = m_PurchasePowerPane.transform.Find("contents/items/plowerItem").gameObject;
			if( m_ClearList == null )
			{
				m_ClearList = new List<GameObject>();
			}
			GameObject clearLock = null;
			for( int i=0;i<POWER_MAX_NUM;i++ )
			{
				if( i < m_ClearList.Count )
				{
					clearLock = m_ClearList[i];
				}
				else
				{
					clearLock = Instantiate(oneTempGameObject) as GameObject;
					clearLock.transform.parent = oneTempGameObject.transform.parent;
					clearLock.SetActive(true);
					
					clearLock.transform.localPosition = new Vector3(0+POWER_GAP_X*i,0,0);
					clearLock.transform.localScale = Vector3.one;
					
					clearLock.transform.name = "体力"+i;
					m_ClearList.Add(clearLock);
				}
				// Example with myPowerNum 4 and canUsePowerNum 2: slots 0–1 are full and not
				// clickable, 2–3 are empty and call PurchasePowerBtnClick, 4–5 are locked and call
				// ClearLockBtnClick.
				if( i < myPowerNum )//槽位够解锁的
				{
					if( i >= canUsePowerNum )//体力不够
					{
						clearLock.transform.GetComponent<UISprite>().spriteName = "t_Physical_not";
						clearLock.transform.GetComponent<UIGameButtonMessage>().functionName = "PurchasePowerBtnClick";
						clearLock.transform.GetComponent<BoxCollider>().enabled = true;
					}
					else
					{
						clearLock.transform.GetComponent<UISprite>().spriteName = "z_Physical";
						clearLock.transform.GetComponent<BoxCollider>().enabled = false;
					}
				}
				else
				{
					clearLock.transform.GetComponent<UISprite>().spriteName = "t_lock";
					clearLock.transform.GetComponent<UIGameButtonMessage>().functionName = "ClearLockBtnClick";
					clearLock.transform.GetComponent<BoxCollider>().enabled = true;
				}
				clearLock.transform.GetComponent<UIGameButtonMessage>().index = i+1;//因为0会在脚本中判断，为了统一，+1
			}
		}
	}

	/// <summary>
	/// Applies the same three-way rule as initPurchaseView but only swaps sprites, using different
	/// sprite names. It needs m_ClearList to be non-null.
	/// </summary>
	private void freshPurchaseView()
	{
		for( int i=0;i<m_ClearList.Count;i++ )
		{
			if( i < myPowerNum )//槽位够解锁的
			{
				if( i >= canUsePowerNum )//体力不够
				{
					m_ClearList[i].transform.GetComponent<UISprite>().spriteName = "powerLackIcon";
				}
				else
				{
					m_ClearList[i].transform.GetComponent<UISprite>().spriteName = "z_Physical";
				}
			}
			else
			{
				m_ClearList[i].transform.GetComponent<UISprite>().spriteName = "lockIcon";
			}
		}
	}
	#endregion
	#endregion

	#region 购买体力逻辑
	/// <summary>
	/// idx is the 1-based slot index from initPurchaseView, and the purchase fills every empty slot
	/// up to and including the clicked one. With canUsePowerNum 2, idx 3 buys 1 point and idx 4
	/// buys 2. idx 0 buys one point.
	/// </summary>
	private void PurchasePowerBtnClick( int idx )
	{
		if( idx == 0 )
		{
			curPurchaseNum = 1;
		}
		else
		{
			curPurchaseNum = idx - canUsePowerNum;
		}
		if( curPurchaseNum > 0 )
		{
			if( MainScripts.isEditor == true)
			{
				OpenIfBuyPowerPanel_editor();
			}
			else
			{
				StartCoroutine(OpenIfBuyPowerPanel_Ie());
			}
		}
		else//体力够多了，不能买
		{
			Debug.LogError("体力够多了，不能买了canUsePowerNum："+canUsePowerNum);
		}
	}

	/// <summary>
	/// Loads the confirmation panel only if it is not already open, then refreshes its label either
	/// way.
	/// </summary>
	private void OpenIfBuyPowerPanel_editor()
	{
		if( m_IfPurchasePowerPane == null )
		{
			LoadingResourceType.GetResourceLoad(out m_IfPurchasePowerPane,"Windows/PurchaseRelated/IfBuyPowerPanel",MainScripts.GetAnchor.transform,true);
		}
		InitIfBuyPowerPanelData();
	}

	IEnumerator OpenIfBuyPowerPanel_Ie()
	{
		if( m_IfPurchasePowerPane == null )
		{
			//添加界面
			yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"IfBuyPowerPanel",Resource_Type.Resource_Windows));
			
			m_IfPurchasePowerPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("IfBuyPowerPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		}
		InitIfBuyPowerPanelData();
	}

	private void InitIfBuyPowerPanelData()
	{
		if( m_IfPurchasePowerPane != null )
		{
			// Cost is BUY_POWER_NEED_JEWEL per point, so a 2-point refill shows 10 jewels.
			m_IfPurchasePowerPane.transform.Find("contents/powerNum").GetComponent<UILabel>().text
				= "X"+(BUY_POWER_NEED_JEWEL*curPurchaseNum)+"快速补充"+curPurchaseNum+"点体力";
		}
	}

	/// <summary>
	/// Sends the request, then closes the dialog. The result arrives later in BuyPowerReturn.
	/// </summary>
	private void PurchasePowerOkBtnClick()
	{
		questBuyPowerHandle((byte)USE_ENERGY_TYPE.TYPE_Energy_BY_SELF,curPurchaseNum);
		PurchasePowerCloseBtnClick();
	}

	/// <summary>
	/// Nulling the reference makes the next open load a fresh panel.
	/// </summary>
	private void PurchasePowerCloseBtnClick()
	{
		LoadingResourceType.DestoryObject(m_IfPurchasePowerPane);
		m_IfPurchasePowerPane = null;
		System.GC.Collect();
	}
	#endregion

	/// <summary>
	/// Destroys the slot clones before the panel and empties the list, so the next initPurchaseView
	/// clones new slots. The list object itself is kept.
	/// </summary>
	public void PurchasePowerPanelCloseClick()
	{
		if( m_ClearList != null )
		{
			foreach( GameObject oneClearLock in m_ClearList )
			{
				Destroy(oneClearLock);
			}
			m_ClearList.Clear();
		}
	
		LoadingResourceType.DestoryObject(m_PurchasePowerPane);
		m_PurchasePowerPane = null;
		System.GC.Collect();
	}

	#region 解锁体力槽
	/// <summary>
	/// Toggles colliders on slots from canUsePowerNum up to the last slot, so m_ClearList must hold
	/// all six. When enabling, the two main buttons follow the same conditions as initPurchaseView;
	/// when disabling, both are turned off.
	/// </summary>
	private void CanClickBuyBtns( bool isCan )
	{
		if( m_PurchasePowerPane != null )
		{
			for( int i=canUsePowerNum;i<POWER_MAX_NUM;i++ )
			{
				m_ClearList[i].transform.GetComponent<BoxCollider>().enabled = isCan;
			}

			if( isCan )
			{
				if( myPowerNum < POWER_MAX_NUM )
				{
					m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = isCan;//允许解锁
				}
				if( canUsePowerNum < myPowerNum )
				{
					m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = isCan;//允许补满
				}
			}
			else
			{
				//点击解锁别的时候，那么解锁体力的按钮和补满按钮要置为灰掉的false状态，让材料不可点击（为了防止冲突）
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = isCan;
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = isCan;
			}
		}
	}

	/// <summary>
	/// Unlocks every locked slot up to and including the clicked one: with myPowerNum 4, clicking
	/// the sixth slot (idx 6) unlocks 2. idx 0 means one slot. The dialog opens only if it is not
	/// already shown.
	/// </summary>
	private void ClearLockBtnClick( int idx )
	{
		if( idx == 0 )
		{
			curClearLockNum = 1;
		}
		else
		{
			curClearLockNum = idx - myPowerNum;
		}

		if( curClearLockNum > 0 )
		{
			if( m_ClearLockPane == null )
			{
				if( MainScripts.isEditor == true)
				{
					OpenIfClearLockPower_editor();
				}
				else
				{
					StartCoroutine(OpenIfClearLockPower_Ie());
				}
			}
		}
		else//体力够多了，不能解锁
		{
			Debug.LogError("体力不能解锁了，够多了myPowerNum："+myPowerNum);
		}
	}

	private void OpenIfClearLockPower_editor()
	{
		LoadingResourceType.GetResourceLoad(out m_ClearLockPane,"Windows/PurchaseRelated/IfClearLockPowerPanel",MainScripts.GetAnchor.transform,true);

		InitIfClearLockPowerData();
	}

	IEnumerator OpenIfClearLockPower_Ie()
	{
		if( m_ClearLockPane == null )
		{
			//添加界面
			yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"IfClearLockPowerPanel",Resource_Type.Resource_Windows));
			
			m_ClearLockPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("IfClearLockPowerPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		}
		InitIfClearLockPowerData();
	}

	/// <summary>
	/// Adds the cost of each slot in turn. With myPowerNum 4 and 2 slots, i = 0 reads index 1 (50)
	/// and i = 1 reads index 2 (100), for 150 in total. An index outside 0..2 is logged and adds
	/// nothing.
	/// </summary>
	private void InitIfClearLockPowerData()
	{
		needMoney = 0;
		for( int i=0;i<curClearLockNum;i++ )
		{
			if( myPowerNum + i - 3 >=0 && (myPowerNum + i - 3)<=2)
			{
				needMoney += CLEAR_LOCK_POWER_NEED_JEWEL[myPowerNum + i - 3];
			}
			else
			{
				Debug.LogError("myPowerNum:"+myPowerNum+"i:"+i+"(myPowerNum + i - 3):"+(myPowerNum + i - 3));
			}
		}
		m_ClearLockPane.transform.Find("contents/moneyTxt2").GetComponent<UILabel>().text
			= "X "+needMoney+"解锁"+curClearLockNum+"个体力槽？";
	}

	/// <summary>
	/// Writes the type and count into the shared request object before sending. BuyPowerReturn and
	/// the effect coroutines later read these same fields back to interpret the reply.
	/// </summary>
	private void questBuyPowerHandle(byte type,int num)//type参考Company_Data.cs中的enum USE_ENERGY_TYPE
	{
		ClientSocketData.companyData.powerPurchase_Write.buyType = type;
		ClientSocketData.companyData.powerPurchase_Write.buyNum = (short)num;
		ClientSocketData.companyData.powerPurchase_Write.send();
	}

	/// <summary>
	/// Compares the CompanyMasonry resource with needMoney. If it is too low, it shows a tip window
	/// and passes openPurchaseJewelInPower to it by name instead of sending anything.
	/// </summary>
	private void ClearLockBtnOkClick()
	{
		if( MainScripts.playDataManage.company.companyInfo.companyResource[ CompanyResource.CompanyMasonry ] >= needMoney )
		{
			questBuyPowerHandle((byte)USE_ENERGY_TYPE.TYPE_Energy_RESTORE,curClearLockNum);
			ClearLockBtnCloseClick();
		}
		else//珠宝不足
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow(MainScripts.GetDataBase.cues[10070].m_text,"openPurchaseJewelInPower",TipClickOk_Type.type_none,"资源不足");
		}
	}

	/// <summary>
	/// Opens the jewel purchase panel, then sets that panel's depth to 13.
	/// </summary>
	void openPurchaseJewelInPower()
	{
		MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPurchaseJewelHandle();
		MainScripts.GetAnchor.transform.FindChild("PurchaseJewelPanel").GetComponent<UIPanel>().depth = 13;
	}

	/// <summary>
	/// Clears the pending slot count and destroys the dialog. needMoney is left as it is for
	/// BuyPowerReturn's restore event.
	/// </summary>
	private void ClearLockBtnCloseClick()
	{
		curClearLockNum = 0;

		LoadingResourceType.DestoryObject(m_ClearLockPane);
		m_ClearLockPane = null;
		System.GC.Collect();
	}
	#endregion

}
