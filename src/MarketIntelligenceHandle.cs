using UnityEngine;

/// <summary>
/// 市场情报（MainScripts 只把它挂在锚点上）
/// </summary>
public class MarketIntelligenceHandle : MonoBehaviour
{
}
