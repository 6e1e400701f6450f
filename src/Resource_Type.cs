/// <summary>
/// 资源类型: 决定资源包从哪里读
/// </summary>
public enum Resource_Type
{
    Resource_Windows,   //界面
    Resource_Effect,    //特效
}
