using UnityEngine;

/// <summary>
/// 外包选择面板（MainScripts 只把它挂在锚点上）
/// </summary>
public class OutsideSelectPanelHandle : MonoBehaviour
{
}
