using UnityEngine;

/// <summary>
/// 提示界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UIPromptHandle : MonoBehaviour
{
}
