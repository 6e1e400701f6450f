/// <summary>
/// 一条到服务器的 tcp 连接; 收发都经 clientTcp
/// </summary>
public class TcpClientInterlayer {
    public TcpSocketClient clientTcp;

    public TcpClientInterlayer(string ip, int port, Enum_Socket_Type type) {
        clientTcp = new TcpSocketClient(ip, port, type);
    }
}
