using System.Text;

public class SocketFunction {
    /// <summary>
    /// 包体长度: bytes 个 byte, shorts 个 short, ints 个 int(float 也算 int), longs 个 long; 字符串另加 GetStringLenght
    /// </summary>
    public static int GetLenght(int bytes, int shorts, int ints, int longs) {
        return bytes + shorts * 2 + ints * 4 + longs * 8;
    }
    /// <summary>
    /// 一个字符串在包体里的长度: short 字节数 + UTF-8 字节
    /// </summary>
    public static int GetStringLenght(string value) {
        return 2 + Encoding.UTF8.GetByteCount(value);
    }
}
