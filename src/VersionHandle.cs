using UnityEngine;

/// <summary>
/// 版本（MainScripts 只把它挂在锚点上）
/// </summary>
public class VersionHandle : MonoBehaviour
{
}
