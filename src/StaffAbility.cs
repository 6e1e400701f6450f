/// <summary>
/// 员工能力, 按职位每三个一组, 顺序同员工表的列
/// </summary>
public enum StaffAbility
{
    /// <summary>
    /// Values run from 0 to 14 in this order. Staff indexes its name array and its base-value array
    /// with them, so the order must match those arrays.
    /// </summary>
    Charm,      //魅力
    Temp,       //气质
    Wisdom,     //智慧
    Story,      //剧情
    Math,       //数值
    System,     //系统
    Role,       //角色
    Action,     //动作
    Effect,     //特效
    Stabi,      //稳定性
    Effic,      //效率
    Engine,     //引擎
    Media,      //报道
    Activity,   //活跃度
    Represent,  //代表性
}
