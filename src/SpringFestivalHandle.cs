using UnityEngine;

/// <summary>
/// 春节活动（MainScripts 只把它挂在锚点上）
/// </summary>
public class SpringFestivalHandle : MonoBehaviour
{
}
