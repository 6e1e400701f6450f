using UnityEngine;

/// <summary>
/// 任务协议(主协议 18): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class Task_Data
{
    public void ReceiveTaskData(int nCmd)
    {
        Debug.Log("ReceiveTaskData" + nCmd);
    }
}
