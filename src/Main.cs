/*
 * Connects a Unity game to Android platform SDKs and handles the game-side work around login,
 * exit, payment and account changes. Calls go to the current Unity activity through
 * AndroidJavaObject, and results come back as messages addressed to C# methods by name. A
 * successful platform login is always passed on to UIGameLoginHandle.LoginByPlatform. AndroidAgent
 * caches the activity in a static field during Awake, so its static calls only work after that
 * Awake has run. BackToLogin closes connections and tears down scene, UI and company data before
 * reconnecting and starting login again. ChangeAccountHandle checks a bind-account form, sends the
 * request, and saves the new credentials only when the server's result is zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Main : MonoBehaviour {

	/// <summary>
	/// Holds the status line from the latest callback; each callback overwrites it rather than
	/// appending.
	/// </summary>
	private string text = "111111";
	// Use this for initialization
	void Start () {
        // Runs once, when the component first becomes active; the arguments go to Bonjour.initSDK
        // exactly as written.
        Bonjour.initSDK(0, "YOUR_APP_KEY", false, 10,
                                true, true, true, "需要开放充值", true, true, true, true,
                                "ppsdk");
    }
	void Update () {
	
	}
    private void U3D_loginCallBack(string paramNoti) {
        // PPLoginState is called again each time it appears here and below, so the logged value
        // and the branch test come from separate queries.
        UnityEngine.Debug.LogError("LogError   U3D_loginCallBack------token" + ";LoginState:" + Bonjour.PPLoginState());
        text = "U3D_loginCallBack------token" + paramNoti + ";LoginState:" + Bonjour.PPLoginState();
        // Only state 1 goes on to the game login; for any other value the callback just records
        // text.
        if (Bonjour.PPLoginState() == 1) {

            // The callback payload becomes the third argument, and the first two are empty
            // strings.
            MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().LoginByPlatform(string.Empty, string.Empty, paramNoti);
            
        }
    }

    private void U3D_logOffCallBack() {
        // Only reports the log-off; no login or session state is reset here.
        Console.WriteLine( "U3D_logOffCallBack-");
        this.text = "U3D_logOffCallBack";
    }

    private void U3D_ppVerifyingUpdatePassCallBack() {

        }
}

/*
 * joy7手游SDK监听类
 */
public class Joy7SDKListener : MonoBehaviour
{
    #region  //unity生命周期函数
	// Use this for initialization
    void Awake()
    {
        Debug.Log("======Joy7SDKListener====");
        // AddComponent runs AndroidAgent's Awake at once on an active object, so the activity is
        // cached before Update can map Escape to startExitGame.
        this.gameObject.AddComponent<AndroidAgent>();
        this.gameObject.AddComponent<AndroidCallbackMessage>();
        // The lookup is by exact name, so the listener survives scene loads only if its GameObject
        // is named "Joy7SDKListener".
        GameObject Joy7SDKListener = GameObject.Find("Joy7SDKListener");
        if (Joy7SDKListener != null)
        {
            DontDestroyOnLoad(Joy7SDKListener);
        }
    }

    void Update()
    {
        //安卓退出游戏调用
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // In Unity on Android, KeyCode.Escape is raised by the back button.
            AndroidAgent.startExitGame();
        }
    }
    #endregion   
}
//安卓JAVA代理
public class AndroidAgent:MonoBehaviour
{
	/// <summary>
	/// Shared by every static method and set by whichever AndroidAgent woke last; until then it is
	/// null and every call throws NullReferenceException.
	/// </summary>
	private static AndroidJavaObject m_activity;
    /// <summary>
    /// Points to the most recently awoken instance.
    /// </summary>
    private static AndroidAgent m_instance;
    void Awake()
    {
        m_instance = this;
  		// The using block disposes only the UnityPlayer class handle, while the activity object
  		// fetched from it stays cached.
  		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			m_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	//开始登录
	public static void startLogin()
	{
		m_activity.Call("startLogin");
		
	}
	//发起支付
	public static void startPay(int Count,int exchangeRatio ,string goodName,string strOrderId,string info)
	{
		// Call picks the Java method by argument types, so this must match (String, int, String,
		// String, String); Count is sent as text and exchangeRatio as an int.
		m_activity.Call("Pay" , Count.ToString(),exchangeRatio,goodName,strOrderId,info);

	}

    //360设置角色ID
    public static void Set360Id(string id, string callBack)
    {
        m_activity.Call("SetQid", id, callBack);
    }
	//登出
	public static void SwitchAccount()
	{
		m_activity.Call("startSwitch");
	}
	
	//退出游戏
	public static void startExitGame()
	{
		m_activity.Call("startExitGame");
		 	
	}

    public static void Clean()
    {

        m_activity.Call("Clean");
    }

    public void OnApplicationQuit() 
    {
        // Clean is sent at quit only when the platform is Android_91.
        if (ClientSocketData.platform == PlatformType.Android_91) {
            Clean();
        }
    }
}

public class Test91SDK : MonoBehaviour
{
    /// <summary>
    /// Static, so the log is shared by all instances and persists across scene loads.
    /// </summary>
    static string msgresult = "";
	private AndroidJavaClass jc;
    private AndroidJavaObject jo;
 
