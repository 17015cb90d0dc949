/// <summary>
/// Holds the reply to submitting today's task, filled by getTaskTodayInfo with UserId, TaskId,
/// DayIndex, Result and Failreason after VersionResult. These fields stay zero unless VersionResult
/// is 1.
/// </summary>
public class TaskTodayInfo
{
    private sbyte versionResult;
    private long userId;
    private long taskId;
    private int dayIndex;
    private sbyte result;
    private int failreason;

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

    public long TaskId
    {
        get { return taskId; }
        set { taskId = value; }
    }

    public int DayIndex
    {
        get { return dayIndex; }
        set { dayIndex = value; }
    }

    public sbyte Result
    {
        get { return result; }
        set { result = value; }
    }

    public int Failreason
    {
        get { return failreason; }
        set { failreason = value; }
    }
    #endregion
}
