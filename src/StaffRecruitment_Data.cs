using UnityEngine;

/// <summary>
/// 员工招募协议(主协议 20): 没有界面读它的回复, 只记一行日志。
/// </summary>
public class StaffRecruitment_Data
{
    public void ReceiveStaffRecruitmentData(int nCmd)
    {
        Debug.Log("ReceiveStaffRecruitmentData" + nCmd);
    }
}
