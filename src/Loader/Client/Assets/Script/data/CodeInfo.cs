/// <summary>
/// Holds the reply to submitting an invitation code, filled by MessageReceive.getCodeInfo. UserId,
/// CodeResult, ItemId and ItemCount are set in that wire order, only when VersionResult is 1;
/// otherwise they keep their zero defaults.
/// </summary>
public class CodeInfo
{
    private sbyte versionResult;
    private long userId;
    private sbyte codeResult;
    private long itemId;
    private int itemCount;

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

    public sbyte CodeResult
    {
        get { return codeResult; }
        set { codeResult = value; }
    }

    public long ItemId
    {
        get { return itemId; }
        set { itemId = value; }
    }

    public int ItemCount
    {
        get { return itemCount; }
        set { itemCount = value; }
    }
    #endregion

}
