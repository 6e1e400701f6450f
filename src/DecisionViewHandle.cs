using UnityEngine;

/// <summary>
/// 人物决议界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class DecisionViewHandle : MonoBehaviour
{
}
