/// <summary>
/// 协议号: 主协议 + 子协议, 两者都相同即相等(stateList 的 Contains/Remove 用到)
/// </summary>
public class Treaty {
    public int MainCmd;
    public int Cmd;

    /// <summary>
    /// This constructor leaves both commands at 0.
    /// </summary>
    public Treaty() {
    }
    public Treaty(int mainCmd, int cmd) {
        MainCmd = mainCmd;
        Cmd = cmd;
    }
    public override bool Equals(object obj) {
        Treaty other = obj as Treaty;
        return other != null && other.MainCmd == MainCmd && other.Cmd == Cmd;
    }
    public override int GetHashCode() {
        // Equal treaties always produce the same hash; for example, main 19 with sub 5 gives
        // 19005.
        return MainCmd * 1000 + Cmd;
    }
}
