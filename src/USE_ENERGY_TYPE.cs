/// <summary>
/// 购买体力的方式
/// </summary>
public enum USE_ENERGY_TYPE
{
    TYPE_Energy_BY_SELF = 1,    //补充体力
    TYPE_Energy_RESTORE = 2,    //解锁体力槽
}
