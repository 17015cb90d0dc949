/*
 * A byte queue used both to build outgoing frames and to read incoming ones. Put methods append to
 * the back and get methods remove from the front, so values must be read in the order they were
 * written. Multi-byte numbers are big-endian, and strings are a two-byte length followed by UTF-8
 * bytes. Reading from an empty queue makes Queue.Dequeue throw InvalidOperationException, which is
 * what a short reply produces in the parsers. getBuffer copies the current contents without
 * consuming them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

public class IoBuffer
{
    public Queue<byte> queue = null;
    /// <summary>
    /// Each instance holds its own copy of the two-byte frame mark, which setInfoBase and
    /// setAnnouncementInfo write first.
    /// </summary>
    public byte[] MAGIC_NUM = new byte[] { 0x55, 0x41 };//数组初始化

    #region 构造函数及析构函数
    public IoBuffer()
    {
        queue = new Queue<byte>();
    }

    public IoBuffer(byte[] buffer)
    {
        queue = new Queue<byte>(buffer);
    }

    /// <summary>
    /// The finalizer only clears the queue.
    /// </summary>
    ~IoBuffer()
    {
        release();
    }
    #endregion


    #region private methods:
    private void add(byte data)
    {
        queue.Enqueue(data);
    }
    private byte dequeue()
    {
        return queue.Dequeue();
    }

    #endregion

    #region 方法
    #region 添加方法
    public void put(byte btemp) 
    {
        add(btemp);
    }
    public void putBoolean(bool btemp){
        // getBoolean treats only 1 as true; any other byte reads as false.
        add((byte) (btemp ? 1:0));
    }
    public void putBytes(byte[] bArr){
        if(null!=bArr && bArr.Length!=0){
            for(int i=0;i<bArr.Length;i++){
                add(bArr[i]);
            }
        }
    }
    public void putShort(short s)
    {
        putShort((int)s);
    }
    /// <summary>
    /// Only the low 16 bits are written, high byte first, so 0x1234 becomes 12 34.
    /// </summary>
    public void putShort(int i)
    {
        add((byte)((i >> 8) & 0xFF));
        add((byte)(i & 0xFF));
    }
    public void putInt(int i){
		add((byte)((i >> 24) & 0xFF));
		add((byte)((i >> 16) & 0xFF));
        add((byte)((i >> 8) & 0xFF));
        add((byte)(i & 0xFF));
   	}
    public void write(byte[] s){
        for (int i = 0; i < s.Length; i++)
        {
            add(s[i]);
        }
    }
    public void AddIoBuffer(IoBuffer ioBuffer) {
        write(ioBuffer.getBuffer());
    }

    public void putLong(long v) {
        byte[] writeBuffer = new byte[8];
        writeBuffer[0] = (byte)(v >> 56);
        writeBuffer[1] = (byte)(v >> 48);
        writeBuffer[2] = (byte)(v >> 40);
        writeBuffer[3] = (byte)(v >> 32);
        writeBuffer[4] = (byte)(v >> 24);
        writeBuffer[5] = (byte)(v >> 16);
        writeBuffer[6] = (byte)(v >> 8);
        writeBuffer[7] = (byte)(v >> 0); 
        write(writeBuffer);
        
    }
    public long getLong() {
        sbyte[] readBuffer = new sbyte[8];
        for (int i = 0; i < readBuffer.Length; i++)
        {
            readBuffer[i] = get();
        }
        // The top byte keeps its sign, so a negative long is rebuilt correctly; the other bytes
        // are masked with 255 to undo sbyte sign extension. For example, FF FF FF FF FF FF FF FE
        // gives -2.
        return (((long)readBuffer[0] << 56) +
            ((long)(readBuffer[1] & 255) << 48) +
            ((long)(readBuffer[2] & 255) << 40) +
            ((long)(readBuffer[3] & 255) << 32) +
            ((long)(readBuffer[4] & 255) << 24) +
            ((readBuffer[5] & 255) << 16) +
            ((readBuffer[6] & 255) << 8) +
            ((readBuffer[7] & 255) << 0));
    }
    public void putString(String str)
    {
        // The prefix is the UTF-8 byte count, not the character count: "中" is 3 bytes, so it is
        // written as 00 03 followed by those three bytes.
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        putShort((short)bytes.Length);
        write(bytes);
    }
    #endregion

    #region 获取信息
    public sbyte get() {
        return (sbyte)dequeue();
    }
    public bool getBoolean() {
        byte btemp = dequeue();
        return btemp == 1 ? true : false;
    }
    public sbyte[] getBytes(int len){
        sbyte[] btemp = new sbyte[len];
        for(int i=0;i<len;i++){
            btemp[i] = get();
        }
        return btemp;
    }

    public short getShort()
    {
        short s = 0;
        // Each step shifts the value left 8 bits and ORs in the next byte, so bytes 01 02 read as
        // 258.
        for (int i = (2 - 1); i >= 0; --i)
        {
            s <<= 8;
            s |= (short)(dequeue() & 0xFF);
        }
        return s;
    }
    public int getInt(){
        int i = 0;
        for (int loop = (4 - 1); loop >= 0; --loop)
        {
            i <<= 8;
            // dequeue returns an unsigned byte, so no mask is needed here; bytes 00 00 01 02 give
            // 258.
            i |= dequeue();
        }
        return i;
    }

    public String getString()
    {
        short length = getShort();
        byte[] buf = new byte[length];
        for (Int16 i = 0; i < length; i++) {
            buf[i] = dequeue();
        }
        return System.Text.Encoding.UTF8.GetString(buf);
    }
    #endregion

    public void release() {
        queue.Clear();
    }

    public byte[] getBuffer()
    {
        return queue.ToArray();
    }
    #endregion

}
