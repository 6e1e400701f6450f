using UnityEngine;

/// <summary>
/// 系统事件协议(主协议 15): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class Incident_Data
{
    public void ReceiveIncidentData(int nCmd)
    {
        Debug.Log("ReceiveIncidentData" + nCmd);
    }
}
