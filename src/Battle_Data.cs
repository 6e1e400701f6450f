using UnityEngine;

/// <summary>
/// 战役协议(主协议 27): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class Battle_Data
{
    public void ReceiveBattleData(int nCmd)
    {
        Debug.Log("ReceiveBattleData" + nCmd);
    }
}
