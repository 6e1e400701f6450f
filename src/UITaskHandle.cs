using UnityEngine;

/// <summary>
/// 任务界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UITaskHandle : MonoBehaviour
{
}
