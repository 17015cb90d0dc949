// Stands in for the game server: reads and writes the frames of SocketClass's protocol (0x55 0x41, int32 length
// of the whole frame, int16 opcode, payload; big-endian; strings both ways are an int16 byte count and UTF-8).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public class Frame
    {
        byte[] data;
        int position;
        List<byte> output = new List<byte>();

        public Frame() { }

        public Frame(byte[] data)
        {
            this.data = data;
        }

        public int getInt(int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }

        public short getShort(int at)
        {
            return (short)((data[at] << 8) | data[at + 1]);
        }

        public long getLong()
        {
            long v = ((long)(uint)getInt(position) << 32) | (uint)getInt(position + 4);
            position += 8;
            return v;
        }

        public string getClientString()
        {
            int count = getShort(position);
            string text = Encoding.UTF8.GetString(data, position + 2, count);
            position += 2 + count;
            return text;
        }

        public void put(sbyte b)
        {
            output.Add((byte)b);
        }

        public void putInt(int v)
        {
            for (int shift = 24; shift >= 0; shift -= 8) output.Add((byte)(v >> shift));
        }

        public void putLong(long v)
        {
            for (int shift = 56; shift >= 0; shift -= 8) output.Add((byte)(v >> shift));
        }

        public void putString(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            output.Add((byte)(bytes.Length >> 8));
            output.Add((byte)bytes.Length);
            output.AddRange(bytes);
        }

        public byte[] toFrame(short opCode)
        {
            List<byte> frame = new List<byte> { 0x55, 0x41 };
            int length = output.Count + 8;
            for (int shift = 24; shift >= 0; shift -= 8) frame.Add((byte)(length >> shift));
            frame.Add((byte)(opCode >> 8));
            frame.Add((byte)opCode);
            frame.AddRange(output);
            return frame.ToArray();
        }
    }
}
