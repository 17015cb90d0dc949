/// <summary>
/// 组装发送的消息
/// </summary>
public class MessageSend
{
    //消息头：标识 + 长度 + 操作码
    public byte[] setInfoBase(short opCode, byte[] data)
    {
        // Builds the full frame: the two-byte mark, a four-byte big-endian length, a two-byte
        // operation code, then the body; the length includes the 8 header bytes. For example,
        // setSignInfo("1.0","ab") makes a 9-byte body (2+3 and 2+2), so the length field is 17 and
        // the frame is 17 bytes.
        IoBuffer buffer = new IoBuffer();
        buffer.putBytes(buffer.MAGIC_NUM);
        buffer.putInt(data.Length + 8);
        buffer.putShort(opCode);
        buffer.putBytes(data);
        return buffer.getBuffer();
    }

    /// <summary>
    /// Builds the body only; pass the result to setInfoBase to add the header.
    /// </summary>
    public byte[] setSignInfo(string version, string actorFlag)
    {
        IoBuffer buffer = new IoBuffer();
        buffer.putString(version);
        buffer.putString(actorFlag);
        return buffer.getBuffer();
    }

    public byte[] setCodeInfo(string version, string actorFlag, string code)
    {
        IoBuffer buffer = new IoBuffer();
        buffer.putString(version);
        buffer.putString(actorFlag);
        buffer.putString(code);
        return buffer.getBuffer();
    }

    public byte[] setTaskInfo(string version, string actorFlag)
    {
        IoBuffer buffer = new IoBuffer();
        buffer.putString(version);
        buffer.putString(actorFlag);
        return buffer.getBuffer();
    }

    public byte[] setTaskTodayInfo(string version, string actorFlag, long taskId)
    {
        IoBuffer buffer = new IoBuffer();
        buffer.putString(version);
        buffer.putString(actorFlag);
        buffer.putLong(taskId);
        return buffer.getBuffer();
    }

    //公告请求只有消息头
    public byte[] setAnnouncementInfo(short opCode)
    {
        IoBuffer buffer = new IoBuffer();
        buffer.putBytes(buffer.MAGIC_NUM);
        // 8 is the header alone, because the announcement request carries no body.
        buffer.putInt(8);
        buffer.putShort(opCode);
        return buffer.getBuffer();
    }
}
