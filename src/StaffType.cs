/// <summary>
/// 员工职位, 与员工表的 type 一致
/// </summary>
public enum StaffType
{
    Boss = 1,       //老板
    Designer = 2,   //策划
    Artist = 3,     //美术
    Programmer = 4, //程序
    Market = 5,     //发售
}
