using UnityEngine;

/// <summary>
/// 剧情界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UiStoryHandle : MonoBehaviour
{
}
