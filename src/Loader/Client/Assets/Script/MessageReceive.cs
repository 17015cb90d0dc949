/*
 * Turns a server reply held in a byte array into one of five result objects, one method per reply
 * kind. Each method wraps the array in an IoBuffer, reads past the two-byte mark and the four-byte
 * length, then reads the operation code. The body fields are read only when that code matches the
 * expected reply, and they must be read in the exact order the server wrote them. A reply with
 * another code still returns a new object with default values, not null.
 */
using UnityEngine;

/// <summary>
/// 解析接收的消息
/// </summary>
public class MessageReceive
{
    public SignInfo getSignInfo(byte[] backInfo)
    {
        IoBuffer buffer = new IoBuffer(backInfo);
        // The mark and length are read only to move the read position to the operation code;
        // neither value is checked here.
        sbyte[] head = buffer.getBytes(2);
        int length = buffer.getInt();
        short opCode = buffer.getShort();
        SignInfo info = new SignInfo();
        if (opCode == (short)OpCodeServerEnum.SGIN_RECEIVE)
        {
            // The first body byte gates the rest of the reply: any value other than 1 leaves every
            // later field at its default, such as UserId 0.
            info.VersionResult = buffer.get();
            if (info.VersionResult == 1)
            {
                info.UserId = buffer.getLong();
                info.SignResult = buffer.get();
                info.LastSignTimes = buffer.getLong();
                info.ContinuouSignTimes = buffer.getInt();
                info.TotalSignTimes = buffer.getInt();
                info.TotalTimes30 = buffer.getInt();
            }
        }
        return info;
    }

    public CodeInfo getCodeInfo(byte[] backInfo)
    {
        IoBuffer buffer = new IoBuffer(backInfo);
        sbyte[] head = buffer.getBytes(2);
        int length = buffer.getInt();
        short opCode = buffer.getShort();
        CodeInfo info = new CodeInfo();
        if (opCode == (short)OpCodeServerEnum.CODE_RECEIVE)
        {
            info.VersionResult = buffer.get();
            if (info.VersionResult == 1)
            {
                info.UserId = buffer.getLong();
                info.CodeResult = buffer.get();
                info.ItemId = buffer.getLong();
                info.ItemCount = buffer.getInt();
            }
        }
        return info;
    }

    public TaskInfo getTaskInfo(byte[] backInfo)
    {
        IoBuffer buffer = new IoBuffer(backInfo);
        sbyte[] head = buffer.getBytes(2);
        int length = buffer.getInt();
        short opCode = buffer.getShort();
        TaskInfo info = new TaskInfo();
        if (opCode == (short)OpCodeServerEnum.TASK_RECEIVE)
        {
            info.VersionResult = buffer.get();
            if (info.VersionResult == 1)
            {
                info.UserId = buffer.getLong();
                info.DayIndex = buffer.getInt();
                info.TaskSize = buffer.getInt();
                Debug.Log("size : " + info.TaskSize);
                // A count of 0 leaves Task null, so callers must check it before indexing.
                if (info.TaskSize != 0)
                {
                    info.Task = new TaskAll[info.TaskSize];
                    for (int i = 0; i < info.TaskSize; i++)
                    {
                        // C# evaluates arguments left to right, so the reads happen in wire order
                        // (int, long, byte, long) and match the TaskAll constructor; each record
                        // takes 21 bytes.
                        info.Task[i] = new TaskAll(buffer.getInt(), buffer.getLong(), buffer.get(), buffer.getLong());
                    }
                }
            }
        }
        return info;
    }

    public TaskTodayInfo getTaskTodayInfo(byte[] backInfo)
    {
        IoBuffer buffer = new IoBuffer(backInfo);
        sbyte[] head = buffer.getBytes(2);
        int length = buffer.getInt();
        short opCode = buffer.getShort();
        TaskTodayInfo info = new TaskTodayInfo();
        if (opCode == (short)OpCodeServerEnum.TASKTODAY_RECEIVE)
        {
            info.VersionResult = buffer.get();
            if (info.VersionResult == 1)
            {
                info.UserId = buffer.getLong();
                info.TaskId = buffer.getLong();
                info.DayIndex = buffer.getInt();
                info.Result = buffer.get();
                info.Failreason = buffer.getInt();
            }
        }
        return info;
    }

    public AnnouncementInfo getAnnouncementInfo(byte[] backInfo)
    {
        IoBuffer buffer = new IoBuffer(backInfo);
        sbyte[] head = buffer.getBytes(2);
        int length = buffer.getInt();
        short opCode = buffer.getShort();
        AnnouncementInfo info = new AnnouncementInfo();
        if (opCode == (short)OpCodeServerEnum.ANNOUNCEMENT_RECEIVE)
        {
            // This reply has no result byte, so the entry count follows the operation code
            // directly. A count of 0 leaves annInfos null, but the switch bytes and the trailing
            // string are still read.
            info.size = buffer.getInt();
            Debug.Log("size : " + info.size);
            if (info.size != 0)
            {
                info.annInfos = new AnnInfo[info.size];
                for (int i = 0; i < info.size; i++)
                {
                    info.annInfos[i] = new AnnInfo();
                    info.annInfos[i].context = buffer.getString();
                    info.annInfos[i].timeCreat = buffer.getLong();
                }
            }
            // Exactly as many single bytes are read as switchs already holds (three), so resizing
            // that array changes how the reply is parsed.
            for (int i = 0; i < info.switchs.Length; i++)
            {
                info.switchs[i] = buffer.get();
            }
            info.ip = buffer.getString();
        }
        return info;
    }
}
