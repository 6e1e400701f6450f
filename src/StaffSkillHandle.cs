using UnityEngine;

/// <summary>
/// 员工技能（MainScripts 只把它挂在锚点上）
/// </summary>
public class StaffSkillHandle : MonoBehaviour
{
}
