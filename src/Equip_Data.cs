using UnityEngine;

/// <summary>
/// 装备协议(主协议 29): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class Equip_Data
{
    public void ReceiveEquipData(int nCmd)
    {
        Debug.Log("ReceiveEquipData" + nCmd);
    }
}
