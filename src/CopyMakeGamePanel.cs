using UnityEngine;

/// <summary>
/// 副本制作游戏面板（MainScripts 只把它挂在锚点上）
/// </summary>
public class CopyMakeGamePanel : MonoBehaviour
{
}
