using UnityEngine;

/// <summary>
/// 活动界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UIActiveHandle : MonoBehaviour
{
}
