using UnityEngine;

/// <summary>
/// 道具购买员工档案（MainScripts 只把它挂在锚点上）
/// </summary>
public class StaffSellFilesHandle : MonoBehaviour
{
}
