/*
 * Builds and runs the scene shown while a PVP or PVE match game is being made. Opponent staff are
 * gathered per department, either parsed from the current city's config strings (PVE) or sorted by
 * type from server-pushed employee ids (PVP). The panel is then loaded, from Resources in the
 * editor or from an asset bundle otherwise, and staff models for both sides are spawned in
 * count-dependent layouts. A fresh entry plays a VS intro and then hands control to
 * MakeNewGameHandle, while a reconnect restores the progress bar instead. The department lists,
 * current city, model lists and isOff flag are shared across the flow, and QuitPvpMakeGameScene
 * tears it down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * 制作游戏中PVP对战页面
 * */
public class PvpMakeGamePane : MonoBehaviour
{
	#region 变量参数

	//出场玩家的位置信息
	private Vector3 PVP_PLAYER_SIZE = new Vector3(0.02f, 0.02f, 0.02f);
	private Quaternion PVP_PLAYER_ROTATE = new Quaternion(0, 211.8741f,0, 0);
	private Vector3[] PVP_PLAYER_SIZE_ARR = new Vector3[] {
		new Vector3(1f, 1f, 1f),
		new Vector3(0.9f, 0.9f, 0.9f),
		new Vector3(0.8f, 0.8f, 0.8f),
		new Vector3(0.7f, 0.7f, 0.7f)
	};	

	//我方玩家出场位置信息arr
	private Vector3[] PVP_PLAYER_POS_1_ARR = new Vector3[] {  
		new Vector3(-445f, -73f, 0), //我方
		new Vector3(440f, -73f, 0),  //PVP方
	};  

	/// <summary>
	/// Two-per-side layout: entries 0-1 are my side, indexed by slot; entries 2-3 are the opponent,
	/// indexed by count plus slot. For example, opponent slot 1 of 2 reads entry 3.
	/// </summary>
	private Vector3[] PVP_PLAYER_POS_2_ARR = new Vector3[] {  
		new Vector3(-313f, -32f, 0),
		new Vector3(-418f, -81f, 0),
		new Vector3(318f, -32f, 0),
		new Vector3(416f, -81f, 0),
	};  
	/// <summary>
	/// Three-per-side layout: entries 0-2 are mine and 3-5 the opponent's. For example, opponent
	/// slot 2 of 3 reads 3 + 2 = entry 5.
	/// </summary>
	private Vector3[] PVP_PLAYER_POS_3_ARR = new Vector3[] {  
		new Vector3(-266, -22f, 0),
		new Vector3(-361, -75f, 0),
		new Vector3(-490f, -57f, 0),
		new Vector3(268f, -22f, 0),
		new Vector3(360f, -75f, 0),
		new Vector3(487f, -57f, 0)
	};  
	/// <summary>
	/// Four-per-side layout: entries 0-3 are mine and 4-7 the opponent's. For any opponent count
	/// other than 1 to 4, the opponent branch of initOnePlayerModel also reads from here, using the
	/// bare slot index.
	/// </summary>
	private Vector3[] PVP_PLAYER_POS_4_ARR = new Vector3[] {  
		new Vector3(-201, -16f, 0),           
		new Vector3(-290, -79f, 0),           
		new Vector3(-413, -32f, 0),           
		new Vector3(-506, -84f, 0),   
		new Vector3(187, -16f, 0),           
		new Vector3(275, -79f, 0),           
		new Vector3(398, -32f, 0),           
		new Vector3(486, -84f, 0)
	};  

    /// <summary>
    /// Loaded panel instance. Both open paths load it only while it is null, so it is reused across
    /// entries until QuitPvpMakeGameScene destroys it and resets it to null.
    /// </summary>
    GameObject m_PvpMakeGamePanel = null;
    /// <summary>
    /// Found under the panel once the department check in initViewData passes; the intro and
    /// hidePvpVsPanel skip their work while this is null.
    /// </summary>
    Transform m_PvpVsPanel = null;  //pvp适配界面

    /// <summary>
    /// When my side has exactly this many models, the clones keep the template's active state and
    /// appear through the entrance coroutines; any other count shows them immediately.
    /// </summary>
    private const int MAX_PLAYER_NUM = 4; //roleNum=4时，场景中有8个玩家

    /// <summary>
    /// Compared with ConfigurationChange.PVE_STYLE to choose where opponent staff come from, and
    /// later passed to OpenCreateNewGameInMatch.
    /// </summary>
    byte BattleStyle;//战斗形式：开发流程游戏还是pve、pvp
	BaseCopyCityTemplate currenCity;    //当前玩家的城市信息       
   