    /// <summary>
    /// The button grid is laid out from w, h and j; column k starts at k*j+(k-1)*w, so the third
    /// column starts at 3*20+2*240 = 540.
    /// </summary>
    private int w = 240;
    private int h = 100;
    private int j = 20;
 
    
    //初始化SDK
    void Start()
    {
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // Registers this GameObject's name as the receiver, so native callbacks reach methods such
        // as InitResult and LoginResultSuccess by name.
        jo.Call("LsSetUnityReceiver", new object[] { this.transform.name });
    }
    
    void Update()
    {
    }
 
    //界面
    void OnGUI()
    {
        //初始化
        if (GUI.Button(new Rect(j, j, w, h), "初始化SDK"))
        {
            ShowResult("初始化SDK");
 
            jo.Call("LsNdInit");
        }
        //普通登录
        if (GUI.Button(new Rect(2 * j + w, j, w, h), "普通登录"))
        {
            ShowResult("普通登录");
 
            jo.Call("LsNdLogin");
        }
        //获取Uin
        if (GUI.Button(new Rect(3 * j + 2 * w, j, w, h), "获取UIN"))
        {
            ShowResult("获取UIN");
            // Call<string> returns the Java result directly and blocks until the Java side
            // answers.
            string uin = jo.Call<string>("LsNdLoginUin");
            ShowResult("uin=>" + uin);
        }        
 
        //支付(异步)
        if (GUI.Button(new Rect(j, 2 * j + h, w, h), "异步支付"))
        {
            ShowResult("异步支付");

            // Each tap creates a new GUID as the order id, so repeated taps never reuse one.
            jo.Call("LsNdUniPayAsyn", new object[]{System.Guid.NewGuid().ToString(), "1", "飞机", "1000", "2", "mygod" });

        }        
        //显示工具条
        if (GUI.Button(new Rect(2 * j + w, 2 * j + h, w, h), "显示工具条"))
        {
            ShowResult("显示工具条");
            jo.Call("LsNdShowToolBar");
        }        
        //隐藏工具条
        if (GUI.Button(new Rect(3 * j + 2 * w, 2 * j + h, w, h), "隐藏工具条"))
        {
            ShowResult("隐藏工具条");
            jo.Call("LsNdHideToolBar");
        }        
        //获取昵称
        if (GUI.Button(new Rect(j, 3 * j + 2 * h, w, h), "获取昵称"))
        {
            ShowResult("获取昵称");
            string nickname = jo.Call<string>("LsNdLoginNickName");
            ShowResult("nickname=>" + nickname);
        }        
        //获取登录状态
        if (GUI.Button(new Rect(2 * j + w, 3 * j + 2 * h, w, h), "获取登录状态"))
        {
            ShowResult("获取登录状态");
            bool isLogined = jo.Call<bool>("LsIsLogined");
            ShowResult("isLogined=>" + isLogined);
        }        
        //获取SessionId
        if (GUI.Button(new Rect(3 * j + 2 * w, 3 * j + 2 * h, w, h), "获取SESSIONID"))
        {
            ShowResult("获取SESSIONID");
            string sessionid = jo.Call<string>("LsGetSessionId");
            ShowResult("sessionid=>" + sessionid);
        }        
        //代币充值
        if (GUI.Button(new Rect(j, 4 * j + 3 * h, w, h), "代币充值"))
        {
            ShowResult("代币充值");
            // The 10000 is sent as an int, while the async pay call above sends all of its
            // arguments as strings.
            jo.Call("ndUniPayForCoin",  System.Guid.NewGuid().ToString(), 10000, "mygod" );
        }
 
        // The label starts at y = 5*h = 500, just below the fourth button row, which spans y = 380
        // to 480.
        GUI.Label(new Rect(20, 5 * h, 800, 1500), "msg:\r\n" + msgresult);
    }
 
    private void ShowResult(string result)
    {
        // Adds the new line at the front, so the newest message is shown first; nothing ever trims
        // the log.
        msgresult = result + "\r\n" + msgresult;
    }

