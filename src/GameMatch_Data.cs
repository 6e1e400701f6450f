using UnityEngine;

/// <summary>
/// 排位赛协议(主协议 26): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class GameMatch_Data
{
    public void ReceiveGameMatchData(int nCmd)
    {
        Debug.Log("ReceiveGameMatchData" + nCmd);
    }
}
