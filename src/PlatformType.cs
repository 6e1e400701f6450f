/// <summary>
/// 发布平台
/// </summary>
public enum PlatformType {
    APPSTORE,
    Android_360,
    Android_91,
    Ios_PP,
}
