/*
 * Holds the sign-in reply filled by MessageReceive.getSignInfo and passed to
 * SocketClass.signEvent. After VersionResult, the properties are set in the wire order UserId,
 * SignResult, LastSignTimes, ContinuouSignTimes, TotalSignTimes, TotalTimes30. All of them stay
 * zero unless VersionResult is 1.
 */
using System;

/// <summary>
/// With using System, Object here is System.Object, which every class already derives from.
/// </summary>
public class SignInfo : Object
{
    #region 私有变量

    private sbyte versionResult;
    private long userId;
    private sbyte signResult;
    private long lastSignTimes;
    private int continuouSignTimes;
    private int totalSignTimes;
    private int totalTimes30;

    #endregion

    #region Get/Set的代码

    public sbyte VersionResult
    {
        get { return versionResult; }
        set { versionResult = value; }
    }

    public long UserId
    {
        get { return userId; }
        set { userId = value; }
    }

    public sbyte SignResult
    {
        get { return signResult; }
        set { signResult = value; }
    }

    public long LastSignTimes
    {
        get { return lastSignTimes; }
        set { lastSignTimes = value; }
    }

    public int ContinuouSignTimes
    {
        get { return continuouSignTimes; }
        set { continuouSignTimes = value; }
    }

    public int TotalSignTimes
    {
        get { return totalSignTimes; }
        set { totalSignTimes = value; }
    }

    public int TotalTimes30
    {
        get { return totalTimes30; }
        set { totalTimes30 = value; }
    }
    #endregion
}
