using UnityEngine;

/// <summary>
/// 游戏员工界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UIGameStaffHandle : MonoBehaviour
{
}
