using UnityEngine;

/// <summary>
/// 公司信息界面（MainScripts 只把它挂在锚点上）
/// </summary>
public class UICompanyInfoHandle : MonoBehaviour
{
}
