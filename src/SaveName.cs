/// <summary>
/// 本地保存(PlayerPrefs)的键名
/// </summary>
public class SaveName
{
    public const string PlayAccount = "PlayAccount";    //上次登录的账号
    public const string PlayPassWord = "PlayPassWord";  //上次登录的密码
    /// <summary>
    /// Changing any of these strings leaves values saved under the old key unread.
    /// </summary>
    public const string AccountLength = "AccountLength";  //保存的账号个数
    public const string LastServer = "LastServer";      //上次进入的服务器
}
