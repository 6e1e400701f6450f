using UnityEngine;

/// <summary>
/// 处理动态文本对齐方式（MainScripts 只把它挂在锚点上）
/// </summary>
public class ExtenpFontTexture : MonoBehaviour
{
}
