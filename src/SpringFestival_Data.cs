using UnityEngine;

/// <summary>
/// 春节活动协议(主协议 31): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class SpringFestival_Data
{
    public void ReceiveSpringFestivalData(int nCmd)
    {
        Debug.Log("ReceiveSpringFestivalData" + nCmd);
    }
}
