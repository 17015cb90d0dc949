/*
 * Builds request frames with MessageSend and checks them byte for byte; builds replies with Reply
 * in the server's layout and parses them with MessageReceive. Every number is big-endian and every
 * string has a two-byte length prefix. The length field counts the whole frame, so an empty
 * payload gives 8. Each parser reads fields in a fixed order and stops when the version byte is 0
 * or the opcode is not its own.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;

// The socket client's frames: 0x55 0x41, int32 length of the whole frame, int16 opcode, payload; big-endian.
public class NetworkFramingTests
{
    // A server reply as the server writes it.
    class Reply
    {
        /// <summary>
        /// Fields are appended in call order; Frame puts the header in front.
        /// </summary>
        readonly List<byte> payload = new List<byte>();
        public Reply Byte(int v) { payload.Add((byte)v); return this; }
        /// <summary>
        /// Most significant byte first: shifts 24, 16, 8, 0; Long goes the same way from 56.
        /// </summary>
        public Reply Int(int v) { for (int s = 24; s >= 0; s -= 8) payload.Add((byte)(v >> s)); return this; }
        public Reply Long(long v) { for (int s = 56; s >= 0; s -= 8) payload.Add((byte)(v >> s)); return this; }
        /// <summary>
        /// The prefix is the UTF-8 byte count, not the character count: "新关卡开放" is 5 characters but
        /// 15 bytes.
        /// </summary>
        public Reply Str(string v) { byte[] b = Encoding.UTF8.GetBytes(v); payload.Add((byte)(b.Length >> 8)); payload.Add((byte)b.Length); payload.AddRange(b); return this; }
        public byte[] Frame(short op)
        {
            List<byte> f = new List<byte> { 0x55, 0x41 };
            // 8 header bytes are 2 magic, 4 length and 2 opcode, added to the payload count.
            int len = payload.Count + 8;
            for (int s = 24; s >= 0; s -= 8) f.Add((byte)(len >> s));
            f.Add((byte)(op >> 8)); f.Add((byte)op);
            f.AddRange(payload);
            return f.ToArray();
        }
    }

    [Fact]
    public void RequestFrameHasMagicLengthOpcodeAndCountedStrings()
    {
        MessageSend send = new MessageSend();
        // Each of the three strings gets its own two-byte length prefix.
        byte[] frame = send.setInfoBase(106, send.setCodeInfo("1.2", "ab", "XYZ"));
        byte[] payload = { 0, 3, (byte)'1', (byte)'.', (byte)'2', 0, 2, (byte)'a', (byte)'b', 0, 3, (byte)'X', (byte)'Y', (byte)'Z' };
        // The payload is 14 bytes, so the length is 22, which fits in the last byte of the length
        // field.
        List<byte> want = new List<byte> { 0x55, 0x41, 0, 0, 0, (byte)(payload.Length + 8), 0, 106 };
        want.AddRange(payload);
        Assert.Equal(want.ToArray(), frame);
        Assert.Equal(new byte[] { 0x55, 0x41, 0, 0, 0, 8, 0, 116 }, send.setAnnouncementInfo(116));

        // The long goes last in the frame, most significant byte first.
        byte[] today = send.setInfoBase(114, send.setTaskTodayInfo("1", "a", 0x0102030405060708L));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, today[^8..]);
        // GameServer.Frame reads back a multi-byte UTF-8 string unchanged.
        Assert.Equal("兑换码", new GameServer.Frame(send.setSignInfo("兑换码", "a")).getClientString());
    }

    [Fact]
    public void SignReplyReadsBigEndianNumbersWithHighBytes()
    {
        // 0xFF80 has both bytes at or above 0x80, so it only comes back as 65408 if each byte is
        // read unsigned before shifting.
        byte[] frame = new Reply().Byte(1).Long(0x00000123456789ABL).Byte(1).Long(1420070400999L)
            .Int(0x0000FF80).Int(29).Int(30).Frame(105);
        SignInfo info = new MessageReceive().getSignInfo(frame);
        Assert.Equal(1, info.VersionResult);
        Assert.Equal(0x00000123456789ABL, info.UserId);
        Assert.Equal(1, info.SignResult);
        Assert.Equal(1420070400999L, info.LastSignTimes);
        Assert.Equal(0xFF80, info.ContinuouSignTimes);
        Assert.Equal(29, info.TotalSignTimes);
        Assert.Equal(30, info.TotalTimes30);
    }

    [Fact]
    public void ReplyWithOldVersionOrOtherOpcodeCarriesNothingMore()
    {
        // With version byte 0 nothing more is read, so UserId keeps its default 0.
        SignInfo old = new MessageReceive().getSignInfo(new Reply().Byte(0).Frame(105));
        Assert.Equal(0, old.VersionResult);
        Assert.Equal(0L, old.UserId);
        // A code parser given an opcode 105 frame reads nothing and leaves VersionResult at 0.
        CodeInfo other = new MessageReceive().getCodeInfo(new Reply().Byte(1).Long(5).Byte(1).Long(-1).Int(100).Frame(105));
        Assert.Equal(0, other.VersionResult);
    }

    [Fact]
    public void CodeReplyKeepsNegativeItemIdForCoins()
    {
        // An item id of -1 comes back as a signed -1L.
        CodeInfo info = new MessageReceive().getCodeInfo(new Reply().Byte(1).Long(7).Byte(2).Long(-1).Int(500).Frame(107));
        Assert.Equal(2, info.CodeResult);
        Assert.Equal(-1L, info.ItemId);
        Assert.Equal(500, info.ItemCount);
    }

    [Fact]
    public void TaskReplyReadsEveryTaskInOrder()
    {
        // After version, user and day index comes the task count (2), then per task an int, the id
        // as a long, the finished byte and the start time as a long.
        byte[] frame = new Reply().Byte(1).Long(9).Int(3).Int(2)
            .Int(1).Long(11).Byte(1).Long(1000).Int(2).Long(12).Byte(0).Long(2000).Frame(113);
        TaskInfo info = new MessageReceive().getTaskInfo(frame);
        Assert.Equal(3, info.DayIndex);
        Assert.Equal(2, info.Task.Length);
        Assert.Equal(12L, info.Task[1].taskId);
        Assert.Equal(0, info.Task[1].finished);
        Assert.Equal(2000L, info.Task[1].startTime);
        Assert.Equal(1, info.Task[0].finished);
    }

    [Fact]
    public void AnnouncementReadsUtf8TextsSwitchesAndAddress()
    {
        // Count 2, then text and time for each announcement, three switch bytes and the address
        // string.
        byte[] frame = new Reply().Int(2).Str("新关卡开放").Long(1).Str("abc").Long(2)
            .Byte(1).Byte(0).Byte(1).Str("127.0.0.1").Frame(117);
        AnnouncementInfo info = new MessageReceive().getAnnouncementInfo(frame);
        Assert.Equal("新关卡开放", info.annInfos[0].context);
        Assert.Equal(2L, info.annInfos[1].timeCreat);
        Assert.Equal(new sbyte[] { 1, 0, 1 }, info.switchs);
        Assert.Equal("127.0.0.1", info.ip);
    }
}
