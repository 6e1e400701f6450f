/// <summary>
/// 音乐音效名, 与音频资源同名
/// </summary>
public enum eMusicState
{
    music1002,  //主城背景音乐
    music1011,  //PVP对战
    music1018,  //抽到高级员工
    music1019,  //抽到顶级员工
    music1023,  //销售
    music1033,  //游戏开发完成
}
