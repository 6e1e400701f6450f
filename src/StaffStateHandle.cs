using UnityEngine;

/// <summary>
/// 员工状态（MainScripts 只把它挂在锚点上）
/// </summary>
public class StaffStateHandle : MonoBehaviour
{
}
