using UnityEngine;

/// <summary>
/// 授权渠道面板（MainScripts 只把它挂在锚点上）
/// </summary>
public class AuthorizeChannelPanelHandle : MonoBehaviour
{
}
