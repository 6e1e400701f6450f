using UnityEngine;

/// <summary>
/// 员工档案界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UIStaffFile : MonoBehaviour
{
}
