using UnityEngine;

/// <summary>
/// 商店（MainScripts 只把它挂在锚点上）
/// </summary>
public class ShopHandle : MonoBehaviour
{
}
