/*
 * Decodes one received frame field by field, using a moving position. BeginRead must be called
 * first: it skips the 4-byte length at offset 0 and reads the two command shorts. After that, each
 * Read method consumes its field's width in the platform's byte order.
 */
using System;
using System.Text;

/// <summary>
/// 读缓存: m_Buffer 是收到的一整帧(格式见 Write_Cache)。
/// BeginRead 读出主/子协议, 之后按字段顺序读包体, EndRead 结束。
/// </summary>
public class Read_Cache {
    public byte[] m_Buffer;
    private int m_Pos;

    public void BeginRead(ref int mainCmd, ref int cmd) {
        m_Pos = 4;
        mainCmd = ReadShort();
        cmd = ReadShort();
    }
    public byte ReadByte() {
        return m_Buffer[m_Pos++];
    }
    public short ReadShort() {
        short value = BitConverter.ToInt16(m_Buffer, m_Pos);
        m_Pos += 2;
        return value;
    }
    public int ReadInt() {
        int value = BitConverter.ToInt32(m_Buffer, m_Pos);
        m_Pos += 4;
        return value;
    }
    public long ReadLong() {
        long value = BitConverter.ToInt64(m_Buffer, m_Pos);
        m_Pos += 8;
        return value;
    }
    public float ReadFloat() {
        float value = BitConverter.ToSingle(m_Buffer, m_Pos);
        m_Pos += 4;
        return value;
    }
    public string ReadString() {
        // A string is a short byte count followed by UTF-8 bytes, so a length of 6 can hold two
        // Chinese characters of 3 bytes each.
        int length = ReadShort();
        string value = Encoding.UTF8.GetString(m_Buffer, m_Pos, length);
        m_Pos += length;
        return value;
    }
    public void EndRead() {
        m_Pos = 0;
    }
}
