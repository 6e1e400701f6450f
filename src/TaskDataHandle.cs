using UnityEngine;

/// <summary>
/// 任务数据（MainScripts 只把它挂在锚点上）
/// </summary>
public class TaskDataHandle : MonoBehaviour
{
}
