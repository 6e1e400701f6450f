/// <summary>
/// 员工子协议, 与 Staff_Data.ReceiveStaffData 的回复号相同
/// </summary>
public enum SDStaffSubCmd {
    STAFF_FOSTER = 2,       //培养
    STAFF_ENTER = 3,        //上岗
    STAFF_SKILLUP = 4,      //技能升级
    STAFF_FIREALL = 5,      //解雇
    STAFF_BOSSLEVELUP = 6,  //老板晋升
    STAFF_REFRESH = 7,      //技能刷新
}
