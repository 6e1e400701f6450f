/// <summary>
/// 服务端回复的主协议号, 与请求的主协议相同
/// </summary>
public enum MainCMD {
    /// <summary>
    /// These numbers are used on the wire as main command ids, cast to int when sending; for
    /// example, creating a game sends CreateGameReceiveId as 14.
    /// </summary>
    LoginReceiveId = 10,            //登陆
    StaffReceiveId = 12,            //员工
    CompanyReceiveId = 13,          //公司
    CreateGameReceiveId = 14,       //创建游戏
    IncidentReceiveId = 15,         //系统事件
    CharacterFateReceiveId = 16,    //人物决议(发动机, 类型题材)
    InfoReceiveId = 17,             //消息
    TaskReceiveId = 18,             //任务
    RankReceiveId = 19,             //排行榜
    StaffRecruitmentReceiveId = 20, //员工招募
    AchieveReceiveId = 21,          //成就
    SellStaffReceiveId = 22,        //道具购买员工
    GameShowReceiveId = 23,         //展示赛
    FriendReceiveId = 24,           //好友
    /// <summary>
    /// The mail messages handled by Mail_Data use this main command, 25.
    /// </summary>
    MailReceiveId = 25,             //邮件
    GameMatchReceiveId = 26,        //排位赛
    BattleReceiveId = 27,           //战役
    WelfareReceiveId = 28,          //福利
    EquipmentReceiveId = 29,        //装备
    CopyCityReceiveId = 30,         //副本
    SpringFestivalReceiveId = 31,   //春节活动
}
