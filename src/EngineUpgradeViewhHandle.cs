using UnityEngine;

/// <summary>
/// 引擎升级界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class EngineUpgradeViewhHandle : MonoBehaviour
{
}
