using UnityEngine;

/// <summary>
/// PVP 技能（MainScripts 只把它挂在锚点上）
/// </summary>
public class PvpSkillHandle : MonoBehaviour
{
}
