/*
 * Sets up the scene from the object holding this component: Start loads an SDK listener, attaches
 * the socket component, caches the anchor and scene root, adds DataBase and ScencShow when
 * missing, scales the anchor, attaches the handler components, creates PlayDataManage and starts
 * analytics except on Android_360. Static fields share these objects with the rest of the program;
 * most are assigned in Start, so reading them earlier gives null. Instance and GameCamera look
 * their objects up on first use and cache them.
 */
using UnityEngine;

public class MainScripts : MonoBehaviour {
    /// <summary>
    /// Assigned a new ClientSocketData component in each Start.
    /// </summary>
    public static ClientSocketData clienSocet; //鍏ㄥ眬socket
    private bool isNetWork = true;
    public static GameObject GetAnchor; //閿氱偣

    public static DataBase GetDataBase; //绯荤粺鏁版嵁

    /// <summary>
    /// Starts true; nothing in this class assigns it.
    /// </summary>
    public static bool isEditor = true; //鏄惁鏄紪杈戝櫒

    public static PlayDataManage playDataManage; //娓告垙鏁版嵁绠＄悊

    public static GameObject GetScencRoot; //鍦烘櫙鏍硅妭鐐?

    private static MainScripts instance;
    private static Camera gameCamera;
    /// <summary> 鑾峰彇鍏ㄥ眬璐村浘绠＄悊鍣ㄧ殑鍏ㄥ眬璁块棶鐐?/summary>
    public static MainScripts Instance
    {
        get
        {
            // Looks up by name on first access; with no active object named SystemRoot,
            // GameObject.Find returns null and the GetComponent call throws.
            if (instance == null)
            {
                instance = GameObject.Find("SystemRoot").GetComponent<MainScripts>();
            }
            return instance;
        }
    }
    /// <summary> 鑾峰彇渚涢敭鐐瑰皠绾跨殑鐩告満 /summary>
    public static Camera GameCamera
    {
        get
        {
            // Needs a child named Camera under the SystemRoot transform; the result is cached
            // after the first lookup.
            if (gameCamera == null)
            {
                gameCamera = Instance.transform.FindChild("Camera").GetComponent<Camera>();
            }
            return gameCamera;
        }
    }


    private static MusicManage music;
    public static MusicManage musicManage
    {
        get
        {
            // Gets or adds MusicManage on the scene root, so GetScencRoot must already be set;
            // Start assigns it before AddSystemModelScript reads this property.
            if (music == null)
            {
                music = GetScencRoot.GetComponent<MusicManage>();
                if (music == null)
                {
                    music = GetScencRoot.AddComponent<MusicManage>();
                }
            }
            return music;
        }
    }

    void Start()
    {
        // Runs before everything else in Start, so the listener object exists before the socket
        // and handlers are created.
        LoadAndroidObj();
        clienSocet = gameObject.AddComponent<ClientSocketData>();
        GetAnchor = transform.FindChild("Anchor").gameObject;
        // DataBase is added to SceneRoot only while the static is null, so a later Start reuses
        // the existing component; this lookup happens before GetScencRoot is assigned.
        if (GetDataBase == null)
        {
            GetDataBase = GameObject.Find("SceneRoot").AddComponent<DataBase>();
        }
        if (GetScencRoot == null)
        {
            GetScencRoot = GameObject.Find("SceneRoot");//鑾峰彇鍦烘櫙鏍硅妭鐐?
        }

        // Unity's implicit bool on a component is false when none is attached, so ScencShow is
        // added at most once by this check.
        if (!GetScencRoot.GetComponent<ScencShow>())
        {
            GetScencRoot.AddComponent<ScencShow>();
        }
        // Uniform scale from the view size, e.g. a size of 0.8 gives a local scale of (0.8, 0.8,
        // 0.8).
        GetAnchor.transform.localScale = ToolSet.GetViewSize() * Vector3.one;
        // Must follow the anchor and scene root assignments, because it adds components to the
        // anchor and reads musicManage.
        AddSystemModelScript();
        // A new PlayDataManage replaces any earlier one each time Start runs.
        playDataManage = new PlayDataManage();
        // These values stay in effect for every platform the switch does not name.
        string appkey = "UMENG_APPKEY_APPSTORE";
        string cid = "App Store";

        switch (ClientSocketData.platform)
        {
            case PlatformType.APPSTORE:
                appkey = "UMENG_APPKEY_APPSTORE";
                cid = "App Store";
                break;
            case PlatformType.Android_91:
                appkey = "UMENG_APPKEY_ANDROID_BAIDU";
                cid = "Android Baidu";
                break;
            case PlatformType.Ios_PP:
                appkey = "UMENG_APPKEY_IOS_PP";
                cid = "Ios PP";
                break;
            default:
                break;
        }
        // Android_360 returns here, after all other setup is done, so only the analytics start is
        // skipped.
        if (ClientSocketData.platform == PlatformType.Android_360)
            return;
        Umeng.Analytics.StartWithAppKeyAndChannelId(appkey, cid);
    }

