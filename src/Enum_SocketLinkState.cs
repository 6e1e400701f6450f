/// <summary>
/// 连接状态
/// </summary>
public enum Enum_SocketLinkState {
    CONSTATE_BLOCK,     //未连上: 新建或正在连接
    CONSTATE_CONNECTED, //已连上, 可以收发
    CONSTATE_FAILED,    //连接失败或被断开
    /// <summary>
    /// Kept apart from CONSTATE_FAILED so a close the client chose is told apart from a dropped
    /// link.
    /// </summary>
    Nothing,            //客户端自己关闭, 不报断线
}
