using UnityEngine;

/// <summary>
/// 员工招募（MainScripts 只把它挂在锚点上）
/// </summary>
public class StaffRecruitment : MonoBehaviour
{
}
