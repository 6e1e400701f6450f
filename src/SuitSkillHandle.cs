using UnityEngine;

/// <summary>
/// 套装技能（MainScripts 只把它挂在锚点上）
/// </summary>
public class SuitSkillHandle : MonoBehaviour
{
}
