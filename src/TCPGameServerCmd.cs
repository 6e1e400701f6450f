/// <summary>
/// 游戏服务器主协议(请求)
/// </summary>
public enum TCPGameServerCmd {
    CMD_MD_STAFF = 12,  //员工
}
