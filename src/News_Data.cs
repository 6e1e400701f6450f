using UnityEngine;

/// <summary>
/// 消息协议(主协议 17): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class News_Data
{
    public void ReceiveCueData(int nCmd)
    {
        Debug.Log("ReceiveCueData" + nCmd);
    }
}
