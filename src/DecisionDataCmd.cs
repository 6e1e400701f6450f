/// <summary>
/// 人物决议(主协议 16)子协议
/// </summary>
public enum DecisionDataCmd {
    /// <summary>
    /// The numbers are wire values, so they must not be renumbered.
    /// </summary>
    SC_TypesAndThemes = 0,                  //类型和题材列表
    SC_ChannelList = 1,                     //新类型/题材/渠道
    SC_EngineInfo = 2,                      //发动机信息
    /// <summary>
    /// Cast to int as the sub-command that EngineUpgradeViewhHandle sends with
    /// MainCMD.CharacterFateReceiveId.
    /// </summary>
    SC_EngineUpgrade = 3,                   //发动机升级
    SC_ResultOfTypeOrThemeResearch = 4,     //类型或题材研究结果
    SC_CanUseSpecialTypesAndThemes = 5,     //可研究的类型和题材
}
