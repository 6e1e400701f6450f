using UnityEngine;

/// <summary>
/// 研究面板（MainScripts 只把它挂在锚点上）
/// </summary>
public class ResearchPanelHandle : MonoBehaviour
{
}
