using UnityEngine;

/// <summary>
/// 展示赛面板（MainScripts 只把它挂在锚点上）
/// </summary>
public class GameShowPanelHandle : MonoBehaviour
{
}
