using UnityEngine;

/// <summary>
/// 安卓 SDK 回调消息的接收组件（Joy7SDKListener 把它挂在自己身上）
/// </summary>
public class AndroidCallbackMessage : MonoBehaviour
{
}
