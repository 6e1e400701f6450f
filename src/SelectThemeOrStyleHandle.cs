using UnityEngine;

/// <summary>
/// 选择主题或类型（MainScripts 只把它挂在锚点上）
/// </summary>
public class SelectThemeOrStyleHandle : MonoBehaviour
{
}
