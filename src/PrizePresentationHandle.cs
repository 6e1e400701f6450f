using UnityEngine;

/// <summary>
/// 颁奖（MainScripts 只把它挂在锚点上）
/// </summary>
public class PrizePresentationHandle : MonoBehaviour
{
}
