/*
 * Runs the client's login on the account server and the hand-off to a game server, and keeps the
 * remembered accounts in PlayerPrefs. Start maps the build platform to a numeric PlatformId, loads
 * the saved account list and polls the login socket. Once it is connected, the flow does one of
 * three things: it verifies with the last saved credentials, registers a device-based account, or
 * leaves login to the platform SDK. The public result handlers (Login_Handle, Register_Handle,
 * GetResultHandle, AppChangeAccount, EnterGameHandle) read their reply from
 * ClientSocketData.loginData and send the next request in the chain. Fields such as playerInfo,
 * register_account/register_password, isMachineHandle and ifHavePlayerPrefs carry state from each
 * send to its handler, so a handler depends on the earlier send having set them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
public class UIGameLoginHandle : MonoBehaviour
{
    /// <summary>
    /// Holds the credentials, platform id, game server address and role from the current session.
    /// The reconnect methods (AgainLink_Login, AgainLink_LinkGame, AgainLink_EnterGame) resend from
    /// these values instead of reading the UI.
    /// </summary>
    public PlayerInfo playerInfo;
    public string playAccount;
    string passWord;
    /// <summary>
    /// Text shown in the account input in place of the device identifier. Login_Event turns it back
    /// into deviceStr() before sending, so the display swap and the reverse swap must stay matched.
    /// </summary>
    string MYACCOUNT = "我的账号";

    /// <summary>
    /// Accounts remembered on this device, newest first, because AddPlayerAccount inserts at index
    /// 0. The list is mirrored to PlayerPrefs keys "playAccount"+i and "playPassWord"+i, with the
    /// count stored under SaveName.AccountLength.
    /// </summary>
    List<PlayAccount> playAccountList;
    /// <summary>
    /// Role id sent in the last EnterGame call; the parameterless EnterGame overload and
    /// CreatAfterEnterGame send it again.
    /// </summary>
    public int playerId;
    /// <summary>
    /// Holds a gameServerID, not a position in the server list. ChooseServer sets it, and the
    /// enter-game methods use it as the key into GameServerList.
    /// </summary>
    public int serverId;


    /// <summary>
    /// Platforms that match no case in Start keep this default.
    /// </summary>
    public int PlatformId = 1; //  1未appstore 2为360  3为91 4为pp

    /// <summary>
    /// A value type, so an element read from playAccountList is a copy; changing an entry means
    /// replacing the list element.
    /// </summary>
    private struct PlayAccount
    {
        public string account;
        public string passWord;
    }
    /// <summary>
    /// Built by SetGameServerList and keyed by gameServerID. ConGameSocketSucessHandle, EnterGame,
    /// CreatAfterEnterGame and returnPPAccount index it directly, so it must be filled before they
    /// run; a missing key throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, Login_Data.Read_Login_Data_GameServerList_List> GameServerList;
    /// <summary>
    /// Created on first need by RoadLoginPanel. Methods that look up its children without first
    /// yielding on RoadLoginPanel assume it already exists.
    /// </summary>
    public GameObject LoginPanel;

    public string old; //  旧图片名字
    public string now; //  新图片名字

    /// <summary>
    /// PlatformId is set before anything builds a request, and playAccountList is created before
    /// LoadPlayAccount fills it; the login coroutine starts only after both.
    /// </summary>
    void Start()
    {
        switch (ClientSocketData.platform)
        {
            case PlatformType.APPSTORE:
                PlatformId = 1;
                break;
            case PlatformType.Android_360:
                PlatformId = 2;
                break;
            case PlatformType.Android_91:
                PlatformId = 3;
                break;
            case PlatformType.Ios_PP:
                PlatformId = 4;
                break;
            default:
                break;
        }
        playerInfo = new PlayerInfo();
        playAccountList = new List<PlayAccount>();
        LoadPlayAccount();
        StartCoroutine(LoginStartHandle());
    }
    /// <summary>
    /// Keeps the flag given to LoginStartHandle so that StartLogin, which runs later, can tell a
    /// switch-account restart (1) from a normal start and show the form instead of logging in
    /// automatically.
    /// </summary>
    private int LoaginFlag = 0;
    /// <summary>
    /// Polls every half second until the login socket is connected (with
    /// LoadingAssetBundle.loadShader also true) or has failed. Each retry starts a new coroutine
    /// instead of looping and passes LoaginFlag on, so the flag survives. Example: if the
    /// connection takes 1.2 seconds, three 0.5-second waits pass before the connected branch runs.
    /// </summary>
    public IEnumerator LoginStartHandle(int flag = 0)
    {
        LoaginFlag = flag;
        if (ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_CONNECTED && LoadingAssetBundle.loadShader)
        {
            // The version request goes out first on the fresh connection, before any login or
            // register request.
            ClientSocketData.loginData.getVersion_Write.send(ClientSocketData.clientTcp.clientTcp.writeCache);
            // APPSTORE builds use the game's own account flow; every other platform goes through
            // the SDK login panel.
            if (ClientSocketData.platform == PlatformType.APPSTORE)
            {
               StartCoroutine(StartLogin());
            }
            else
            {
                StartCoroutine(OpenLoginPanelByPlatform());
            }
            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else if (ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_FAILED)
        {
            // A failed connection stops polling and shows the reconnect prompt instead.
            DisconnectLinkTips();
            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(LoginStartHandle(LoaginFlag));
        }
    }


    /// <summary>
    /// 开始时登陆
    /// </summary>
    /// <returns></returns>
    public IEnumerator StartLogin()
    {
        // The panel is loaded first because the reply handlers that follow (OpenLoginPanel,
        // Register_Handle) reach into LoginPanel's children.
        yield return StartCoroutine(RoadLoginPanel());

        // A switch-account restart skips automatic login and shows the form filled from
        // PlayerPrefs.
        if (LoaginFlag == 1)
        {
            StartCoroutine(OpenLoginPanel());
            yield break;
        }
        //进入游戏在本地查找账号密码
        string playAccountStr = string.Empty;
        string playPassWordStr = string.Empty;
        // Only the account key is checked; the password is read without its own HasKey test.
        if (PlayerPrefs.HasKey(SaveName.PlayAccount))
        {
            playAccountStr = PlayerPrefs.GetString(SaveName.PlayAccount);
            playPassWordStr = PlayerPrefs.GetString(SaveName.PlayPassWord);
            // GetResultHandle reads this later to choose between asking the server to change the
            // account and registering a new one.
            ifHavePlayerPrefs = true;

            Debug.Log("\n本地有记录");
            Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
            verify.PlatformAccount = playAccountStr;
            verify.PlatformPass = playPassWordStr;
            verify.PlatformId = PlatformId;
            // The credentials are copied into playerInfo so that Login_Handle can save them on
            // success and AgainLink_Login can resend them.
            playerInfo.playAccount = playAccountStr;
            playerInfo.passWord = playPassWordStr;
            playerInfo.PlatformId = PlatformId;
            Debug.Log("verify.PlatformId " + verify.PlatformId);
            ClientSocketData.loginData.SendLogin_Date_Verify(10, 1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);
        }
        else
        {
            Debug.Log("\n\n本地有无记录");
            // Tells Register_Handle that this reply belongs to the automatic device registration,
            // so it follows up with a verify instead of showing registration prompts.
            isMachineHandle = true;
            ifHavePlayerPrefs = false;
            // Account and password are both set to the device string from
            // CommonFunction.DeviceStr.
            register_account = CommonFunction.DeviceStr();
            register_password = CommonFunction.DeviceStr();
            Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();
            RegisterAccount.PlatformAccount = register_account;
            RegisterAccount.PlatformId = PlatformId;
            RegisterAccount.PlatformPass = register_password;
            // isMachine is 0 for automatic registrations, while the user-filled form in
            // Register_Event sends 1.
            RegisterAccount.isMachine = 0;
            RegisterAccount.device = "0";

			// The "0" set just above is overwritten, so the request always carries device
			// "Android".
			RegisterAccount.device = "Android";
            Debug.Log("PlatformAccount:" + register_account + "device:" + RegisterAccount.device);
            ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20, RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);
        }
    }
    //第三方登陆
    public void LoginByPlatform(string platformAccount, string Uid, string SID)
    {
        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
        playerInfo.playAccount = Uid;

        verify.PlatformAccount = Uid;
        verify.PlatformPass = Uid;
        verify.PlatformId = PlatformId;
        verify.sID = SID;
        Debug.Log("verify.PlatformId " + verify.PlatformId);
        ClientSocketData.loginData.SendLogin_Date_Verify(10, 1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);
        playerInfo.PlatformId = PlatformId;
    }

    /// <summary>
    /// PlatformType.Android_360 and Android_91 both open the Android SDK login. Ios_PP only writes
    /// a log line, and platforms with no case do nothing.
    /// </summary>
    private void Login_EventByPlatform()
    {
        #region 登陆指令
        switch (ClientSocketData.platform)
        {
            case PlatformType.Android_360:
                AndroidLogin();
                break;
            case PlatformType.Android_91:
                AndroidLogin();
                break;
            case PlatformType.Ios_PP:
                Debug.LogError("LogError   Login_EventByPlatform------open ppsdk showLoginView");
                break;
        }
        #endregion
    }

    private void AndroidLogin()
    {
        AndroidAgent.startLogin();
    }

    /// <summary>
    /// 打开联运包登陆界面
    /// </summary>
    /// <returns></returns>
    private bool isFirstLogin = true;
    /// <summary>
    /// Shows the LoginPlatform child and hides the Login and Server pages. The SDK login is started
    /// only on the first call; later calls go to BackLoginPanelShow, which has an empty body, so
    /// only the panel is shown.
    /// </summary>
    private IEnumerator OpenLoginPanelByPlatform()
    {
        yield return StartCoroutine(RoadLoginPanel());
        GameObject LoginBg = LoginPanel.transform.FindChild("LoginPlatform").gameObject;
        LoginBg.SetActive(true);

        LoginPanel.transform.FindChild("Login").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Server").gameObject.SetActive(false);

        if (ClientSocketData.platform != PlatformType.APPSTORE)
        {
            if (isFirstLogin)
            {
                AndroidAgent.startLogin();
                isFirstLogin = false;
            }
            else
            {
                BackLoginPanelShow();
            }
        }
    }

    private void BackLoginPanelShow()
    {
    }

    /// <summary>
    /// Returns SystemInfo.deviceUniqueIdentifier with its hyphens removed. Stored accounts are
    /// compared with this value to decide where MYACCOUNT is shown instead of the raw account.
    /// </summary>
    private string deviceStr()
    {
        string md5 = SystemInfo.deviceUniqueIdentifier;
        md5 = md5.Replace("-", string.Empty);
        return md5;
    }

    /// <summary>
    /// 加载资源预制
    /// </summary>
    /// <returns></returns>
    public IEnumerator RoadLoginPanel()
    {
        if (LoginPanel == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out LoginPanel, "Windows/Login/LoginPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                // Instantiation has to wait for this download to finish.
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "LoginPanel", Resource_Type.Resource_Windows));
                LoginPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("LoginPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
    }

    /// <summary>
    /// 显示加载账号预制
    /// </summary>
    /// <returns></returns>
    public IEnumerator OpenLoginPanel()
    {
        if (ClientSocketData.platform != PlatformType.APPSTORE)
        {
            StartCoroutine(OpenLoginPanelByPlatform());
            yield break;
        }
        yield return StartCoroutine(RoadLoginPanel());

        GameObject loginBg = LoginPanel.transform.FindChild("Login").gameObject;
        loginBg.SetActive(true);

        LoginPanel.transform.FindChild("Server").gameObject.SetActive(false);

        Transform PlayerInfo = LoginPanel.transform.FindChild("Login/PlayerInfo");

        if (PlayerPrefs.HasKey(SaveName.PlayAccount))
        {
            playerInfo.playAccount = PlayerPrefs.GetString(SaveName.PlayAccount);
            Debug.Log("playAccount:" + playerInfo.playAccount);

            if (playerInfo.playAccount.Equals(deviceStr()))
            {
                PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value = MYACCOUNT;
            }
            else
            {
                PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value = playerInfo.playAccount;
            }
        }
        if (PlayerPrefs.HasKey(SaveName.PlayPassWord))
        {
            playerInfo.passWord = PlayerPrefs.GetString(SaveName.PlayPassWord);
            PlayerInfo.FindChild("password/Input").GetComponent<UIInput>().value = playerInfo.passWord;
        }

        // With zero or one remembered account there is nothing to choose from, so the dropdown
        // button stays hidden.
        if (playAccountList.Count > 1)
        {
            PlayerInfo.FindChild("account/more").gameObject.SetActive(true);
            LoadPlayAccountInPanel(PlayerInfo.FindChild("account/AccountListPanel/AccountList"));
        }
        else
        {
            PlayerInfo.FindChild("account/more").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新本地保存账号列表
    /// </summary>
    /// <returns></returns>
    private void ShowAccountList()
    {
        Transform P_accountListPanel = LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel");
        if (P_accountListPanel.active == false)
        {
            //显示账号列表
            LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel").gameObject.SetActive(true);
        }
        else
        {
            HideAccountList();
        }
    }

    private void HideAccountList()
    {
        // 剔除账号列表
        LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel").gameObject.SetActive(false);
    }

    /// <summary>
    /// index is a position in playAccountList, the value that LoadPlayAccountInPanel or
    /// DeleteAccount stored on the item's buttons. Choosing fills both inputs and closes the
    /// dropdown.
    /// </summary>
    private void ChooseAccount(int index)
    {
        PlayAccount account = playAccountList[index];
        Transform PlayerInfo = LoginPanel.transform.FindChild("Login/PlayerInfo");
        string accountStr = account.account;
        if (accountStr.Equals(deviceStr()))
        {
            accountStr = MYACCOUNT;
        }
        PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value = accountStr;
        PlayerInfo.FindChild("password/Input").GetComponent<UIInput>().value = account.passWord;
        HideAccountList();
    }

    /// <summary>
    /// The inputs are cleared only when they show the account being deleted; the comparison uses
    /// MYACCOUNT for the device account. The last-login keys are removed only when they belong to
    /// that account.
    /// </summary>
    private void DeleteAccount(int index)
    {
        PlayAccount account = playAccountList[index];
        if (LoginPanel.transform.FindChild("Login/PlayerInfo/account/Input").GetComponent<UIInput>().value.Equals(account.account.Equals(deviceStr()) ? MYACCOUNT : account.account))
        {
            LoginPanel.transform.FindChild("Login/PlayerInfo/account/Input").GetComponent<UIInput>().value = string.Empty;
            LoginPanel.transform.FindChild("Login/PlayerInfo/password/Input").GetComponent<UIInput>().value = string.Empty;
            string lastAccount = PlayerPrefs.GetString(SaveName.PlayAccount);
            if (lastAccount.Equals(account.account))
            {
                PlayerPrefs.DeleteKey(SaveName.PlayAccount);
                PlayerPrefs.DeleteKey(SaveName.PlayPassWord);
            }
        }
        // Remove compares struct fields, so it removes the first entry equal to the one at index.
        playAccountList.Remove(playAccountList[index]);
        // The rewrite sets the new count and overwrites keys 0 to Count-1. The key pair at the old
        // last index stays in PlayerPrefs, but LoadPlayAccount stops at the saved count and never
        // reads it.
        SavePlayAccount();

        Transform P_AccountList = LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel/AccountList");

        // The loop runs to Count+1 so it reaches the one item left without an entry and hides it.
        // Example: with three accounts, deleting index 1 relabels accountItem0 and accountItem1
        // with the remaining two and hides accountItem2.
        for (int i = 0; i < playAccountList.Count + 1; i++)
        {
            Transform tran = P_AccountList.FindChild("accountItem" + i);
            if (tran != null)
            {

                if (i < playAccountList.Count)
                {
                    tran.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = i;
                    tran.transform.FindChild("delete").GetComponent<UIGameButtonMessage>().index = i;
                    tran.transform.FindChild("account").GetComponent<UILabel>().text = playAccountList[i].account;
                }
                else
                {
                    tran.gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Clears the old items and builds one item per saved account from the accountItem prefab,
    /// spaced 58 units downward (item 2 sits at y = -116). Both buttons on an item carry the list
    /// index, which ChooseAccount and DeleteAccount use. If the prefab can't be loaded, no items
    /// are built.
    /// </summary>
    private void LoadPlayAccountInPanel(Transform partner)
    {
        foreach (Transform tran in partner.transform)
        {
            GameObject.Destroy(tran.gameObject);
        }

        GameObject InPrefab = Resources.Load("Windows/Login/accountItem") as GameObject;
        if (InPrefab == null)
        {
            return;
        }
        int length = playAccountList.Count;
        for (int i = 0; i < length; i++)
        {
            //需要加载多少个
            GameObject refListItem = GameObject.Instantiate(InPrefab.gameObject) as GameObject;
            // Assigning transform.parent keeps the world scale, so the local scale is reset to one
            // afterwards.
            refListItem.transform.parent = partner;
            refListItem.transform.localScale = Vector3.one;
            refListItem.name = "accountItem" + i;
            refListItem.transform.localPosition = new Vector3(0, i * -58, 0);
            refListItem.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = i;
            refListItem.transform.FindChild("delete").GetComponent<UIGameButtonMessage>().index = i;
            string showAccount = playAccountList[i].account;
            if (showAccount.Equals(deviceStr()))
            {
                showAccount = MYACCOUNT;
            }
            refListItem.transform.FindChild("account").GetComponent<UILabel>().text = showAccount;
        }
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the count key is missing, which leaves the list empty. An
    /// index missing either key is skipped, so the list can end up shorter than the stored count,
    /// and the next SavePlayAccount closes up the gaps.
    /// </summary>
    public void LoadPlayAccount()
    {
        int Len = PlayerPrefs.GetInt(SaveName.AccountLength);
        Debug.Log("len" + Len);
        playAccountList.Clear();
        for (int i = 0; i < Len; i++)
        {
            if (PlayerPrefs.HasKey("playAccount" + i) && PlayerPrefs.HasKey("playPassWord" + i))
            {
                string account = PlayerPrefs.GetString("playAccount" + i);
                string passWord = PlayerPrefs.GetString("playPassWord" + i);
                PlayAccount playAccountTemp;
                playAccountTemp = new PlayAccount();
                playAccountTemp.account = account;
                playAccountTemp.passWord = passWord;
                playAccountList.Add(playAccountTemp);
            }
        }
    }

    /// <summary>
    /// Entries are written at their current positions, so index 0 is always the newest account
    /// added.
    /// </summary>
    public void SavePlayAccount()
    {
        PlayerPrefs.SetInt(SaveName.AccountLength, playAccountList.Count);
        for (int i = 0; i < playAccountList.Count; i++)
        {
            PlayerPrefs.SetString("playAccount" + i, playAccountList[i].account);
            PlayerPrefs.SetString("playPassWord" + i, playAccountList[i].passWord);
        }
    }

    /// <summary>
    /// 点击注册
    /// </summary>
    private void RegisterClick()
    {
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(true);
    }

    /// <summary>
    /// 提交注册
    /// </summary>
    private void Register_Event()
    {
        Transform registerInfo = LoginPanel.transform.FindChild("Register/registerInfo");
        // The account comes from the input's label text, while the passwords come from the UIInput
        // value.
        register_account = registerInfo.FindChild("account/Input/Label").GetComponent<UILabel>().text;
        register_password = registerInfo.FindChild("password/Input").GetComponent<UIInput>().value;
        string affirmPassword = registerInfo.FindChild("affirmPassword/Input").GetComponent<UIInput>().value;
        if (affirmPassword != register_password)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "密码不一致");
            return;
        }
        if (!JudegStrFormat(register_account))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "账号格式不对");
            return;
        }
        if (!JudegStrFormat(register_password))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "密码格式不对");
            return;
        }

        // 发送注册的协议
        Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();
        RegisterAccount.PlatformAccount = register_account;
        RegisterAccount.PlatformId = PlatformId;
        RegisterAccount.PlatformPass = register_password;
        RegisterAccount.isMachine = 1;
        RegisterAccount.device = "0";
        RegisterAccount.device = "Android";
        Debug.Log("PlatformAccount:" + register_account);
        ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20, RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);

    }

    /// <summary>
    /// 取消注册
    /// </summary>
    private void CancleRegister()
    {
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(false);
    }

    /// <summary>
    /// 提交登陆
    /// </summary>
    private void Login_Event()
    {
        Transform PlayerInfo = LoginPanel.transform.FindChild("Login/PlayerInfo");
        //发送消息给服务器

        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
        playerInfo.playAccount = PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value;
        if (playerInfo.playAccount.Equals(MYACCOUNT))
        {
            playerInfo.playAccount = deviceStr();
        }

        playerInfo.passWord = PlayerInfo.FindChild("password/Input").GetComponent<UIInput>().value;
        Debug.Log("account" + playerInfo.playAccount);
        verify.PlatformAccount = playerInfo.playAccount;
        verify.PlatformPass = playerInfo.passWord;
        verify.PlatformId = PlatformId;
        Debug.Log("verify.PlatformId " + verify.PlatformId);
        ClientSocketData.loginData.SendLogin_Date_Verify(10, 1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);

        playerInfo.PlatformId = PlatformId;
    }

    /// <summary>
    /// 登陆成功后保存账号密码
    /// </summary>
    public void Login_Handle()
    {
        switch (ClientSocketData.loginData.readLoginDataVerify.resoult)
        {
            case 1://账户已被封
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt(string.Empty, "登录失败");
                StartCoroutine(OpenLoginPanel());
                break;
            case 2://密码错误
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("登录失败", "账号密码信息不正确");
                StartCoroutine(OpenLoginPanel());
                break;
            default:
                break;
        }
        if (ClientSocketData.loginData.readLoginDataVerify.resoult != 0)
        {
            return;
        }
        // A successful verify clears the reconnect flag.
        ClientSocketData.isAgainLink = false;
        PlayerPrefs.SetString(SaveName.PlayAccount, playerInfo.playAccount);
        PlayerPrefs.SetString(SaveName.PlayPassWord, playerInfo.passWord);
        //保存账号密码列表
        bool ifHave = false;
        // An account that is already listed keeps its stored password; only the last-login keys
        // receive the new one.
        foreach (PlayAccount account in playAccountList)
        {
            if (account.account.Equals(playerInfo.playAccount))
            {
                ifHave = true;
                break;
            }
        }
        if (ifHave != true)
        {
            AddPlayerAccount(playerInfo.playAccount, playerInfo.passWord);
        }
    }

    /// <summary>
    /// Same request as Login_Event, but with the given credentials, and it leaves
    /// playerInfo.PlatformId unchanged.
    /// </summary>
    private void LoginSendHandle(string accout, string passWord)
    {
        playerInfo.playAccount = accout;
        playerInfo.passWord = passWord;
        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
        verify.PlatformAccount = playerInfo.playAccount;
        verify.PlatformPass = playerInfo.passWord;
        verify.PlatformId = PlatformId;
        Debug.Log("verify.PlatformId " + verify.PlatformId);
        ClientSocketData.loginData.SendLogin_Date_Verify(10, 1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);
    }

    /// <summary>
    /// 注册账号
    /// </summary>
    /// 
    public void Register_Handle()
    {
        Debug.LogWarning("ClientSocketData.loginData.readLoginDataRegisterAccount.resoult" + ClientSocketData.loginData.readLoginDataRegisterAccount.resoult);
        Debug.Log("```register_account:" + register_account);
        if (isMachineHandle)
        {
            Debug.Log("用机器码登录");
            int serverResoult = ClientSocketData.loginData.readLoginDataRegisterAccount.resoult;
            if (serverResoult == 0 || serverResoult == 1)//注册成功&&该帐号以前注册过
            {
                Debug.Log("resoult == 0 || resoult == 1");
                //发送消息给服务器
                Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
                Debug.Log("account" + register_account);
                verify.PlatformAccount = register_account;
                verify.PlatformPass = register_password;
                verify.PlatformId = PlatformId;
                playerInfo.playAccount = register_account;
                playerInfo.passWord = register_password;
                Debug.Log("verify.PlatformId " + verify.PlatformId);
                ClientSocketData.loginData.SendLogin_Date_Verify(10, 1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);
            }
            else
            {
                StartCoroutine(OpenLoginPanel());
            }
            // The flag is cleared so that a later manual registration reply isn't treated as
            // automatic.
            isMachineHandle = false;
            return;
        }

        switch (ClientSocketData.loginData.readLoginDataRegisterAccount.resoult)
        {
            case 1:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "该帐号已经被注册");
                break;
            case 2:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", " 数据错误");
                break;
            case 3:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", " 密码或帐号过短");
                break;
            case 4:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", " 存在非法字符");
                break;
            default:
                break;
        }
        if (ClientSocketData.loginData.readLoginDataRegisterAccount.resoult != 0)
        {
            Debug.Log("ClientSocketData.loginData.readLoginDataRegisterAccount.resoult != 0");
            return;
        }
        // The new credentials are saved before OpenLoginPanel runs, because OpenLoginPanel fills
        // the form from these PlayerPrefs keys.
        PlayerPrefs.SetString(SaveName.PlayAccount, register_account);
        PlayerPrefs.SetString(SaveName.PlayPassWord, register_password);
        AddPlayerAccount(register_account, register_password);
        Debug.Log("register_account:" + register_account);
        //注册成功后自动将账号密码写入登录界面
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(false);
        StartCoroutine(OpenLoginPanel());
    }

    /// <summary>
    /// Puts the account at the front of the list and saves the whole list. Duplicate checks are
    /// left to callers; Login_Handle checks before calling.
    /// </summary>
    private void AddPlayerAccount(string account, string passWord)
    {
        PlayAccount playAccountTemp;
        playAccountTemp = new PlayAccount();
        playAccountTemp.account = account;
        playAccountTemp.passWord = passWord;
        playAccountList.Insert(0, playAccountTemp);
        SavePlayAccount();
    }

    /// <summary>
    /// 选择服务器打开
    /// </summary>
    /// <returns></returns>
    public IEnumerator UpdateServerList()
    {
        yield return StartCoroutine(RoadLoginPanel());
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Server").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("LoginPlatform").gameObject.SetActive(false);

        Transform serverList = LoginPanel.transform.FindChild("Server/serverList");
        foreach (Transform tran in serverList.transform)
        {
            GameObject.Destroy(tran.gameObject);
        }
        yield return null; //旧按钮帧末才销毁, 之后再按名字找新按钮
        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;
        // A null or empty list leaves the page blank, and ChooseServer is not called.
        if (list == null || list.Length <= 0)
            yield break;
        //实例化一个模版服务器按钮
        GameObject serverItem;
        if (MainScripts.isEditor)
        {
            serverItem = Resources.Load("Windows/Login/serverItem") as GameObject;
        }
        else
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "serverItem", Resource_Type.Resource_Windows));
            serverItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().BundleObj("serverItem", Resource_Type.Resource_Windows);
        }
        //得到上次点击的服务器
        int lastServer = -1;
        if (PlayerPrefs.HasKey(SaveName.LastServer))
        {
            int lastServerId = PlayerPrefs.GetInt(SaveName.LastServer);
            foreach (Login_Data.Read_Login_Data_GameServerList_List server in list)
            {
                if (server.gameServerID == lastServerId)
                {
                    lastServer = lastServerId;
                    break;
                }
            }
        }
        if (lastServer == -1)
            lastServer = list[0].gameServerID;

        for (int i = 0; i < list.Length; i++)
        {
            GameObject serverObj = GameObject.Instantiate(serverItem) as GameObject;
            serverObj.transform.parent = serverList;
            serverObj.name = "serverItem" + i;
            serverObj.transform.localScale = Vector3.one;
            serverObj.transform.localPosition = new Vector3(0, i * -100, 0);
            Login_Data.Read_Login_Data_GameServerList_List GameServer = list[i];

            serverObj.GetComponent<UIGameButtonMessage>().index = GameServer.gameServerID;

            // Picks the state icon; states not listed keep the default. The "_1" suffix is the
            // unselected look, and ChooseServer switches the selected server's icon to "_2".
            string serverIcon = "icon1005";
            switch (GameServer.gameServerState)
            {
                case -1:
                    serverIcon = "icon100";
                    break;
                case 0:
                    serverIcon = "icon1005";
                    break;
                case 2:
                    serverIcon = "icon1005";
                    break;
                case 1:
                    serverIcon = "icon1004";
                    break;
                case -2:
                    serverIcon = "icon1007";
                    break;
                default:
                    break;
            }
            serverIcon += "_1";

            serverObj.transform.FindChild("serverState").GetComponent<UISprite>().spriteName = serverIcon;

            string serverStr = GameServer.gameServerName;
            serverObj.transform.FindChild("ServerLabel").GetComponent<UILabel>().text = serverStr;
            // The role name and icon appear only on servers where the player already has a role.
            if (GameServer.isHaveRole == 1)
            {
                serverObj.transform.FindChild("playLabel").GetComponent<UILabel>().text = GameServer.nRoleName;
                serverObj.transform.FindChild("companyIcon").GetComponent<UISprite>().spriteName = GameServer.nRoleIcon.ToString();
                serverObj.transform.FindChild("companyIcon").gameObject.SetActive(true);
            }
        }
        ChooseServer(lastServer);
    }

    /// <summary>
    /// index is a gameServerID, not a position. Every button is restyled: its server is found by
    /// the id stored on the button, the state icon is recomputed, and only the matching server gets
    /// the "_2" icon and the d_bar2 background. Buttons are found by name, serverItem0 to
    /// serverItemN-1, which is why UpdateServerList waits a frame after destroying the old ones.
    /// </summary>
    private void ChooseServer(int index)
    {
        serverId = index;
        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;
        Login_Data.Read_Login_Data_GameServerList_List thisServer = null;

        Transform serverList = LoginPanel.transform.FindChild("Server/serverList");
        for (int i = 0; i < list.Length; i++)
        {
            Transform tran = serverList.FindChild("serverItem" + i);
            int serverIDTemp = tran.GetComponent<UIGameButtonMessage>().index;
            //循环发现在gameserverlist中 serveriditem集中的哪一个
            foreach (Login_Data.Read_Login_Data_GameServerList_List serverItem in list)
            {
                if (serverItem.gameServerID == serverIDTemp)
                {
                    thisServer = serverItem;
                    break;
                }
            }
            string serverIcon = "icon1005";
            switch (thisServer.gameServerState)
            {
                case -1:
                    serverIcon = "icon100";
                    break;
                case 0:
                    serverIcon = "icon1005";
                    break;
                case 2:
                    serverIcon = "icon1005";
                    break;
                case 1:
                    serverIcon = "icon1004";
                    break;
                case -2:
                    serverIcon = "icon1007";
                    break;
                default:
                    break;
            }
            if (serverId == thisServer.gameServerID)
            {
                serverIcon += "_2";
                tran.FindChild("bg").GetComponent<UISprite>().spriteName = "d_bar2";

            }
            else
            {
                serverIcon += "_1";
                tran.FindChild("bg").GetComponent<UISprite>().spriteName = "d_bar1";
            }

            tran.FindChild("serverState").GetComponent<UISprite>().spriteName = serverIcon;
        }
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    private void EnterServer()
    {
        int ServerId = serverId;
        MainScripts.musicManage.PlayButtonMusic();
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().showMainViewHandle();
        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;
        Login_Data.Read_Login_Data_GameServerList_List thisServer = null;
        // There is no break, so if ids repeat the last match wins.
        foreach (Login_Data.Read_Login_Data_GameServerList_List serverItem in list)
        {
            if (serverItem.gameServerID == ServerId)
            {
                thisServer = serverItem;
            }
        }
        if (thisServer == null)
        {
            Debug.LogError("找不到改服务器");
            return;
        }
        switch (thisServer.gameServerState)
        {
            case -2:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("服务器未开启", "服务器未开启");
                return;
            case -1:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("服务器维护中", "服务器维护中");
                return;
            default:
                break;
        }

        LoadingResourceType.DestoryObject(LoginPanel);

        Debug.Log("gameServerName" + thisServer.gameServerIP);
        Debug.Log("gameServerPort" + thisServer.gameServerPort);
        //链接Game服务器
        playerInfo.gameServerIP = thisServer.gameServerIP;
        playerInfo.gameServerPort = thisServer.gameServerPort;
        MainScripts.clienSocet.StartGameSocket(thisServer.gameServerIP, thisServer.gameServerPort);
        StartCoroutine(ConGameSocketSucessHandle());
        if (thisServer.isHaveRole == 1)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingHandle>().OpenLoading());
        }
    }

    /// <summary>
    /// Checks the game socket every 0.2 seconds. LastServer is saved only once the connection
    /// succeeds, so a failed attempt keeps the previous choice. With a role it enters the game with
    /// the server's nRoleId; without one it starts FirstRegisterGame.
    /// </summary>
    private IEnumerator ConGameSocketSucessHandle()
    {
        yield return new WaitForSeconds(0.2f);
        if (ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_CONNECTED)
        {
            Debug.Log("ConGameSocketSucessHandle");
            Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[serverId];
            PlayerPrefs.SetInt(SaveName.LastServer, serverId);

            if (gameServer.isHaveRole == 1)
            {
                EnterGame(serverId, gameServer.nRoleId);
            }
            else
            {
                StartCoroutine(MainScripts.GetAnchor.GetComponent<UIRegisterCompanyHandle>().FirstRegisterGame());
            }
            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else if (ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_FAILED)
        {
            DisconnectLinkTips();
        }
        else
        {
            Debug.Log("!ConGameSocketSucessHandle");
            StartCoroutine(ConGameSocketSucessHandle());
        }
    }

    /// <summary>
    /// Gives the PlatformAccountStr of the selected server, which EnterGame sends as the account on
    /// Ios_PP.
    /// </summary>
    public string returnPPAccount()
    {
        Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[serverId];
        return gameServer.PlatformAccountStr;

    }


    /// <summary>
    /// Re-enters with the current serverId and playerId.
    /// </summary>
    public void EnterGame()
    {
        EnterGame(serverId, playerId);
    }

    /// <summary>
    /// A non-zero nRoleId from the server list overrides playId; for example, EnterGame(5, 0) with
    /// nRoleId 12 sends 12 and stores 12 in playerId. serverMark is cast to short, so only the low
    /// 16 bits of the server id are sent. playerInfo is updated after the send so that
    /// AgainLink_EnterGame can repeat the call.
    /// </summary>
    public void EnterGame(int ServerId, int playId = 0)
    {
        //发送给Game节点
        Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[ServerId];

        Login_Data.Write_Login_Data_EnterGame enterGame = new Login_Data.Write_Login_Data_EnterGame();
        enterGame.platformAccount = playerInfo.playAccount;
        if (ClientSocketData.platform == PlatformType.Ios_PP)
        {
            // On Ios_PP the account name is replaced by the server-list PlatformAccountStr.
            enterGame.platformAccount = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().returnPPAccount();
        }
        enterGame.platformId = PlatformId;
        enterGame.platformAccountId = gameServer.PlatformAccountId;
        enterGame.platformAccountStr = gameServer.PlatformAccountStr;
        if (gameServer.nRoleId != 0)
        {
            playId = gameServer.nRoleId;
        }
        enterGame.nRoleID = playId;
        playerId = playId;
        enterGame.serverMark = (short)ServerId;
        ClientSocketData.loginData.SendLogin_Data_EnterGame(10, 4, enterGame, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

        playerInfo.serverId = ServerId;
        playerInfo.nRoleId = playerId;
        playerInfo.platformAccountId = gameServer.PlatformAccountId;
        playerInfo.PlatformAccountStr = gameServer.PlatformAccountStr;
        Debug.LogError("playerInfo.PlatformAccountStr" + playerInfo.PlatformAccountStr);
        Debug.LogError("playerInfo.platformAccountId" + playerInfo.platformAccountId);
    }
    /// <summary>
    /// 创建角色后进入游戏
    /// </summary>
    public void CreatAfterEnterGame()
    {
        Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[serverId];

        Login_Data.Write_Login_Data_EnterGame enterGame = new Login_Data.Write_Login_Data_EnterGame();
        enterGame.platformAccount = playerInfo.playAccount;
        if (ClientSocketData.platform == PlatformType.Ios_PP)
        {
            enterGame.platformAccount = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().returnPPAccount();
        }
        enterGame.platformId = PlatformId;
        enterGame.platformAccountId = gameServer.PlatformAccountId;
        enterGame.platformAccountStr = gameServer.PlatformAccountStr;
        Debug.Log("PlatformAccountId" + gameServer.PlatformAccountId);
        enterGame.nRoleID = playerId;
        enterGame.serverMark = (short)serverId;
        playerInfo.serverId = serverId;
        playerInfo.nRoleId = playerId;
        playerInfo.platformAccountId = gameServer.PlatformAccountId;
        playerInfo.PlatformAccountStr = gameServer.PlatformAccountStr;
        Debug.LogError("playerInfo.PlatformAccountStr" + playerInfo.PlatformAccountStr);
        Debug.LogError("playerInfo.platformAccountId" + playerInfo.platformAccountId);
        ClientSocketData.loginData.SendLogin_Data_EnterGame(10, 4, enterGame, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// 将区服表改变成字典
    /// </summary>
    public void SetGameServerList()
    {
        GameServerList = new Dictionary<int, Login_Data.Read_Login_Data_GameServerList_List>();
        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;
        if (list == null)
        {
            Debug.LogError("list == null");
        }
        foreach (Login_Data.Read_Login_Data_GameServerList_List GameServer in list)
        {
            if (GameServer == null)
            {
                Debug.LogError("GameServer == null");
            }
            if (GameServerList == null)
            {
                Debug.LogError("GameServerList == null");
            }
            GameServerList.Add(GameServer.gameServerID, GameServer);
        }
    }
    //点击切换账号
    private void ChangeAccountButton()
    {
        MainScripts.clienSocet.ClientTcpConnect();
        StartCoroutine(LoginStartHandle(1));

        if (ClientSocketData.platform == PlatformType.Android_360)
        {

            AndroidAgent.SwitchAccount();
        }
    }

    /// <summary>
    /// 进入游戏(判断是否成功)
    /// </summary>
    public void EnterGameHandle()
    {
        int result = ClientSocketData.loginData.readLoginDataChooseServer.result;
        Debug.LogWarning("result" + result);
        if (result == 1 || result == 2)//成功
        {
            EnterGameSuccessHandle();
        }
        else
        {
            string errorStr = string.Empty;

            switch (result)
            {
                case 0:
                    errorStr = "登录失败";
                    break;
                case 5:
                    errorStr = "服务器繁忙";
                    break;
                case 6:
                    errorStr = "登陆太快";
                    break;
                case 7:
                    errorStr = "IP已封";
                    break;
                case 8:
                    errorStr = "账号已封";
                    break;
                case 9:
                    errorStr = "服务器人数已满";
                    break;
                case 10:
                    errorStr = "不支持该客户端版本";
                    break;
            }
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("登录失败", errorStr);

            StartCoroutine(UpdateServerList());
            MainScripts.GetAnchor.GetComponent<LoadingHandle>().CloseLoading();

        }
    }

    /// <summary>
    /// Runs once entry succeeds: it starts the heartbeat and sends the first game requests on the
    /// game socket. Background music is skipped while newGameDataManager.isMakeGame is set.
    /// </summary>
    public void EnterGameSuccessHandle()
    {
        MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().StartStoryTaskBubble();
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMainPanel();
        //结盟战过程不播放主城音乐
        if (!ClientSocketData.createGameData.newGameDataManager.isMakeGame)
        {
            MainScripts.musicManage.PlayBackMusic(eMusicState.music1002, true);
        }

        StartSendHeartBeat();
        MainScripts.GetAnchor.GetComponent<AchieveViewHandle>().LoadOnFinished();
        ClientSocketData.staffData.staffList_Write.Send_StaffList_Write((int)MainCMD.StaffReceiveId, 1, ClientSocketData.staffData.staffList_Write, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        MainScripts.GetAnchor.GetComponent<VipHandle>().SendUpdatePowerInfo();
        ClientSocketData.welfare_Data.getSiginInPanel_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// 判断输入格式是否正确
    /// </summary>
    /// <param name="flag">1是账号2是密码</param>
    private void RegisterJudge(int flag)
    {
        Transform registerBg = LoginPanel.transform.FindChild("Register");
        if (flag == 1)
        {
            Transform accountFlag = registerBg.FindChild("registerInfo/account/flag");
            string accountStr = registerBg.FindChild("registerInfo/account/Input").GetComponent<UIInput>().value;
            if (JudegStrFormat(accountStr))
            {
                accountFlag.GetComponent<UISprite>().spriteName = "right";
            }
            else
            {
                accountFlag.GetComponent<UISprite>().spriteName = "wrong";
            }
            accountFlag.gameObject.SetActive(true);
        }
        if (flag == 2)
        {
            Transform passWordFlag = registerBg.FindChild("registerInfo/password/flag");
            string passStr = registerBg.FindChild("registerInfo/password/Input").GetComponent<UIInput>().value;
            if (JudegStrFormat(passStr))
            {
                passWordFlag.GetComponent<UISprite>().spriteName = "right";
            }
            else
            {
                passWordFlag.GetComponent<UISprite>().spriteName = "wrong";
            }
            passWordFlag.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 正则表达式限制输入框
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public bool JudegStrFormat(string str)
    {
        if (str.Length < 6 || str.Length > 15)
        {
            return false;
        }
        string regexStr = @"^[A-Za-z0-9]+$";

        //创建匹配类
        Regex matchObj = new Regex(regexStr);
        return matchObj.IsMatch(str);
    }

    /// <summary>
    /// 发送心跳包线程,
    /// </summary>
    public void SendHeartbeat()
    {
        Debug.Log("发送心跳包");
        ClientSocketData.loginData.SendLogin_Data_Heartbeat(10, 6, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    /// <summary>
    ///  开启发送心跳包线程
    /// </summary>
    public void StartSendHeartBeat()
    {
        StopCoroutine("SendHeartBeatIe");
        StartCoroutine("SendHeartBeatIe");
    }
    /// <summary>
    /// Sends every 120 seconds, the first one two minutes after start. Each cycle restarts itself
    /// by name so that StopCoroutine can still reach the current link.
    /// </summary>
    public IEnumerator SendHeartBeatIe()
    {
        //设置隔多久进行发送心跳
        yield return new WaitForSeconds(120);
        SendHeartbeat();
        StartCoroutine("SendHeartBeatIe");
    }


    /// <summary>
    /// 开启游戏重新链接Logxin服务器（开启断线重连）
    /// </summary>
    public void AgainLinkStart()
    {
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading());
        StartCoroutine(AgainLink_Start());
    }
    /// <summary>
    /// 重新链接Logxin服务器
    /// </summary>
    /// <returns></returns>
    public IEnumerator AgainLink_Start()
    {
        if (ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_CONNECTED && LoadingAssetBundle.loadShader)
        {
            Debug.Log("AgainLink_Login");
            AgainLink_Login();
        }
        else if (ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_FAILED)
        {
            Debug.Log("ClientSocketData.clientTcp.clientTcp.SocketLinkState");
            DisconnectLinkTips();
        }
        else
        {
            Debug.Log("AgainLink_Start");
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(AgainLink_Start());
        }
    }


    /// <summary>
    /// 断线提示框
    /// </summary>
    public  void DisconnectLinkTips()
    {
        MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow("与服务器断开连接,是否进行重连", "AgainLinkFunction");
    }

    //主动链接 游戏服务器
    private  void AgainLinkFunction()
    {
        ClientSocketData.AgainLinkHandle();
    }
    /// <summary>
    /// 重新链接账号服务器
    /// </summary>
    public  void AgainLink_Login()
    {
        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
        verify.PlatformAccount = playerInfo.playAccount;
        verify.PlatformPass = playerInfo.passWord;
        verify.PlatformId = playerInfo.PlatformId;
        Debug.Log("verify.PlatformId " + verify.PlatformId);
        ClientSocketData.loginData.SendLogin_Date_Verify(10, 1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);
    }

    /// <summary>
    /// 重新链接玩法服务器
    /// </summary>
    public void AgainLink_LinkGame()
    {
        string gameServerIP = playerInfo.gameServerIP;
        Debug.LogError("gameServerIP" + gameServerIP);
        int gameServerPort = playerInfo.gameServerPort;
        Debug.LogError("gameServerPort" + gameServerPort);

        MainScripts.clienSocet.StartGameSocket(gameServerIP, gameServerPort);
        StartCoroutine(ConGameSocketSucessHandle_AgainLink());
    }
    /// <summary>
    /// 重新selectserver
    /// </summary>
    /// <returns></returns>
    private IEnumerator ConGameSocketSucessHandle_AgainLink()
    {
        yield return new WaitForSeconds(0.2f);
        if (ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_CONNECTED)
        {
            AgainLink_EnterGame();
            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else if (ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_FAILED)
        {
            DisconnectLinkTips();
            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else
        {
            Debug.Log("正在连接Game服务器");
            StartCoroutine(ConGameSocketSucessHandle_AgainLink());
        }
    }



    /// <summary>
    /// 重新selectserver發送數據
    /// </summary>
    /// <returns></returns>
    public  void AgainLink_EnterGame()
    {
        //发送给Game节点
        EnterGame(playerInfo.serverId, playerInfo.nRoleId);
    }

    /// <summary>
    /// 设置界面的适配
    /// </summary>
    private void SetGuidViewAdaptiveInterface()
    {
    }

    bool ifMark = false;
    /// <summary>
    /// Set by the automatic registration paths and cleared by Register_Handle; it decides how the
    /// next registration reply is handled.
    /// </summary>
    bool isMachineHandle;

    bool ifHavePlayerPrefs = false;//判断本地是否有存储账号

    /// <summary>
    /// Credentials from the last registration request, kept so that Register_Handle can verify or
    /// save them when the reply arrives.
    /// </summary>
    string register_account;
    string register_password;
    /// <summary>
    /// 判断mark状态
    /// </summary>
    /// <param name="key"></param>
    public void GetResultHandle(string key)
    {
        ifMark = false;
        string mark = string.Empty;
        if (key[0] == 'Y')
        {
            mark = key.Remove(0, 3);
            ifMark = true;
        }
        else if (key[0] == 'N')
        {
            mark = key.Remove(0, 2);
            ifMark = false;
        }
        Debug.Log("\nifmark````````````````````````" + ifMark);
        playerInfo.MarkVaule = mark;
        Debug.Log("\nmark````````````````````````" + playerInfo.MarkVaule);
        if (ifMark)  //ifMark:有效,账号已用过
		{
            Debug.Log("\n\n如果本地储存了");
            if (ifHavePlayerPrefs)//只有机器注册的本地有 否则全都弹框
            {
                Debug.Log("\n\n如果本地有记录为机器码，切粗存了CK，直接用CK登录。（这种情况比较特殊）");
                machineRegister(playerInfo.MarkVaule, playerInfo.MarkVaule);
            }
            else
            {
                machineRegister(playerInfo.MarkVaule, playerInfo.MarkVaule);
            }
        }
        else //账号没有用过
		{
            if (ifHavePlayerPrefs)
            {
                Debug.Log("\n\n如果是本地有记录的情况下");
                ClientSocketData.loginData.appChangeAccount_Write.accName = playerInfo.MarkVaule;//要用户检验的mark值
                ClientSocketData.loginData.appChangeAccount_Write.OldAccName = CommonFunction.DeviceStr();
                ClientSocketData.loginData.appChangeAccount_Write.platformType = 1;//账号类型为1机器码
                ClientSocketData.loginData.appChangeAccount_Write.send(ClientSocketData.clientTcp.clientTcp.writeCache);
            }
            else
            {
                machineRegister(playerInfo.MarkVaule, playerInfo.MarkVaule);
            }
        }

    }

    /// <summary>
    /// 用账号mark值账号机器码注册账号
    /// </summary>
    public void machineRegister(string account, string password)
    {
        isMachineHandle = true;
        Debug.Log("\n\n如果是本地无记录的情况下");
        register_account = account;
        register_password = password;
        Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();
        RegisterAccount.PlatformAccount = register_account;
        RegisterAccount.PlatformId = PlatformId;
        RegisterAccount.PlatformPass = register_password;
        RegisterAccount.isMachine = 0;
        RegisterAccount.device = "0";
        RegisterAccount.device = "Android";
        Debug.Log("PlatformAccount:" + register_account + "device:" + RegisterAccount.device);
        ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20, RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);
    }

    /// <summary>
    /// Only result 1 counts as failure. Any other result verifies with the mark as both account and
    /// password, and also stores them in playerInfo so that Login_Handle saves them on success.
    /// </summary>
    public void AppChangeAccount()
    {
        if (ClientSocketData.loginData.appChangeAccount_Read.result == 1)//失败
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("账号更换失败", "账号更换失败");
            return;
        }

        //账号转换成功
        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();

        verify.PlatformAccount = playerInfo.MarkVaule;
        verify.PlatformPass = playerInfo.MarkVaule;
        verify.PlatformId = PlatformId;
        playerInfo.playAccount = playerInfo.MarkVaule; ;
        playerInfo.passWord = playerInfo.MarkVaule;
        playerInfo.PlatformId = PlatformId;
        Debug.Log("verify.PlatformId " + verify.PlatformId);
        ClientSocketData.loginData.SendLogin_Date_Verify(10, 1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);
    }

    /// <summary>
    /// 机器码注册
    /// </summary>
    private void machineCrean()
    {
        isMachineHandle = true;
        register_account = CommonFunction.DeviceStr();
        register_password = CommonFunction.DeviceStr();
        Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();
        RegisterAccount.PlatformAccount = register_account;
        RegisterAccount.PlatformId = PlatformId;
        RegisterAccount.PlatformPass = register_password;
        RegisterAccount.isMachine = 0;
        RegisterAccount.device = "0";
        RegisterAccount.device = "Android";
        Debug.Log("PlatformAccount:" + register_account + "device:" + RegisterAccount.device);
        ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20, RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);
    }
}
