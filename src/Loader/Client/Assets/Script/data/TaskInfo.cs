/// <summary>
/// Holds the daily task reply from getTaskInfo. After VersionResult come UserId, DayIndex, TaskSize
/// and then TaskSize TaskAll records. Task is null when TaskSize is 0 or when VersionResult is not
/// 1.
/// </summary>
public class TaskInfo
{
    private sbyte versionResult;
    private long userId;
    private int dayIndex;
    private int taskSize;
    private TaskAll[] task;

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

    public int DayIndex
    {
        get { return dayIndex; }
        set { dayIndex = value; }
    }

    public int TaskSize
    {
        get { return taskSize; }
        set { taskSize = value; }
    }

    public TaskAll[] Task
    {
        get { return task; }
        set { task = value; }
    }
    #endregion
}

public class TaskAll
{
    public int dayIndex;
    public long taskId;
    public sbyte finished;
    public long startTime;

    /// <summary>
    /// The parameter order matches the record's wire order; getTaskInfo relies on this by passing
    /// its reads directly as constructor arguments.
    /// </summary>
    public TaskAll(int di,long ti,sbyte fd,long st)
    {
        dayIndex = di;
        taskId = ti;
        finished = fd;
        startTime = st;
    }
}
