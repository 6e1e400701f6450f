/// <summary>
/// 提示框点确定后的处理
/// </summary>
public enum TipClickOk_Type
{
    type_none,  //只关闭
}
