using UnityEngine;

/// <summary>
/// 外包界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UIOutsourcing : MonoBehaviour
{
}
