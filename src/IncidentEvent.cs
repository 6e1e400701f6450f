using UnityEngine;

/// <summary>
/// 突发事件效果（MainScripts 只把它挂在锚点上）
/// </summary>
public class IncidentEvent : MonoBehaviour
{
}
