/*
 * Declares two static NotificationMessage overloads, one taking an hour of the day and one a
 * DateTime, each with a daily-repeat flag. It also declares a component whose Awake calls
 * CleanNotification when the component loads, and an OnApplicationPause handler.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 本地推送
/// </summary>
public class LocalPush : MonoBehaviour
{

    /// <param name="message">推送消息</param>
    /// <param name="hour">执行推送时间段(eg·:9点发送)</param>
    /// <param name="isRepeatDay">是否重复推送，ture为允许每日推送</param>
    public static void NotificationMessage(string message, int hour, bool isRepeatDay)
    {
    }

    /// <param name="message">推送消息</param>
    /// <param name="newDate">需要推送的自定义时间(eg·：System.DateTime.Now.AddSeconds(时间)</param>
    /// <param name="isRepeatDay">是否重复推送，ture为允许每日推送</param>
    public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay)
    {
    }

    private void Awake()
    {
        CleanNotification();
    }

    private void OnApplicationPause(bool paused)
    {
    }

    private void CleanNotification()
    {
    }
}
