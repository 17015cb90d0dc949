/*
 * Delegate signatures for callbacks; each handler receives one value: an info object, a success
 * flag with text, an error string, a long, or nothing.
 */
using UnityEngine;

public delegate void AdativeDelegate();
public delegate void AnnouncementEvent(AnnouncementInfo text);
public delegate void CodeEvent(CodeInfo ci);
public delegate void ConnectEvent(bool isSuccessfull, string text);
public delegate void FailEvent(string error);
public delegate void SignEvent(SignInfo si);
public delegate void SucceedEvent(long timelong);
public delegate void TaskEvent(TaskInfo ti);
public delegate void TaskTodayEvent(TaskTodayInfo tti);
