using System;
using System.Text;

/// <summary>
/// 写缓存: 拼一个请求帧, m_Buffer 即整帧, 交给 AsyncSendMessage 发出。
/// 帧格式(小端): int 包体长度 | short 主协议 | short 子协议 | 包体 (包头 8 字节)。
/// 包体: byte 1, short 2, int/float 4, long 8, string = short 字节数 + UTF-8 字节。
/// BeginWrite 按长度开缓存并写主/子协议, EndWrite 在包头记下长度。
/// </summary>
public class Write_Cache {
    public const int HEAD_LENGTH = 8;
    public byte[] m_Buffer;
    private int m_Pos;

    public void BeginWrite(int length, int mainCmd, int cmd) {
        m_Buffer = new byte[HEAD_LENGTH + length];
        m_Pos = 4;
        WriteShort((short)mainCmd);
        WriteShort((short)cmd);
    }
    public void WriteByte(byte value) {
        Put(new byte[] { value });
    }
    public void WriteShort(short value) {
        Put(BitConverter.GetBytes(value));
    }
    public void WriteInt(int value) {
        Put(BitConverter.GetBytes(value));
    }
    public void WriteLong(long value) {
        Put(BitConverter.GetBytes(value));
    }
    public void WriteFloat(float value) {
        Put(BitConverter.GetBytes(value));
    }
    public void WriteString(string value) {
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        WriteShort((short)bytes.Length);
        Put(bytes);
    }
    public void EndWrite(int length) {
        Array.Copy(BitConverter.GetBytes(length), m_Buffer, 4);
    }
    private void Put(byte[] bytes) {
        Array.Copy(bytes, 0, m_Buffer, m_Pos, bytes.Length);
        m_Pos += bytes.Length;
    }
}
