using UnityEngine;

/// <summary>
/// 道具购买员工协议(主协议 22): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class SellStaff_Data
{
    public void ReceiveSellStaffData(int nCmd)
    {
        Debug.Log("ReceiveSellStaffData" + nCmd);
    }
}