	/// <summary>
	/// Second value of the city's m_style pair.
	/// </summary>
	int cityTheme;      //从现在的关卡表中获取的游戏主题
	/// <summary>
	/// First value of the city's m_style pair.
	/// </summary>
	int cityStyle;      //从现在的关卡表中获取的游戏风格

 
    BaseStaffTemplate pvpBoss;      //boss信息
    //pvp有4个随机员工的id，服务器会给7个id
    List<BaseStaffTemplate> pvpSchemeList;
    /// <summary>
    /// Like the other department lists, this is refilled on each entry and sorted in place by
    /// grade, highest first, in ProduceRepresentativeStaff.
    /// </summary>
    List<BaseStaffTemplate> pvpArtList;
    List<BaseStaffTemplate> pvpCodeList;
    List<BaseStaffTemplate> pvpMarketList;
    /// <summary>
    /// Holds the highest-graded member of each department, in scheme, art, code, market order; it
    /// is only created in initOtherStaffList.
    /// </summary>
    List<BaseStaffTemplate> pvpRepresentativeList; //四个部门代表员工
   
    //场景中玩家数量
    int myPlayerNum = 0;
    /// <summary>
    /// Like myPlayerNum, this must hold the side's final count before models are spawned, because
    /// initOnePlayerModel picks the layout array from it.
    /// </summary>
    int pvpPlayerNum = 0;

    //我方的玩家模型
    GameObject myPlayerModel;
    //对手的玩家模型
    GameObject pvpPlayerModel;

    //我的玩家列表
    public List<GameObject> myPlayerList;
    //对手的玩家列表
    public List<GameObject> pvpPlayerList;

    /// <summary>
    /// Set by PvpMakeGameLostConnection so that initViewData restores progress instead of playing
    /// the intro; cleared after that branch runs and on quit.
    /// </summary>
    bool isOff = false;  //是否断线重连
    /// <summary>
    /// Progress index handed to the top bar's changeProgressValue on reconnect.
    /// </summary>
    int progressNum = 0;
    /// <summary>
    /// Instantiated by loadPvpMakeGameEff in parallel with the intro, so it may still be null when
    /// the VS step runs; in that case the camera shake and effect are skipped.
    /// </summary>
    GameObject appearEff;//对战登场特效

    /*h4员工数据*/
    List<Staff> mySceneStaffList;   //场景中显示的staff列表
    /// <summary>
    /// Usually refers to one of the department or representative lists themselves rather than a
    /// copy; only the boss case builds a new list.
    /// </summary>
    List<BaseStaffTemplate> pvpSceneStaffList;  //场景中显示的pvpstaff列表

   

	#endregion
    
	void Update()
	{
	}
    //初始化部门员工列表
    void initOtherStaffList()   
	{
        // Each list is created on first use and emptied on later entries, so staff from a
        // previously entered city never carry over.
        if (pvpSchemeList == null)
        {
            pvpSchemeList = new List<BaseStaffTemplate>();
        }
        pvpSchemeList.Clear();
        if (pvpArtList == null)
        {
            pvpArtList = new List<BaseStaffTemplate>();
        }
        pvpArtList.Clear();
        if (pvpCodeList == null)
        {
            pvpCodeList = new List<BaseStaffTemplate>();
        }
        pvpCodeList.Clear();
        if (pvpMarketList == null)
        {
            pvpMarketList = new List<BaseStaffTemplate>();
        }
        pvpMarketList.Clear();  
        if(pvpRepresentativeList == null)
        {
            pvpRepresentativeList = new List<BaseStaffTemplate>();
        }
        pvpRepresentativeList.Clear();
	}
	
