using UnityEngine;

/// <summary>
/// 游戏提示（MainScripts 只把它挂在锚点上）
/// </summary>
public class GameTipsHandle : MonoBehaviour
{
}
