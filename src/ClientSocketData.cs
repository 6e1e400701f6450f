/*
 * Keeps the game's two TCP connections: a main client whose port depends on the platform, and a
 * game-data client that StartGameSocket opens later. Awake builds the main client and Start
 * connects it through StartLinkServer. Each incoming packet goes to SocketData or SocketData_Game,
 * which read the main and sub command, pass the sub command to one of the static per-feature data
 * objects, and queue a Treaty on the ClientSocketUpdateHandle component. stateList holds requests
 * still waiting for a reply: CanSendMessage adds to it and replies on the game socket remove from
 * it. When a socket closes, a static flag is set, and a once-a-second coroutine sees it and runs
 * AgainLink.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClientSocketData:MonoBehaviour {
    /// <summary>
    /// Holds MainCmd/Cmd pairs that were sent and have had no reply yet. It stays null until
    /// StartLinkServer runs.
    /// </summary>
    public static List<Treaty> stateList;
    /// <summary>
    /// tcpClient主要通讯客户端
    /// </summary>
    public static TcpClientInterlayer clientTcp;
    /// <summary>
    /// tcpClient游戏数据通讯客户端
    /// </summary>
    public static TcpClientInterlayer clientTcp_Game;
    //socket data管理
    public static PlatformType platform = PlatformType.Android_360;
    public static string serverIP = "203.0.113.10";
    /// <summary>
    /// AgainLink sets this to true, and nothing in this class sets it back to false.
    /// </summary>
    public static bool isAgainLink = false;
    /// <summary>
    /// Static so that the static AgainLinkHandle can set it. CheckGoToAgainLink reads it and clears
    /// it.
    /// </summary>
    private static bool goToAgainFlag = false;
    /// <summary>
    /// Added in Awake. Both packet handlers queue one Treaty on its m_stateQueue for every packet
    /// they read.
    /// </summary>
    private ClientSocketUpdateHandle clientSocketUpdate;
    public static int port = 4321;
    /// <summary>
    /// SetPort_Game stores a value here, but StartGameSocket uses its own port_Game parameter,
    /// which hides this field.
    /// </summary>
    public static int port_Game = 4321;
    public static string version = "1.1.7";
    public static string downLoadLink = string.Empty;
    /// <summary>
    /// Counts packets from the main socket only. SocketData_Game does not add to it.
    /// </summary>
    private static int m_nMsgCount = 0;
    /// <summary>
    /// Scratch fields that BeginRead fills in both handlers. Each packet overwrites them.
    /// </summary>
    private static int m_nMainCmd = 0;
    private static int m_nCmd = 0;
    //协议回发类
    #region 协议回发类静态变量
    public static Login_Data loginData = new Login_Data(); //登陆数据
    public static Staff_Data staffData = new Staff_Data();  //球员数据
    public static Company_Data companyData = new Company_Data();   //公司数据
    public static Incident_Data incidentData = new Incident_Data(); //系统事情数据
    public static CreateGame_Data createGameData = new CreateGame_Data();   //创建游戏数据
    public static Task_Data taskData = new Task_Data(); //任务数据
    public static News_Data newData = new News_Data(); //消息数据
    public static Decision_Data decisionData = new Decision_Data(); //人物决议数据
    public static StaffRecruitment_Data recruitmentData = new StaffRecruitment_Data();//球员招募数据
    public static Rank_Data rankData = new Rank_Data();//排行版数据
    public static Achieve_Data achieveData = new Achieve_Data();//成就数据
    public static SellStaff_Data sellStaffData = new SellStaff_Data();//道具购买球员数据
    public static GameShow_Data gameShow_Data = new GameShow_Data();//展示赛数据
    public static GameMatch_Data gameMatch_Data = new GameMatch_Data();//排位赛数据
    public static Friend_Data friend_Data = new Friend_Data();//好友数据
    public static Mail_Data mail_Data = new Mail_Data();//邮件数据
    public static Battle_Data battle_Data = new Battle_Data();//战役数据
    public static Welfare_Data welfare_Data = new Welfare_Data();//福利数据
    public static Equip_Data equip_Data = new Equip_Data();//装备数据
    public static Copy_City_Data CopyCity_Data = new Copy_City_Data();//副本数据
    public static SpringFestival_Data springFestival_Data = new SpringFestival_Data();//春节活动数据
    #endregion
    /// <summary>
    /// Becomes true once the network is found unreachable, and false again when it comes back.
    /// CheckHaveNet uses it to act only when the state changes.
    /// </summary>
    private bool waitLinkNet=false;//是否等待网络连接
    private void Awake() {
        //添加脚本驱动
        clientSocketUpdate=gameObject.AddComponent<ClientSocketUpdateHandle>();

        Debug.Log("当前平台"+platform);
        // Sets the main port for each platform. For example, Android_360 gives 4331. Any platform
        // not listed keeps the default of 4321.
        switch(platform) {
            case PlatformType.APPSTORE: {
                    port = 4323; 
                    // APPSTORE uses 4323 only while serverIP is still its default value. With any
                    // other serverIP it uses 4321.
                    if(serverIP != "203.0.113.10") {
                        port = 4321;
                    }
                }
                break;
            case PlatformType.Android_360: {
                    port = 4331;
                }
                break;
            case PlatformType.Android_91: {
                    port = 4441;
                }
                break;
            case PlatformType.Ios_PP: {
                    port = 4451;
                }
                break;
        }
        // The client is only built here. It connects later, in StartLinkServer.
        clientTcp = new TcpClientInterlayer(serverIP, port,Enum_Socket_Type.MainSocket);                         
    }   

    void Start() {
        // Only these four platforms connect. With any other PlatformType value nothing connects,
        // and stateList stays null, so CanSendMessage would throw.
        switch(platform) {
            case PlatformType.APPSTORE: {
                    StartLinkServer();
                }
                break;
            case PlatformType.Android_91: {
                    StartLinkServer();
                }
                break;
            case PlatformType.Android_360: {
                    StartLinkServer();
                }
                break;
            case PlatformType.Ios_PP: {
                    StartLinkServer();
                }
                break;
        }
    }
    /// <summary>
    /// The handlers are attached before ConnectServer is called. Both polling coroutines start here
    /// and keep running for the life of this component.
    /// </summary>
    private void StartLinkServer() {
        clientTcp.clientTcp.delegate_SocketData += SocketData;
        clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
        clientTcp.clientTcp.ConnectServer();
        // Built after ConnectServer, so it must exist before anyone calls CanSendMessage.
        stateList = new List<Treaty>();
        StartCoroutine(CheckGoToAgainLink());
        StartCoroutine(CheckHaveNet());
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading());
    }
    /// <summary>
    /// Only stores the port. Nothing in this class reads port_Game back.
    /// </summary>
    public static void SetPort_Game(int port) {
        port_Game = port;
    }
    /// <summary>
    /// 开始游戏数据socket
    /// </summary>
    /// <param name="serverIP"></param>
    /// <param name="port_Game"></param>
    public void StartGameSocket(string serverIP, int port_Game) {
        if(clientTcp!=null) {
            clientTcp.clientTcp.CloseConnectHandle();
            clientTcp.clientTcp.delegate_SocketData -= SocketData;
            clientTcp.clientTcp.delegate_SocketClose -= SocketData_Close;
        }
        if(clientTcp_Game!=null) {
            clientTcp_Game.clientTcp.CloseConnectHandle();
            clientTcp_Game.clientTcp.delegate_SocketData -= SocketData_Game;
            clientTcp_Game.clientTcp.delegate_SocketClose -= SocketData_Close;
        }
        // Requests still waiting on the old game client get no reply, so they no longer block.
        stateList.Clear();
        // The new client gets the same close handler as the main one, so losing either socket
        // starts a reconnect.
        clientTcp_Game = new TcpClientInterlayer(serverIP, port_Game,Enum_Socket_Type.GameSocket);
        clientTcp_Game.clientTcp.delegate_SocketData += SocketData_Game;
        clientTcp_Game.clientTcp.delegate_SocketClose += SocketData_Close;
        clientTcp_Game.clientTcp.ConnectServer();
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading());
    }
    /// <summary>
    /// 检查下状态列表
    /// </summary>
    public static bool CanSendMessage(Treaty treaty) {
        // Each MainCmd/Cmd pair may have at most one request waiting for a reply. The first call
        // records the pair and returns true, and any repeat returns false until ClearState removes
        // it or StartGameSocket clears the list. stateList is created only in StartLinkServer, so
        // this must not run before Start.
        if(!stateList.Contains(treaty)) {
            stateList.Add(treaty);
            return true;
        } else {
            // The log joins the numbers with "00" between them. For example, MainCmd 12 and Cmd 3
            // print as 12003.
            Debug.LogError("该消息还没返回，无法再次发送" + treaty.MainCmd+"00" + treaty.Cmd);
            return false;
        }
    }
    /// <summary>
    /// 同步消息
    /// </summary>
    /// <param name="cache"></param>
    private void SocketData(Read_Cache cache) {
        // Reads the header into the shared fields. Their values are used for the dispatch below
        // and for the Treaty that gets queued.
        cache.BeginRead(ref m_nMainCmd, ref m_nCmd);
        Debug.Log("nMainCmd:"+m_nMainCmd+"nCmd:"+m_nCmd);
        string str = string.Empty;
        // Writes out every byte of the buffer followed by a slash. For example, bytes 1 and 2 give
        // "1/2/".
        foreach(byte b in cache.m_Buffer) {
            str = str + b.ToString() + "/";
        }
        Debug.Log(str);

        switch(m_nMainCmd) {
            //服务端消息
            case (int)MainCMD.LoginReceiveId: loginData.ReceiveLoginData(m_nCmd); break;
        }
        // The cache is ended only after the dispatch, so the Receive method runs while the read is
        // still open. This handler never calls ClearState, so a reply on the main socket leaves
        // its stateList entry in place.
        cache.EndRead();
        Treaty treaty = new Treaty();
        treaty.MainCmd = m_nMainCmd;
        treaty.Cmd = m_nCmd;
        // Every packet is queued here, including one whose MainCmd matched no case.
        clientSocketUpdate.m_stateQueue.Enqueue(treaty);
        m_nMsgCount++;
        Debug.LogWarning(" m_nMsgCount++;");
    }
    /// <summary>
    /// 移除消息状态并同步消息_游戏
    /// </summary>
    /// <param name="cache"></param>
    private void SocketData_Game(Read_Cache cache) {
        cache.BeginRead(ref m_nMainCmd, ref m_nCmd);
        Debug.Log("GamenMainCmd:" + m_nMainCmd + "nCmd:" + m_nCmd);
        string str = string.Empty;
        foreach(byte b in cache.m_Buffer) {
            str = str + b.ToString() + "/";
        }
        Debug.Log(str);
        Debug.Log("SocketData_Game"+m_nMainCmd);
        // The pending entry is removed before dispatch. A Receive method can therefore send the
        // same MainCmd/Cmd request again and CanSendMessage will allow it.
        ClearState(m_nMainCmd, m_nCmd);
        switch(m_nMainCmd) {
            //服务端消息
            case (int)MainCMD.LoginReceiveId: loginData.ReceiveLoginData(m_nCmd); break;
            case (int)MainCMD.StaffReceiveId: staffData.ReceiveStaffData(m_nCmd); break;
            case (int)MainCMD.CompanyReceiveId: companyData.ReceiveCompanyData(m_nCmd); break;
            case (int)MainCMD.CreateGameReceiveId: createGameData.ReceiveCreateGameData(m_nCmd); break;
            case (int)MainCMD.IncidentReceiveId: incidentData.ReceiveIncidentData(m_nCmd); break;
            case (int)MainCMD.InfoReceiveId: newData.ReceiveCueData(m_nCmd);break;
            case (int)MainCMD.CharacterFateReceiveId: decisionData.ReceiveDecisionData(m_nCmd); break;
            case (int)MainCMD.TaskReceiveId: taskData.ReceiveTaskData(m_nCmd); break;
            case (int)MainCMD.StaffRecruitmentReceiveId: recruitmentData.ReceiveStaffRecruitmentData(m_nCmd); break;
            case (int)MainCMD.RankReceiveId: rankData.ReceiveRankData(m_nCmd); break;
            case (int)MainCMD.AchieveReceiveId: achieveData.ReceiveAchieveData(m_nCmd); break;
            case (int)MainCMD.SellStaffReceiveId: sellStaffData.ReceiveSellStaffData(m_nCmd); break;
            case (int)MainCMD.GameShowReceiveId: gameShow_Data.ReceiveGameShowData(m_nCmd); break;
            case (int)MainCMD.GameMatchReceiveId: gameMatch_Data.ReceiveGameMatchData(m_nCmd); break;
            case (int)MainCMD.FriendReceiveId: friend_Data.ReceiveFriendData(m_nCmd); break;
            case (int)MainCMD.MailReceiveId: mail_Data.ReceiveMailData(m_nCmd); break;
            case (int)MainCMD.BattleReceiveId: battle_Data.ReceiveBattleData(m_nCmd); break;
            case (int)MainCMD.WelfareReceiveId: welfare_Data.ReceiveWelfareData(m_nCmd); break;
            case (int)MainCMD.EquipmentReceiveId: equip_Data.ReceiveEquipData(m_nCmd); break;
            case (int)MainCMD.CopyCityReceiveId: CopyCity_Data.ReceiveCopyCityData(m_nCmd); break;
            case (int)MainCMD.SpringFestivalReceiveId: springFestival_Data.ReceiveSpringFestivalData(m_nCmd); break;


        }
        // Ending the read and queuing the Treaty work the same way as in SocketData.
        cache.EndRead();
        Treaty treaty = new Treaty();
        treaty.MainCmd = m_nMainCmd;
        treaty.Cmd = m_nCmd;
        clientSocketUpdate.m_stateQueue.Enqueue(treaty);
    }
    /// <summary>
    /// 断线重连，重新链接，登陆消息
    /// </summary>
    public void AgainLink() {
        isAgainLink = true;
        if(clientTcp!=null) {
            clientTcp.clientTcp.SocketLinkState = Enum_SocketLinkState.Nothing;
            clientTcp.clientTcp.CloseConnectHandle();
            clientTcp.clientTcp.delegate_SocketData -= SocketData;
            clientTcp.clientTcp.delegate_SocketClose -= SocketData_Close;
        }
        if(clientTcp_Game!=null) {
            clientTcp_Game.clientTcp.SocketLinkState = Enum_SocketLinkState.Nothing;
            clientTcp_Game.clientTcp.CloseConnectHandle();
            clientTcp_Game.clientTcp.delegate_SocketData -= SocketData_Game;
            clientTcp_Game.clientTcp.delegate_SocketClose -= SocketData_Close;
        }
        // If a LoginPanel child exists, a new main client is built and the login is run again.
        // Otherwise UIGameLoginHandle.AgainLink_LinkGame takes over, and this method builds no new
        // client.
        if(MainScripts.GetAnchor.transform.FindChild("LoginPanel") != null) {
            clientTcp = new TcpClientInterlayer(serverIP, port, Enum_Socket_Type.MainSocket);
            if(clientTcp != null) {
                clientTcp.clientTcp.delegate_SocketData += SocketData;
                clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
                clientTcp.clientTcp.ConnectServer();
            }
            StartCoroutine(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().LoginStartHandle(1));
            StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading());
        } else {
            MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().AgainLink_LinkGame();
        }
    }
    /// <summary>
    /// 链接服务器      ps：主tcp，只有客户端主动关闭时才会关闭。
    /// </summary>
    public void ClientTcpConnectServer() {
        clientTcp = new TcpClientInterlayer(serverIP, port,Enum_Socket_Type.MainSocket);
        if(clientTcp != null) {
            clientTcp.clientTcp.delegate_SocketData += SocketData;
            clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
            clientTcp.clientTcp.ConnectServer();
        }
    }
    /// <summary>
    /// 重新链接       ps：主tcp，只有客户端主动关闭时才会关闭。
    /// </summary>
    public void ClientTcpConnect() {
        clientTcp.clientTcp.CloseConnectHandle();
        clientTcp = new TcpClientInterlayer(serverIP, port,Enum_Socket_Type.MainSocket);
        if(clientTcp != null) {
            clientTcp.clientTcp.delegate_SocketData += SocketData;
            clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
            clientTcp.clientTcp.ConnectServer();
        }
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading());
    }
    /// <summary>
    /// 检查网络是否正常
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckHaveNet() {
        if(!waitLinkNet) {
            if(Application.internetReachability == NetworkReachability.NotReachable) {
                waitLinkNet = true;
                Debug.LogError("网络连接断了");
            }
        } else {
            if(Application.internetReachability != NetworkReachability.NotReachable) {
                MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().DisconnectLinkTips();
                waitLinkNet = false;
            }
        }
        yield return new WaitForSeconds(1f);
        // Each pass starts a fresh coroutine rather than looping, so the check repeats for as long
        // as this component is running coroutines.
        StartCoroutine(CheckHaveNet());
    }
    /// <summary>
    /// 检查是否要进行断线重连接
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckGoToAgainLink() {
        if(goToAgainFlag) {
            AgainLink();
            // The flag is cleared after AgainLink returns. If several sockets close within one
            // second, they lead to a single AgainLink.
            goToAgainFlag = false;
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(CheckGoToAgainLink());
    }
    /// <summary>
    /// 清除状态列表
    /// </summary>
    /// <param name="main"> 主协议 </param>
    /// <param name="cmd">子协议 </param>
    private void ClearState(int main,int cmd) {
        Treaty treaty = new Treaty(main, cmd);
        if(ClientSocketData.stateList.Contains(treaty)) {
            ClientSocketData.stateList.Remove(treaty);
        }
    }
    /// <summary>
    /// 退出时处理
    /// </summary>
    public void OnApplicationQuit() {
        Debug.Log("退出游戏处理");
        clientTcp.clientTcp.CloseConnectHandle();
        clientTcp.clientTcp.delegate_SocketData -= SocketData;
        clientTcp.clientTcp.delegate_SocketClose -= SocketData_Close;
        if(clientTcp_Game != null) {
            clientTcp_Game.clientTcp.delegate_SocketData -= SocketData_Game;
            clientTcp_Game.clientTcp.delegate_SocketClose -= SocketData_Close;
            
        }
        if(clientTcp_Game != null) {
            clientTcp_Game.clientTcp.CloseConnectHandle();
        }
    }
    /// <summary>
    /// 进行断线重连处理
    /// </summary>
    public static void AgainLinkHandle() {
        Debug.Log("进行断线重连");
        goToAgainFlag = true;
    }
    /// <summary>
    /// A close on either socket sets off the same full reconnect of both clients.
    /// </summary>
    private void SocketData_Close(Enum_Socket_Type type) {
        Debug.LogError("socket close....");
        AgainLinkHandle();
        // Both cases are empty, so the socket type makes no difference to what happens.
        switch(type) {
            case Enum_Socket_Type.MainSocket: {
                }
                break;
            case Enum_Socket_Type.GameSocket: {
                }
                break;
        }
    }
    /// <summary>
    /// 主协议号(与 MainCMD 相同)
    /// </summary>
    public enum MainType {
        MAIL = (int)MainCMD.MailReceiveId,
    }
    /// <summary>
    /// 子协议号, 按主协议分组
    /// </summary>
    public class SubType {
        /// <summary>
        /// MAIL sub-commands, numbered 1 to 4, go with MainType.MAIL.
        /// </summary>
        public enum MAIL {
            MAIL_LIST_READ = 1,
            MAIL_READ = 2,
            MAIL_DELETE = 3,
            MAIL_EXTRACT = 4,
        }
    }
}
