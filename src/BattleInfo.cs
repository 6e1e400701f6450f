/// <summary>
/// Battle data; BattleMoveTemplate lists the special fans of a seat.
/// </summary>
public class BattleInfo
{
    // 特殊观众
    public class SpecialFans
    {
    }
}
