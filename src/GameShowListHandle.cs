using UnityEngine;

/// <summary>
/// 展示赛列表（MainScripts 只把它挂在锚点上）
/// </summary>
public class GameShowListHandle : MonoBehaviour
{
}