    //初始化结果回调
    void InitResult()
    {
         // Shows the toolbar automatically once initialization succeeds.
         jo.Call("LsNdShowToolBar");
        ShowResult("回调：初始化SDK成功！");
    }
 
    //登录账号成功回调，string:sessionid
    void LoginResultSuccess(string uin)
    {
        // Ignores the uin argument and queries nickname, UIN and session id from Java again,
        // passing them in that order.
        MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().LoginByPlatform(jo.Call<string>("LsNdLoginNickName"),
         jo.Call<string>("LsNdLoginUin"),
         jo.Call<string>("LsGetSessionId"));
        ShowResult("回调：账号登陆成功" + uin);
    }
 
    //切换账号成功返回，string:sessionid
    void LoginResultChangeOk(string uin)
    {
        ShowResult("回调：切换账号成功" + uin);
    }
 
    //登录账号失败(账号或密码不正确)
    void LoginResultFail()
    {
        ShowResult("回调：账号登陆失败");
    }
 
    //游戏从后台回到前台执行 暂停时候调用，在 Java 接口中新增了暂停页事件的消息监听，例如您的游戏中有自己的支付接口，
    //需要在暂停页弹出或者从支付界面回到暂停页时相应的释放该支付接口等
    void PauseExit()
    {
        ShowResult("暂停页-从桌面回游戏");
    }
 
    //玩家取消支付回调
    void PayResultUserCancel(string result)
    {
        ShowResult("回调：用户取消支付" + result);
    }
 
    //网络请求失败/网络错误
    void PayResultFail(string result)
    {
        ShowResult("回调：支付时网络错误" + result);
    }
 
    //订单已经提交，未知结果（或者支付结果丢失）
    void PayResultOrderSerialSubmitted(string result)
    {
        ShowResult("回调:订单已经提交" + result);
    }
 
    //参数错误
    void PayParaError(string result)
    {
        ShowResult("回调:支付时其他未知错误" + result);
    }
 
    //其他未知错误
    void PayResultOtherError(string result)
    {
        ShowResult("回调:支付时其他未知错误" + result);
    }
    
    //支付成功 应做发货处理：告知游戏服
    void PayResultSuccess(string result)
    {
        // Only logs the result; nothing here notifies the game server.
        ShowResult("回调:支付成功，应做发货处理" + result);
    }

    //Session会话失效,需要重新登录或者切换账号
    void SessionInvalid(string result)
    {
       
        ShowResult("回调:Session会话失效" + result);
    }
 
    //退出游戏
    void GameExit()
    {
        ShowResult("回调:退出游戏");
   }
	
}

/*
 * 简单处理交互逻辑demo
 */

public class demo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	//流程控制UI按钮
	void OnGUI()
    {
        if (GUI.Button(new Rect(250, 0, 200, 60), "登录"))
        {
            AndroidAgent.startLogin();
        }
 
        if (GUI.Button(new Rect(250, 100, 200, 60), "支付"))
        {
           
        }
        if (GUI.Button(new Rect(250, 200, 200, 60), "切换账号"))
        {
        }
 
        if (GUI.Button(new Rect(250, 300, 200, 60), "进入用户中心"))
        {
        }
 
        if (GUI.Button(new Rect(250, 400, 200, 60), "退出游戏"))
        {
        }
    }
}

/*
 * 简单处理交互逻辑demo
 */

public class test : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
   
}

