/// <summary>
/// 哪一条连接: 主(账号)服务器或游戏服务器
/// </summary>
public enum Enum_Socket_Type {
    MainSocket,
    GameSocket,
}
