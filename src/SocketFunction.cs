using System.Text;

public class SocketFunction {
    /// <summary>
    /// 包体长度: a 个 byte, b 个 short, c 个 int(float 也算 int), d 个 long; 字符串另加 GetStringLenght
    /// </summary>
    public static int GetLenght(int a, int b, int c, int d) {
        return a + b * 2 + c * 4 + d * 8;
    }
    /// <summary>
    /// 一个字符串在包体里的长度: short 字节数 + UTF-8 字节
    /// </summary>
    public static int GetStringLenght(string value) {
        return 2 + Encoding.UTF8.GetByteCount(value);
    }
}
