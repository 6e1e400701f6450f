using UnityEngine;

/// <summary>
/// 员工培养界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UIStaffFosterHandle : MonoBehaviour
{
}
