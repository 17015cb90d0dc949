/*
 * Holds the three header fields that start every frame: the two-byte mark, the length and the
 * operation code. MessageReceive reads the same header straight from the buffer and does not use
 * this type.
 */
using Debug = UnityEngine.Debug;

public class BaseInfo
{

    #region 私有变量

    private byte[] head;
    private int length;
    private short opCode;
    #endregion

    #region Get/Set的代码
    public byte[] Head
    {
        get { return head; }
        set { head = value; }
    }

    public int Length
    {
        get { return length; }
        set { length = value; }
    }

    public short OpCode
    {
        get { return opCode; }
        set { opCode = value; }
    } 
    #endregion

}