	/**
	 *我的玩家进入 
	 **/
	public void WantEnterPvpGameScene()
	{
	    // Entry is refused only when this string is null or empty and company energy is zero or
	    // below; a non-empty result lets entry proceed whatever the energy.
	    string hasNoUseStaffType = ToolSet.hasStaffUseIf();

        if (string.IsNullOrEmpty(hasNoUseStaffType) && MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] <= 0)
        {
            // Shows tip 10052 and returns without entering the scene.
            MainScripts.GetAnchor.GetComponent<NewsHandle>().popTipsById(10052);
            return;
        }
        EnterPvpMakeGameScene();
	}

	/***
	 * 制作游戏开始  EnterPvpMakeGameScene
	 * **/
	void EnterPvpMakeGameScene()
	{
        //得到关联的建城信息的战斗形式
        if (ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Read.gameModle > 0)
        {
            // A positive game mode from the checkpoint reply wins; otherwise the game type from
            // the progress detail is used.
            BattleStyle = ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Read.gameModle;
        }
        else
        {
            BattleStyle = ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
        }
        //得到关卡id
        int checkpointId;
        // The requested checkpoint id wins when positive; otherwise the city id from the offline
        // city info is used.
        if (ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId > 0)
        {
            checkpointId = ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId;
        }
        else
        {
            //关联的关卡id
            checkpointId = ClientSocketData.CopyCity_Data.offOnline_CityInfo_Read.cityId;
        }        
        // A non-positive id only logs an error, and no panel is opened.
        if (checkpointId > 0)
        {
            currenCity = MainScripts.GetDataBase.copycity[checkpointId];
            if (currenCity != null)
            {
                // Lists are reset before either branch fills them, so re-entering never duplicates
                // staff.
                initOtherStaffList();
                string tempStr = currenCity.m_style;
                // Drops the first and last character, whatever they are, and splits on the
                // full-width comma '，'. For example, "{2，7}" gives "2，7", so cityStyle is 2 and
                // cityTheme is 7. A piece that is not an integer makes int.Parse throw.
                string oneStr = tempStr.Substring(1, tempStr.Length - 2);
                string[] arr = oneStr.Split('，');
                cityStyle = int.Parse(arr[0]);
                cityTheme = int.Parse(arr[1]);

                BaseStaffTemplate temp_staff = null;

                // PVE takes the boss and department staff from the city config; any other style
                // takes them from the server's employee list.
                if (BattleStyle == ConfigurationChange.PVE_STYLE)
                {
                    pvpBoss = MainScripts.GetDataBase.staff[currenCity.m_bossid];
                    tempStr = currenCity.m_staffid;
                    // Drops two leading characters and one trailing character, then splits on '}'.
                    // For example, "{{1001，1002}，{2001}，{3001}，{4001}}" yields "1001，1002",
                    // "，{2001", and so on. Each group loses '{' and is split on '，'. The empty
                    // piece left by a leading comma is skipped by the length test, which also
                    // skips any id of three characters or fewer.
                    oneStr = tempStr.Substring(2, tempStr.Length - 3);
                    arr = oneStr.Split('}');
                    string twoStr;
                    string[] arr2;
                    int id;                
                    int k = 0;
                    // Group 0 fills scheme, 1 art, 2 code and 3 market; the string needs at least
                    // four groups or arr[i] is out of range.
                    for (int i = 0; i < 4; i++)
                    {
                        twoStr = arr[i].Replace("{", string.Empty);
                        arr2 = twoStr.Split('，');
                        k = 0;
                        if (i == 0)
                        {
                            for (k = 0; k < arr2.Length; k++)
                            {
                                if (arr2[k].Length > 3)
                                {
                                    id = int.Parse(arr2[k]);
                                    temp_staff = MainScripts.GetDataBase.staff[id];
                                    // Ids missing from the staff table are skipped rather than
                                    // added as null.
                                    if (temp_staff != null)
                                        pvpSchemeList.Add(temp_staff);
                                }
                            }
                        }
                        else if (i == 1)
                        {
                            for (k = 0; k < arr2.Length; k++)
                            {
                                if (arr2[k].Length > 3)
                                {
                                    id = int.Parse(arr2[k]);
                                    temp_staff = MainScripts.GetDataBase.staff[id];
                                    if (temp_staff != null)
                                        pvpArtList.Add(temp_staff);
                                }
                            }
                        }
                        else if (i == 2)
                        {
                            for (k = 0; k < arr2.Length; k++)
                            {
                                if (arr2[k].Length > 3)
                                {
                                    id = int.Parse(arr2[k]);
                                    temp_staff = MainScripts.GetDataBase.staff[id];
                                    if (temp_staff != null)
                                        pvpCodeList.Add(temp_staff);
                                }
                            }
                        }
                        else if (i == 3)
                        {
                            for (k = 0; k < arr2.Length; k++)
                            {
                                if (arr2[k].Length > 3)
                                {
                                    id = int.Parse(arr2[k]);
                                    temp_staff = MainScripts.GetDataBase.staff[id];
                                    if (temp_staff != null)
                                        pvpMarketList.Add(temp_staff);
                                }
                            }
                        }
                    }

                    // Writes the city's opponent name and icon into the same push structure the
                    // PVP path uses, so initPvpVsPanel reads both modes the same way.
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName = currenCity.m_placename;
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon = currenCity.m_enemyicon;
                    //开始的文化，艺术，稳定 
                    tempStr = currenCity.m_start;
                    // Three starting values, in order fun, art, stability, parsed with the same
                    // strip-and-split rule as m_style.
                    oneStr = tempStr.Substring(1, tempStr.Length - 2);
                    arr = oneStr.Split('，');
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.funStart = int.Parse(arr[0]);
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.artStart = int.Parse(arr[1]);
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart = int.Parse(arr[2]);
                    //当前总的文化，艺术，稳定，注意力，销量
                    tempStr = currenCity.m_value;
                    // Five totals, in order fun, art, stability, attention, sales; fewer than five
                    // pieces makes arr[4] throw.
                    oneStr = tempStr.Substring(1, tempStr.Length - 2);
                    arr = oneStr.Split('，');
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun = int.Parse(arr[0]);
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt = int.Parse(arr[1]);
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability = int.Parse(arr[2]);
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.allAttention = int.Parse(arr[3]);
                    ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales = int.Parse(arr[4]);

                }
                else
                {
                    // Each id is routed by m_type: 1 boss, 2 scheme, 3 art, 4 code, 5 market.
                    // Other types are ignored, and with several type-1 entries the last one wins.
                    // A null or empty list leaves every department empty, so initViewData sets
                    // nothing up.
                    List<int> templist = ClientSocketData.CopyCity_Data.copycitypvppush_Read.employeesList;
                    if (templist != null)
                    {
                        if (templist.Count > 0)
                        {
                            foreach (int otherStaffId in templist)
                            {
                                temp_staff = MainScripts.GetDataBase.staff[otherStaffId];
                                if (temp_staff != null)
                                {
                                    if (temp_staff.m_type == 1)//boss
                                    {
                                        pvpBoss = temp_staff;
                                    }
                                    else if (temp_staff.m_type == 2)//策划
                                    {
                                        pvpSchemeList.Add(temp_staff);
                                    }
                                    else if (temp_staff.m_type == 3)//美术
                                    {
                                        pvpArtList.Add(temp_staff);
                                    }
                                    else if (temp_staff.m_type == 4)//程序
                                    {
                                        pvpCodeList.Add(temp_staff);
                                    }
                                    else if (temp_staff.m_type == 5)//发售
                                    {
                                        pvpMarketList.Add(temp_staff);
                                    }
                                }
                            }
                        }
                    }
                }
                // Called for both styles once the lists are filled.
                OpenPvpMakeGameHandle();

            }
            else
            {
                // The city id is not in the copycity table; nothing is opened.
                Debug.LogError("配置表里没有这个cityId：" + checkpointId);
            }
        }
        else
        {
            Debug.LogError("你是怎么进来这里的，id呢");
        }
	}	
	/**
	 *离线数据接受 PvpMakeGameLostConnection
	 **/
	public void PvpMakeGameLostConnection( int idx )
	{
		// Stores the progress index and reconnect flag before re-entering, so initViewData takes
		// the restore branch. This path does not pass through the energy check in
		// WantEnterPvpGameScene.
		progressNum = idx;
		isOff = true;
		EnterPvpMakeGameScene();
	}
	/***
	 * 开始进入PVP制作游戏界面 OpenPvpMakeGameHandle
	 * **/
	void OpenPvpMakeGameHandle()
	{
		
		// The editor loads the panel synchronously from Resources; builds download the bundle in a
		// coroutine first.
		if (MainScripts.isEditor) {
			OpenPvpMakeGame_editor();
		} else {
			StartCoroutine(OpenPvpMakeGame_Ie());
		}
		// Runs right away in both cases, so the scene camera is off even while the bundle is still
		// loading.
		MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SetSceneCameraEnable(false);
	}
	/***
	 ***开始打开PVP制作页面    OpenPvpMakeGame_editor
	 * **/
	void OpenPvpMakeGame_editor()
	{
		if (m_PvpMakeGamePanel == null) {
			// Loaded only when there is no panel yet; otherwise the existing panel is reused.
			LoadingResourceType.GetResourceLoad(out m_PvpMakeGamePanel,"Windows/PvpMakeGame/PvpMakeGamePanel",MainScripts.GetAnchor.transform,true);
		} 
		initViewData();
	}	
	/***
	 ***开始打开PVP制作页面    OpenPvpMakeGame_Ie
	 * **/
	IEnumerator OpenPvpMakeGame_Ie()
	{
		if (m_PvpMakeGamePanel == null) {
			// The download must finish before InstanceObject can create the panel, hence the
			// yield.
			yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"PvpMakeGamePanel", Resource_Type.Resource_Windows));
			m_PvpMakeGamePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("PvpMakeGamePanel",
				MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows,true);
		}
		initViewData();
	}	
	/**
	 *初始化各种信息 
	 **/
	void initViewData()
	{	
		// Music and the effect load start before the panel null check, so they run even if loading
		// failed.
		MainScripts.musicManage.PlayBackMusic(eMusicState.music1011, true);
		StartCoroutine (loadPvpMakeGameEff ());	
		if (m_PvpMakeGamePanel != null)
		{
            // Every department needs at least one member; otherwise no models, intro or work start
            // happen. ProduceRepresentativeStaff repeats this same test.
            if (pvpSchemeList != null && pvpArtList != null && pvpCodeList != null &&
                pvpMarketList != null && pvpSchemeList.Count > 0 && pvpArtList.Count > 0 &&
                pvpCodeList.Count > 0 && pvpMarketList.Count > 0)
            {
                m_PvpMakeGamePanel.transform.localPosition = new Vector3(0,0,200f);

                m_PvpVsPanel = m_PvpMakeGamePanel.transform.Find("PvpVsPanel");

                // Must run before initScenePlayer, which shows pvpRepresentativeList at progress 0
                // or node 4.
                ProduceRepresentativeStaff();

                // These are templates: initOnePlayerModel clones them and parents each clone next
                // to its template.
                myPlayerModel = m_PvpMakeGamePanel.transform.Find("Player0/PvpPlayer").gameObject;
                pvpPlayerModel = m_PvpMakeGamePanel.transform.Find("Player1/PvpPlayer").gameObject;
                initScenePlayer();
                // Reconnect shows the top bar and restores progress without the VS intro, then
                // clears the flag so the next entry plays the intro again.
                if (isOff == true)
                {
                    MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().showMakeGameTopBarHandle();
                    MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(progressNum, true);
                    MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().MakeGameProgressOffLineHandle();
                    isOff = false;
                }
                else
                {
                    // A fresh entry plays the intro, which then hands off to game creation.
                    StartCoroutine(showBeforeMakeGame());
                }
                MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffGoToWork();
            }
		}		
	}
	/**
	 *加载pvp 特效 loadPvpMakeGameEff
	 **/
	IEnumerator loadPvpMakeGameEff()
	{
		// Loads the VS effect; the effect is parented under PvpVsPanel/VS and kept hidden until
		// showBeforeMakeGame reaches the VS step.
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1076", Resource_Type.Resource_Effect));
		if(m_PvpMakeGamePanel!=null)
		{
			appearEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1076", m_PvpMakeGamePanel.transform.Find ("PvpVsPanel/VS"), Resource_Type.Resource_Effect,true);
			appearEff.SetActive(false);
		}
	}
	/**
	 *制作游戏之前的动画 
	 **/
	IEnumerator showBeforeMakeGame()
	{  
		// Timeline: names are filled at once; at 1.2 s the panel appears and both portraits slide
		// in over 0.25 s; at 1.45 s VS shows with shake and effect; 0.1 s later the portraits
		// close in over 0.1 s; after a further 1.5 s game creation opens, about 3.05 s in all.
		initPvpVsPanel();      
		//1.2s后pvp玩家信息显示
		yield return new WaitForSeconds(1.2f);
		if (m_PvpVsPanel != null) {
			m_PvpVsPanel.gameObject.SetActive(true);
			TweenPosition.Begin (m_PvpVsPanel.transform.Find ("player0").gameObject, 0.25f, new Vector3 (160.5898f,-8.710938f,0));
			TweenPosition.Begin (m_PvpVsPanel.transform.Find ("player1").gameObject, 0.25f, new Vector3 (-139.8398f,-6.171875f,0));

		}
		yield return new WaitForSeconds(0.25f);       
		if (m_PvpVsPanel != null) {

			m_PvpVsPanel.transform.Find ("VS").gameObject.SetActive(true);             
			if (appearEff != null) {
				MainScripts.GetAnchor.GetComponent<CameraShake> ().showCameraShake ();
				appearEff.SetActive(true);
			}
			yield return new WaitForSeconds (0.1f);
			TweenPosition.Begin (m_PvpVsPanel.transform.Find ("player0").gameObject, 0.1f, new Vector3 (25.10156f,-8.710938f,0));
			TweenPosition.Begin (m_PvpVsPanel.transform.Find ("player1").gameObject, 0.1f, new Vector3 (-18.86328f,-6.171875f,0));
		}
		yield return new WaitForSeconds(1.5f);             
		//2.进入战斗
		MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(BattleStyle,cityTheme,cityStyle);
	}
	/**
	 *初始化PvP当前信息 
	 **/    
	void initPvpVsPanel()
	{
		if (m_PvpVsPanel != null) {
			if (currenCity != null) {
				// The left side always shows the local company's icon and name.
				m_PvpVsPanel.transform.Find ("player0/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
				m_PvpVsPanel.transform.Find ("player0/name").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;

				// The right side reads the push data, which on the PVE path was filled from the
				// city config.
				m_PvpVsPanel.transform.Find ("player1/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString();
				m_PvpVsPanel.transform.Find ("player1/name").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
			}
		}
	}
	//关闭PVPVS适配界面  hideVSPanel
	public void hidePvpVsPanel()
	{
		// Hides the VS panel; nothing in this class calls it.
		if (m_PvpVsPanel != null) {
			m_PvpVsPanel.gameObject.SetActive(false);
		}
	}
    /**
     *初始化Pvp中玩家信息 
     **/
    public void initScenePlayer()
    {
        int idx = ClientSocketData.createGameData.progressDetailHandle_Read.progressNum;
        // The progress index chooses who stands on stage. At 0 or node 4, my top-ability staff
        // face the opponent's representatives; nodes 1-3 show one department each; node 5 shows
        // marketing only while popularizeGame_Write.len is 0; every other index shows the bosses.
        if (idx == 0 || idx == ConfigurationChange.CONST_NODE_4)
        {            
            mySceneStaffList = MainScripts.GetAnchor.GetComponent<UIStaffHandle>().TopAbiltyStaffList();
            // Orders my staff by staffType so slot positions follow staff type.
            mySceneStaffList.Sort(
                delegate(Staff x, Staff y)
                { return x.staffType.CompareTo(y.staffType); }
            );
            // Assigns the representative list itself rather than a copy.
            pvpSceneStaffList = pvpRepresentativeList;
        }
        else if (idx == ConfigurationChange.CONST_NODE_1)
        {
            mySceneStaffList = ToolSet.getSceneStaffList(StaffType.Designer);
            pvpSceneStaffList = pvpSchemeList;
        }
        else if (idx == ConfigurationChange.CONST_NODE_2)
        {
            mySceneStaffList = ToolSet.getSceneStaffList(StaffType.Artist);
            pvpSceneStaffList = pvpArtList;
        }
        else if (idx == ConfigurationChange.CONST_NODE_3)
        {
            mySceneStaffList = ToolSet.getSceneStaffList(StaffType.Programmer);
            pvpSceneStaffList = pvpCodeList;
        }
        else if (idx == ConfigurationChange.CONST_NODE_5 && ClientSocketData.createGameData.popularizeGame_Write.len == 0)
        {
            mySceneStaffList = ToolSet.getSceneStaffList(StaffType.Market);
            pvpSceneStaffList = pvpMarketList;
        }
        else
        {
            mySceneStaffList = ToolSet.getSceneStaffList(StaffType.Boss);
            // A new list: pvpSceneStaffList may still reference a department or representative
            // list from an earlier call, which must keep its staff.
            pvpSceneStaffList = new List<BaseStaffTemplate>();
            pvpSceneStaffList.Add(pvpBoss);
        }
        //我方员工model
        clearMyPlayerList();
        myPlayerNum = mySceneStaffList.Count;        
        BaseStaffTemplate tempStaff = null;
        for (int i = 0; i < myPlayerNum; i++)
        {
            tempStaff = mySceneStaffList[i].staffTemplate;
            // My side passes each staff's serial id on to the Role; the opponent loop below leaves
            // it at its default of 0.
            initOnePlayerModel(tempStaff, i, 0, mySceneStaffList[i].m_SerialId);
        }

        //PVP员工model
        clearPvpPlayerList();
        pvpPlayerNum = pvpSceneStaffList.Count;        
        for (int j = 0; j < pvpPlayerNum; j++)
        {
            tempStaff = pvpSceneStaffList[j];
            initOnePlayerModel(tempStaff, j, 1);
        }

        // Only a full side of four gets the staggered entrance, and this test uses my count even
        // for the opponent's coroutine.
        if (myPlayerNum == MAX_PLAYER_NUM)
        {
            //我方进场时间
            StartCoroutine(showMyEnterScene());        
            //PVP方进场时间
            StartCoroutine(showPvpEnterScene());
        }
        // The top bar rebuilds its role list after both sides are spawned.
        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().initRoleList();
    }
    /**
     *我的员工进场 
     **/
    IEnumerator showMyEnterScene()
    {
        // Each model is activated and set looping on act1004, then a ghost trail runs from x =
        // -665 at the model's own height to its slot. Starts are 0.2 s apart, so with four models
        // the last starts at 0.6 s.
        if (myPlayerList != null)
        {
            if (myPlayerList.Count > 0)
            {
                GameObject copyModel = null;
                for (int i = 0; i < myPlayerNum; i++)
                {
                    copyModel = myPlayerList[i];
                    copyModel.SetActive(true);
                    copyModel.transform.Find("player/role").GetComponent<Role>().Play("act1004", WrapMode.Loop);
                    // Each side's ghosts go to the slot initOnePlayerModel gave the model for its
                    // side's count.
                    Vector3 playerPos = copyModel.transform.GetComponent<TweenPosition>().to;
                    StartCoroutine(showDoubleImageEffect(copyModel, new Vector3(-665f, playerPos.y, 0), playerPos));        
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
    }
    /**
     *pvp方员工进场 
     **/
    IEnumerator showPvpEnterScene()
    {
        if (pvpPlayerList != null)
        {
            if (pvpPlayerList.Count > 0)
            {
                GameObject copyModel = null;
                for (int i = 0; i < pvpPlayerNum; i++)
                {
                    copyModel = pvpPlayerList[i];
                    copyModel.SetActive(true);
                    copyModel.transform.Find("player/role").GetComponent<Role>().Play("act1004", WrapMode.Loop);
                    Vector3 playerPos = copyModel.transform.GetComponent<TweenPosition>().to;
                    // The opponent's trail starts off the right edge at x = 665.
                    StartCoroutine(showDoubleImageEffect(copyModel, new Vector3(665f, playerPos.y, 0), playerPos));
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
    }
    /**
     *员工残影效果  
     **/
    IEnumerator showDoubleImageEffect(GameObject doubleObj, Vector3 fromPos, Vector3 toPos)
    {
        // Four clones of the model are made 0.1 s apart. Each gets its own UIPanel at depth 2 and
        // slides from fromPos to toPos over 0.3 s while its alpha fades 0 to 0.4. All are
        // destroyed 0.1 s after the fourth, so clones made at 0.1-0.4 s are gone at 0.5 s, the
        // last only partway through its tween.
        List<GameObject> doubleList = new List<GameObject>();
        GameObject copyModel = null;
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.1f);
            copyModel = Instantiate(doubleObj) as GameObject;
            copyModel.SetActive(true);
            copyModel.name = "DoubleImage";
            copyModel.transform.parent = doubleObj.transform.parent;
            copyModel.transform.localScale = Vector3.one;
            copyModel.AddComponent<UIPanel>();
            copyModel.GetComponent<UIPanel>().depth = 2;
            TweenPosition.BeginFrom(copyModel, 0.3f, fromPos, toPos);
            TweenAlpha.BeginFrom(copyModel, 0.3f, 0, 0.4f);
            doubleList.Add(copyModel);
        }
        yield return new WaitForSeconds(0.1f);
        if (doubleList != null)
        {
            foreach (GameObject o in doubleList)
            {
                GameObject.Destroy(o);
            }
            doubleList.Clear();
        }
    }
    /**
     *初始化制作游戏中的玩家
     ***/
    void initOnePlayerModel(BaseStaffTemplate staffTemplate, int idx, int style, int serialStaffId = 0)
    {
        // style 0 is my side and anything else the opponent. The slot comes from that side's
        // count: 4, 3 or 2 pick the matching array, and any other count picks the one-per-side
        // array. My side therefore handles 1 to 4 staff. An opponent at slot 0 of 1 reads
        // PVP_PLAYER_POS_1_ARR[1].
        GameObject copyModel = null;
        GameObject playerRole = null;
        Vector3 pos;
        if (style == 0)
        {
            copyModel = Instantiate(myPlayerModel) as GameObject;
            copyModel.transform.parent = myPlayerModel.transform.parent;
            if (myPlayerNum == MAX_PLAYER_NUM)
            {
                pos = PVP_PLAYER_POS_4_ARR[idx];
            }
            else if (myPlayerNum == MAX_PLAYER_NUM - 1)
            {
                pos = PVP_PLAYER_POS_3_ARR[idx];
            }
            else if (myPlayerNum == MAX_PLAYER_NUM / 2)
            {
                pos = PVP_PLAYER_POS_2_ARR[idx];
            }
            else
            {
                pos = PVP_PLAYER_POS_1_ARR[idx];
            }
            // Resetting the tween and moving its start off-screen at the slot's height is the
            // entrance path; its end point is set further down.
            copyModel.transform.GetComponent<TweenPosition>().ResetToBeginning();
            copyModel.transform.GetComponent<TweenPosition>().from = new Vector3(-665f, pos.y, 0);
        }
        else
        {
            copyModel = Instantiate(pvpPlayerModel) as GameObject;
            copyModel.transform.parent = pvpPlayerModel.transform.parent;
            if (pvpPlayerNum == MAX_PLAYER_NUM)
            {
                pos = PVP_PLAYER_POS_4_ARR[MAX_PLAYER_NUM + idx];
            }
            else if (pvpPlayerNum == 3)
            {
                pos = PVP_PLAYER_POS_3_ARR[pvpPlayerNum + idx];
            }
            else if (pvpPlayerNum == 2)
            {
                pos = PVP_PLAYER_POS_2_ARR[pvpPlayerNum + idx];
            }
            else if(pvpPlayerNum == 1)
            {
                pos = PVP_PLAYER_POS_1_ARR[pvpPlayerNum + idx];
            }
            else
            {
                pos = PVP_PLAYER_POS_4_ARR[idx];
            }
            copyModel.transform.GetComponent<TweenPosition>().ResetToBeginning();
            copyModel.transform.GetComponent<TweenPosition>().from = new Vector3(665f, pos.y, 0);
        }

        // Instantiate keeps the template's active state, so with a full side of four the clones
        // wait for the entrance coroutines to activate them.
        if (myPlayerNum != MAX_PLAYER_NUM)
        {
            copyModel.gameObject.SetActive(true);
        }
        
        copyModel.transform.localScale = Vector3.one;
        copyModel.name = staffTemplate.m_name;

        // Graded non-boss staff get the grade's colour pair at index grade - 1; bosses and grade 0
        // get colour 4 with no outline.
        if (staffTemplate.m_grade > 0 && staffTemplate.m_type != 1)
        {
            copyModel.transform.Find("nameLabel").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[staffTemplate.m_grade - 1];
            copyModel.transform.Find("nameLabel").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[staffTemplate.m_grade - 1];
        }
        else
        {
            copyModel.transform.Find("nameLabel").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[4];
            copyModel.transform.Find("nameLabel").transform.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
        }
        copyModel.transform.Find("nameLabel").GetComponent<UILabel>().text = staffTemplate.m_name;
        // For example, m_type 3 gives sprite "icon1125".
        copyModel.transform.Find("icon").GetComponent<UISprite>().spriteName = "icon" + (1122 + staffTemplate.m_type);
        // Fills the first m_grade of five stars; for example, grade 3 sets star0-star2 to g_Stars1
        // and star3-star4 to g_Stars2.
        for (int i = 0; i < 5; i++)
        {
            if (i < staffTemplate.m_grade)
            {
                copyModel.transform.Find("stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
            }
            else
            {
                copyModel.transform.Find("stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars2";
            }
        }
        string modelName = staffTemplate.m_model;
        // Loads the staff's own model and falls back to the type default, for example
        // "Model/Role/role2001_1" for type 2.
        playerRole = Resources.Load("Model/Role/" + modelName) as GameObject;
        if (playerRole == null)
        {
            playerRole = Resources.Load("Model/Role/role" + staffTemplate.m_type + "001_1") as GameObject;
        }
        GameObject copyPlayerRole = Instantiate(playerRole) as GameObject;
        // Named "role" because the entrance coroutines look up "player/role".
        copyPlayerRole.name = "role";
        copyPlayerRole.transform.parent = copyModel.transform.FindChild("player");
        copyPlayerRole.transform.localScale = new Vector3(700f, 700f, 700f);
        copyPlayerRole.transform.localPosition = new Vector3(-276.7922f, -19.20338f, -310.3195f);
        copyPlayerRole.transform.localRotation = Quaternion.Euler(2.705346f, 212.362f, 0.9502423f);
        // The entrance coroutines read this end point for the ghost trail's target.
        copyModel.transform.GetComponent<TweenPosition>().to = pos;
        Role temprole = copyPlayerRole.AddComponent<Role>();
        temprole.SetPvPDate(staffTemplate, serialStaffId);
        // Hands the clone's Animation component to the Role before the first Play call.
        temprole.m_Animation = temprole.transform.GetComponent<Animation>();
        temprole.Play("act1004",WrapMode.Loop);
        //PointPos，用于摄影机）
        GameObject pointPos = new GameObject();
        pointPos.name = "pointPos";
        pointPos.transform.parent = copyPlayerRole.transform;
        pointPos.transform.localScale = Vector3.one;
        pointPos.transform.localPosition = new Vector3(0, 0.16f, 0.03f);
        pointPos.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if (style == 0)
        {
            // Appended in slot order, so the entrance coroutines walk models in the order they
            // were laid out.
            myPlayerList.Add(copyModel);
        }
        else
        {
            pvpPlayerList.Add(copyModel);
        }
    }
    //清空我的玩家列表
    void clearMyPlayerList()
    {
        // Creates the list on first use, destroys every model it holds, then empties it so the
        // next spawn starts at slot 0.
        if (myPlayerList == null)
        {
            myPlayerList = new List<GameObject>();
        }
        if (myPlayerList.Count > 0)
        {
            foreach (GameObject temp in myPlayerList)
            {
                Destroy(temp);
            }           
        }
        myPlayerList.Clear();
    }
    //清空pvp的玩家列表
    void clearPvpPlayerList()
    {
        // Same rule as clearMyPlayerList, for the opponent's models.
        if (pvpPlayerList == null)
        {
            pvpPlayerList = new List<GameObject>();
        }
        if (pvpPlayerList.Count > 0)
        {
            foreach (GameObject temp in pvpPlayerList)
            {
                Destroy(temp);
            }           
        }
        pvpPlayerList.Clear();
    }
    // 生成pvp中代表部门的staff
    void ProduceRepresentativeStaff()
    {
        // Sorting works in place on the department lists, so nodes 1-3 later show those lists
        // highest grade first. List.Sort is not stable, so staff with equal grades may end up in
        // any order.
        if (pvpSchemeList != null && pvpArtList != null && pvpCodeList != null &&
                pvpMarketList != null && pvpSchemeList.Count > 0 && pvpArtList.Count > 0 &&
                pvpCodeList.Count > 0 && pvpMarketList.Count > 0)
        {
            pvpSchemeList.Sort(
                 delegate(BaseStaffTemplate x, BaseStaffTemplate y)
                 { return y.m_grade.CompareTo(x.m_grade); }
             );
            pvpArtList.Sort(
               delegate(BaseStaffTemplate x, BaseStaffTemplate y)
               { return y.m_grade.CompareTo(x.m_grade); }
           );
            pvpCodeList.Sort(
               delegate(BaseStaffTemplate x, BaseStaffTemplate y)
               { return y.m_grade.CompareTo(x.m_grade); }
           );
            pvpMarketList.Sort(
               delegate(BaseStaffTemplate x, BaseStaffTemplate y)
               { return y.m_grade.CompareTo(x.m_grade); }
           );
            // Cleared first so repeated entries keep exactly four representatives: the top of
            // scheme, art, code and market, in that order.
            pvpRepresentativeList.Clear();
            pvpRepresentativeList.Add(pvpSchemeList[0]);
            pvpRepresentativeList.Add(pvpArtList[0]);
            pvpRepresentativeList.Add(pvpCodeList[0]);
            pvpRepresentativeList.Add(pvpMarketList[0]);
        }
    }
	/***
	 * 退出制作游戏界面 QuitPvpMakeGameScene
	 * **/
	public void QuitPvpMakeGameScene()
	{
        // Reverses the opening steps: ends the make-game flag, turns the scene camera back on,
        // resets reconnect state and destroys both sides' models. The panel reference is nulled so
        // the next entry loads a new panel.
        ClientSocketData.createGameData.newGameDataManager.isMakeGame = false;
        MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SetSceneCameraEnable(true);
        isOff = false;
        clearMyPlayerList();
        clearPvpPlayerList();
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1002, true);
        LoadingResourceType.DestoryObject(m_PvpMakeGamePanel);
        m_PvpMakeGamePanel = null;
	}
}
