/// <summary>
/// 公司资源, 值为资源 id
/// </summary>
public enum CompanyResource
{
    CompanyFund = 1,    //资金
    CompanyEnergy = 2,  //体力
    CompanyMasonry = 4, //钻石
}
