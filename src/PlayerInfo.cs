/// <summary>
/// 登录的账号和所选服务器
/// </summary>
public class PlayerInfo
{
    public string playAccount;
    public string passWord;
    public int PlatformId;
    public string MarkVaule;        //账号mark值
    public int serverId;
    /// <summary>
    /// Role id that PurchaseJewelHandle passes as the last argument of AndroidAgent.startPay.
    /// </summary>
    public int nRoleId;
    public int platformAccountId;
    public string PlatformAccountStr;
    /// <summary>
    /// Address of the game server, used together with gameServerPort.
    /// </summary>
    public string gameServerIP;
    public int gameServerPort;
}