public class testFunction : MonoBehaviour {


  
    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {  
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	public void  Login()
    {
		AndroidAgent.startLogin();
    }

    public void changeZhanghao()
    {
      
    }

    public void startPay()
    {
       
    }
	
}

public class BackToLogin : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q)) {
            
        }
    }


    /// <summary>
    /// The order matters: an active make-game session is stopped first, then staff and scene
    /// objects are destroyed, then scene, talk, main UI and guide panels are cleaned, then UI
    /// children are destroyed, the scene camera is turned off, and data is reset last.
    /// </summary>
    public void CleanAllScene() {

        //清除做游戏的数据
        if (ClientSocketData.createGameData.newGameDataManager.isMakeGame) {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().StopMakeGameReturn();
        }
        CleanAllStaff();
        CleanAllSceneObj();
        //clearscene
        MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().CleanScene();
        MainScripts.GetAnchor.GetComponent<RoleTalk>().CleanTalk();
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().CleanMainUI();
        MainScripts.GetAnchor.GetComponent<GuideOtherHandle>().CloseGuideSeatPanel();

        //清除UI面板
        CleanAllUI();
        
        //关闭相机
        MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SetSceneCameraEnable(false);
        CleanDate();
    }

    /// <summary>
    /// Stops the staff timer, clears battle and company info, and replaces VipDay_Read with a new
    /// instance instead of clearing it.
    /// </summary>
    private void CleanDate() {
        //停止培训时钟
        MainScripts.GetAnchor.GetComponent<UIStaffHandle>().StopStaffSurTimeCount();
        
        MainScripts.GetAnchor.GetComponent<UIBattleHandle>().CleanBattleInfo();
        MainScripts.playDataManage.company.companyInfo.CleanData();
        ClientSocketData.companyData.vipDay_Read = new Company_Data.VipDay_Read();
        
    }

    private void CleanAllUI() {
        Transform tf = MainScripts.GetAnchor.transform;
        foreach (Transform eachTF in tf.transform) {
            // Keeps the child named "ScenShow(Clone)". Destroy is deferred until the end of the
            // frame, so destroying children during the enumeration does not change the set being
            // walked.
            if (!eachTF.name.Equals("ScenShow(Clone)")) {
                Destroy(eachTF.gameObject);
            }
        }
    }

    private void CleanAllStaff() {
        // sceneStaffList maps ids to Role components; their GameObjects are destroyed before the
        // map is emptied.
        Dictionary<int, Role> dict = MainScripts.playDataManage.company.sceneStaffList;
        // Count and keys are copied first, and the keys are then walked backwards; with 3 entries
        // the indices go 2, 1, 0.
        int count = dict.Count;  //先计算长度
        List<int> keyList = new List<int>();
        foreach (int key in dict.Keys) {
            keyList.Add(key);
        }
        for (int i = count - 1; i >= 0; i--) {  //一个一个删除
            // Unity's overloaded null check also treats an already-destroyed object as null, so
            // such entries are skipped.
            if (dict[keyList[i]].gameObject != null) {
                Destroy(dict[keyList[i]].gameObject);
            }
        }
        // Both the scene map and staffList are emptied, so no stale Role references remain.
        dict.Clear();//字段删除
        MainScripts.playDataManage.company.staffList.Clear();
    }

    private void CleanAllSceneObj() {
        // Same teardown as CleanAllStaff, this time over scene GameObjects keyed by int.
        Dictionary<int, GameObject> dict = MainScripts.playDataManage.company.sceneObjList;
        int count = dict.Count;  //先计算长度
        List<int> keyList = new List<int>();
        foreach (int key in dict.Keys) {
            keyList.Add(key);
        }
        for (int i = count - 1; i >= 0; i--) {  //一个一个删除
            if (dict[keyList[i]].gameObject != null) {
                Destroy(dict[keyList[i]].gameObject);//销毁
            }
        }
        dict.Clear();//字段删除
        MainScripts.playDataManage.company.sceneObjList.Clear();
    }

    public void BackToLoginHandle() {
        // Each connection is closed only if it exists.
        if (ClientSocketData.clientTcp != null) {
            ClientSocketData.clientTcp.clientTcp.CloseConnectHandle();
		}

        if (ClientSocketData.clientTcp_Game != null) {
            ClientSocketData.clientTcp_Game.clientTcp.CloseConnectHandle();
        }

        CleanAllScene();
        // StopCoroutine with a string stops only coroutines that were started with that same
        // string name on UIGameLoginHandle.
        MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().StopCoroutine("SendHeartBeatIe");
        // The link state is set to CONSTATE_BLOCK before the reconnect begins.
        ClientSocketData.clientTcp.clientTcp.SocketLinkState = Enum_SocketLinkState.CONSTATE_BLOCK;
        MainScripts.clienSocet.ClientTcpConnectServer();
        // The coroutine is started on this BackToLogin component, so it stops if this object is
        // disabled or destroyed.
        StartCoroutine(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().LoginStartHandle(1));
    }
}

public class ChangeAccountHandle : MonoBehaviour
{
    /// <summary>
    /// account and passWord keep the values from the last confirm, because ChangeAccountEvent reads
    /// them later when the server replies.
    /// </summary>
    private string account;
    private string passWord;
    private GameObject m_changeAccount;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 打开账号设置面板
    /// </summary>
    private void OpenChangeAccount()
    {
        // The panel is loaded only when no reference is held, so repeated opens reuse the existing
        // panel.
        if (m_changeAccount == null)
        {
            LoadingResourceType.GetResourceLoad(out m_changeAccount, "Windows/Login/ChangeAccountPanel", MainScripts.GetAnchor.transform, true);
        }
    }

