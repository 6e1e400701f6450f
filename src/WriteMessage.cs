/// <summary>
/// 请求协议类(..._Write)的基类
/// </summary>
public class WriteMessage {
}
