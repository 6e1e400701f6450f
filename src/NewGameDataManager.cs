/// <summary>
/// The game being made: what was chosen for it (name, theme, style, channel), where its
/// development stands and the flags the making screens share. One instance lives on
/// ClientSocketData.createGameData.
/// </summary>
public class NewGameDataManager
{
    public string curGameName = string.Empty;
    public BaseTypeexpandTemplate curTheme;
    public BaseTypeexpandTemplate curStyle;
    // null means no game is set yet; a progress reply then rebuilds it from the server's values
    public BaseTypeemphasisTemplate curThemeAndChanel;
    public BaseChanelTemplate curChanel;
    public bool isMakeGame;         //正在制作游戏
    public bool isDebugState;       //调试阶段
    public bool isOpenFinish;       //完成界面已打开
    public int isAdjustStyle;       //下一步: 0 请求加成, 1,2 调整方案, 3 完成, 4 销售
    public int isNeedPopularizeStyle;   //选中的最佳推广(1..3), 0 或 -1 没有
    public int gamePoint;           //评论分数
    public string saleGameName = string.Empty;  //正在销售的游戏名

    /// <summary>
    /// The game goes on sale under the name it was made with.
    /// </summary>
    public void beginSaleGame()
    {
        saleGameName = curGameName;
    }

    /// <summary>
    /// Forgets the finished game and its stage, so the next progress reply, new game or city starts
    /// from nothing.
    /// </summary>
    public void resetDataHandle()
    {
        curGameName = string.Empty;
        curTheme = null;
        curStyle = null;
        curThemeAndChanel = null;
        curChanel = null;
        isMakeGame = false;
        isDebugState = false;
        isOpenFinish = false;
        isAdjustStyle = 0;
        isNeedPopularizeStyle = 0;
        gamePoint = 0;
        ClientSocketData.createGameData.progressDetailHandle_Read.progressNum = 0;
        ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Clear();
        ClientSocketData.createGameData.popularizeGame_Write.len = 0;
    }
}