    /// <summary>
    /// 确认修改账号
    /// </summary>
    private void ConfirmChangeAccount()
    {
        Transform m_register = m_changeAccount.transform.FindChild("Register/registerInfo");
        account = m_register.FindChild("account/Input").GetComponent<UIInput>().value;
        passWord = m_register.FindChild("password/Input").GetComponent<UIInput>().value;
        string affirmPassword = m_register.FindChild("affirmPassword/Input").GetComponent<UIInput>().value;

        Debug.Log("account" + account);

        // Checks run in this order: empty fields, password mismatch, account format, password
        // format. The first failure shows a prompt and returns, so nothing is sent.
        if (account.Equals(string.Empty) || passWord.Equals(string.Empty) || affirmPassword.Equals(string.Empty))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "请填写完整账号信息", TipClickOk_Type.type_none, false);
            return;
        }

        if (!passWord.Equals(affirmPassword))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "密码不一致", TipClickOk_Type.type_none, false);
            return;
        }

        if (!MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().JudegStrFormat(account))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "账号格式不对", TipClickOk_Type.type_none, false);
            return;
        }

        if (!MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().JudegStrFormat(passWord))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "密码格式不对", TipClickOk_Type.type_none, false);
            return;
        }

		ClientSocketData.companyData.changePlayAccount_Write.newAccount = account;
		ClientSocketData.companyData.changePlayAccount_Write.newPassWord = passWord;

		// The request is written to the game connection's write cache; the reply is handled in
		// ChangeAccountEvent.
		ClientSocketData.companyData.changePlayAccount_Write.send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// 取消修改账号
    /// </summary>
    private void CancleChangeAccount()
    {
        LoadingResourceType.DestoryObject(m_changeAccount);
    }

	public void ChangeAccountEvent(){
		// Result 0 marks the company as bound (isBand = 1) and closes the user center; results 1
		// to 4 each show a prompt; any other value shows nothing.
		switch(ClientSocketData.companyData.changePlayAccount_Read.result){
		case 0:
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定成功", "绑定成功", TipClickOk_Type.type_none, false);
			MainScripts.playDataManage.company.companyInfo.isBand = 1;
			MainScripts.GetAnchor.GetComponent<UserCenterPanelHandle>().UserCenterClosePanel();
			break;
		case 1:
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "绑定成功", TipClickOk_Type.type_none, false);
			break;
		case 2:
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "绑定成功", TipClickOk_Type.type_none, false);
			break;
		case 3:
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "绑定成功", TipClickOk_Type.type_none, false);
			break;
		case 4:
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("绑定失败", "绑定成功", TipClickOk_Type.type_none, false);
			break;
		}
		// On any nonzero result, the panel stays open and nothing is saved.
		if(ClientSocketData.companyData.changePlayAccount_Read.result != 0){
			return;
		}
		CancleChangeAccount();
		
		// Both PlayerPrefs and playerInfo are updated, so later logins use the newly bound account
		// and password.
		PlayerPrefs.SetString(SaveName.PlayAccount, account);
		PlayerPrefs.SetString(SaveName.PlayPassWord, passWord);
		MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.playAccount = account;
		MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.passWord = passWord;
	}

    /// <summary>
    /// 判断注册格式是否正确
    /// </summary>
    /// <param name="flag">1表示account、2表示passWord</param>
    private void RegisterJudge_Band(int flag)
    {
        // flag 1 checks the account field and flag 2 the password field; any other value does
        // nothing.
        Transform m_register = m_changeAccount.transform.FindChild("Register");

        if (flag == 1)
        {
            Transform m_flag = m_register.FindChild("registerInfo/account/flag");
            // This local shadows the account field, so live checking never changes the values that
            // ChangeAccountEvent later saves.
            string account = m_register.FindChild("registerInfo/account/Input").GetComponent<UIInput>().value;
            if (MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().JudegStrFormat(account))
            {
                m_flag.GetComponent<UISprite>().spriteName = "right";
            }
            else
            {
                m_flag.GetComponent<UISprite>().spriteName = "wrong";
            }
            // The right/wrong marker is hidden until the first check and then stays visible.
            m_flag.gameObject.SetActive(true);
        }
        if (flag == 2)
        {
            Transform m_flag = m_register.FindChild("registerInfo/password/flag");
            string passWord = m_register.FindChild("registerInfo/password/Input").GetComponent<UIInput>().value;
            if (MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().JudegStrFormat(passWord))
            {
                m_flag.GetComponent<UISprite>().spriteName = "right";
            }
            else
            {
                m_flag.GetComponent<UISprite>().spriteName = "wrong";
            }
            m_flag.gameObject.SetActive(true);
        }
    }

}