    void LoadAndroidObj()
    {
        ///Joy7SDK  鏈嶅姟
        GameObject mPrefab = Resources.Load("sdK/Joy7SDKListener") as GameObject; //鍔犺浇璧勬簮
        // Instantiate names the copy with a "(Clone)" suffix; the next line renames it so lookups
        // by the plain name find it.
        GameObject mGameObject = Instantiate(mPrefab) as GameObject;
        mGameObject.name = "Joy7SDKListener";
    }

    void Update()
    {
    }

    /// <summary>
    /// AddComponent runs each component's Awake right away when the anchor is active, so handlers
    /// added earlier are already initialised when later ones wake; calling this method again would
    /// attach duplicates.
    /// </summary>
    void AddSystemModelScript()
    {
        //鍒涘缓绯荤粺鎶ヨ妯″潡
        GetAnchor.AddComponent<LoadingAssetBundle>();
        GetAnchor.AddComponent<CreateGameEventHandle>();
        GetAnchor.AddComponent<MainViewHandle>();
        GetAnchor.AddComponent<PurchasePowerHandle>();
        GetAnchor.AddComponent<PurchaseJewelHandle>();
        GetAnchor.AddComponent<StaffStateHandle>();
        GetAnchor.AddComponent<MakeNewGameHandle>();
        GetAnchor.AddComponent<SelectThemeOrStyleHandle>();
        GetAnchor.AddComponent<SelectChannelHandle>();
        GetAnchor.AddComponent<AdjustSchemeHandleNew>();
        GetAnchor.AddComponent<OutSideShowPanelHandle>();
        GetAnchor.AddComponent<UIGameStaffHandle>();
        GetAnchor.AddComponent<UIIncidentHandle>();
        GetAnchor.AddComponent<NewsHandle>();
        GetAnchor.AddComponent<UIStaffHandle>();
        GetAnchor.AddComponent<UITaskHandle>();
        GetAnchor.AddComponent<UITaskNewHandle>();
        GetAnchor.AddComponent<UiStoryHandle>();
        GetAnchor.AddComponent<UIGuideHandle>();
        GetAnchor.AddComponent<LoadingHandle>();
        GetAnchor.AddComponent<DayRankHandle>();
        GetAnchor.AddComponent<RoleTalk>();
        GetAnchor.AddComponent<UIActiveHandle>();
        GetAnchor.AddComponent<IncidentEvent>();
        GetAnchor.AddComponent<UIGameLoginHandle>();
        GetAnchor.AddComponent<UIRegisterCompanyHandle>();
        GetAnchor.AddComponent<UICompanyInfoHandle>();
        GetAnchor.AddComponent<TaskDataHandle>();
        GetAnchor.AddComponent<StaffSkillHandle>();
        GetAnchor.AddComponent<UIStaffFosterHandle>();
        GetAnchor.AddComponent<UIStaffFile>();
        GetAnchor.AddComponent<StaffActionEvent>();
        GetAnchor.AddComponent<UIPromptHandle>();
        GetAnchor.AddComponent<FinishGameDevelopHandle>();
        GetAnchor.AddComponent<CommentGameHandle>();
        GetAnchor.AddComponent<PopularizeSelectHandle>();
        GetAnchor.AddComponent<PopularizeResultHandle>();
        GetAnchor.AddComponent<ResultSalesHandle>();
        GetAnchor.AddComponent<MakeGameTopBarHandle>();
        GetAnchor.AddComponent<SalesGameButtomHandle>();
        GetAnchor.AddComponent<PopularizeEvent>();
        GetAnchor.AddComponent<CameraShake>();
        GetAnchor.AddComponent<OutsideSelectPanelHandle>();
        GetAnchor.AddComponent<UIBattleHandle>();
        GetAnchor.AddComponent<ResearchPanelHandle>();
        GetAnchor.AddComponent<AuthorizeChannelPanelHandle>();
        GetAnchor.AddComponent<EngineUpgradeViewhHandle>();
        GetAnchor.AddComponent<CompanyViewHanle>();
        GetAnchor.AddComponent<GameSummaryHandle>();
        GetAnchor.AddComponent<AchieveViewHandle>();
        GetAnchor.AddComponent<RankViewHandle>();
        GetAnchor.AddComponent<PrizePresentationHandle>();
        GetAnchor.AddComponent<FriendInfoHandle>();
        GetAnchor.AddComponent<InviteFriendHandle>();
        GetAnchor.AddComponent<PlayerDetailInfoHandle>();
        GetAnchor.AddComponent<ChangeAccountHandle>();
        GetAnchor.AddComponent<UIBossFosterHandle>();
        GetAnchor.AddComponent<ChangeSceneHandle>();
        GetAnchor.AddComponent<MarketIntelligenceHandle>();
        GetAnchor.AddComponent<VersionHandle>();
        GetAnchor.AddComponent<StaffRecruitment>();
        GetAnchor.AddComponent<StaffSellPanelHandle>();
        GetAnchor.AddComponent<StaffSellFilesHandle>();
        GetAnchor.AddComponent<GameShowPanelHandle>();
        GetAnchor.AddComponent<GameShowListHandle>();
        GetAnchor.AddComponent<UIGameMatchHandle>();
        GetAnchor.AddComponent<UIOutsourcing>();
        GetAnchor.AddComponent<Share>();
        GetAnchor.AddComponent<BackToLogin>();
        GetAnchor.AddComponent<MailPanelHandle>();
        GetAnchor.AddComponent<UserCenterPanelHandle>();
        GetAnchor.AddComponent<DecisionViewHandle>();
        GetAnchor.AddComponent<GuideOtherHandle>();
        GetAnchor.AddComponent<FuncitonExplainHandle>();
        GetAnchor.AddComponent<WelfareViewHandle>();
        GetAnchor.AddComponent<IntelligenceViewHandle>();
        GetAnchor.AddComponent<FriendViewHandle>();
        GetAnchor.AddComponent<LinkLoadingHandle>();
        GetAnchor.AddComponent<EquipHandle>();
        GetAnchor.AddComponent<CopyMakeGamePanel>();
        GetAnchor.AddComponent<InvasionCity>();
        GetAnchor.AddComponent<ShopHandle>();
        GetAnchor.AddComponent<SuitSkillHandle>();
        GetAnchor.AddComponent<PvpSkillHandle>();
        GetAnchor.AddComponent<PvpMakeGamePane>();
        GetAnchor.AddComponent<PvpMakeGameTopBarHandle>();
        GetAnchor.AddComponent<PvpResultSellGamePanel>();
        GetAnchor.AddComponent<SpringFestivalHandle>();
        GetAnchor.AddComponent<GameTipsHandle>();
        GetAnchor.AddComponent<VipHandle>();
        GetAnchor.AddComponent<StaffTeamSkillHandle>();


        // Reading musicManage here already creates MusicManage on the scene root if it is missing.
        if (musicManage == null)
        {
            GetScencRoot.AddComponent<MusicManage>();
        }

        // Added after all handlers and the music component.
        GetAnchor.AddComponent<ExtenpFontTexture>(); //澶勭悊鍔ㄦ€佹枃鏈榻愭柟寮?
    }

    public void EnterGameInfo() //杩涘叆娓告垙
    {

    }


    void ClickRoleHandle(int idx)
    {
        Debug.LogError("鐐瑰嚮浜虹墿鐨刬dx" + idx);
    }
}
