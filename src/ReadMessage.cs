/// <summary>
/// 回复协议类(..._Read)的基类
/// </summary>
public class ReadMessage {
}
