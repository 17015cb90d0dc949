/*
 * getNetWorkTime starts askNetWorkTime, which waits for a WWW request to timeUrl and parses the
 * trimmed body as a long. AboutTimeParameter turns that number into UTC ticks, and succeed
 * receives them converted to local time; a request error or an unparsable body goes to fail
 * instead.
 */
using UnityEngine;
using System;
using System.Collections;

public class CheckNetWorkTime : MonoBehaviour
{
    public delegate void SucceedEvent(long ticks);
    public delegate void FailEvent(string error);

    //成功时给本地时间的 C# Ticks
    public SucceedEvent succeed;
    public FailEvent fail;

    //网络时间的地址，回答是 java 的毫秒数
    public static string timeUrl = Environment.GetEnvironmentVariable("GAME_TIME_URL") ?? "http://127.0.0.1:7002/";

    public void getNetWorkTime()
    {
        StartCoroutine(askNetWorkTime());
    }

    IEnumerator askNetWorkTime()
    {
        WWW www = new WWW(timeUrl);
        yield return www;

        long javaTime;
        if (!string.IsNullOrEmpty(www.error) || !long.TryParse(www.text.Trim(), out javaTime))
        {
            Debug.Log("network time error : " + www.error);
            // fail gets the body itself when the request worked but parsing did not.
            if (fail != null) fail(string.IsNullOrEmpty(www.error) ? www.text : www.error);
            yield break;
        }

        long utcTicks = AboutTimeParameter.getTicksJavaToCsharp(javaTime);
        succeed(new DateTime(utcTicks, DateTimeKind.Utc).ToLocalTime().Ticks);
    }
}
