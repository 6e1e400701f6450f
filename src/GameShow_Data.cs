using UnityEngine;

/// <summary>
/// 展示赛协议(主协议 23): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class GameShow_Data
{
    public void ReceiveGameShowData(int nCmd)
    {
        Debug.Log("ReceiveGameShowData" + nCmd);
    }
}
