/*
 * Drives a weekly task panel. toConnectTask reuses a task string cached in GlobeData_UI when its
 * stored hour stamp equals the current hour. Otherwise it asks ConnectServer, which calls back
 * succeedTask or failTask. The string is parsed into TaskIDAndState pairs for the UI controller.
 * toConnectTaskToday sends a per-task request answered by succeedTaskToday or failTaskToday, and
 * the isSending flag blocks overlapping requests.
 */
using UnityEngine;
using System.Collections;

public class SevenTask : MonoBehaviour
{
    public ConnectServer connectServer;
    public UILabel promptionLabel;
    [HideInInspector]
    public int dayIndex;
    /// <summary>
    /// Set when a request starts and cleared by every callback and by breakConnect; while it is
    /// set, further connect calls return with no prompt.
    /// </summary>
    bool isSending = false;

    float time_promption = 1.0f;
    string string_wait = "请等待......";
    string string_checkInternet = "请检查网络......";

    /// <summary>
    /// Captured once when the component is constructed, not looked up on each call.
    /// </summary>
    GlobeData_UI gdu = GlobeData_UI.GetInstance;

    public void toConnectTask()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log(string_checkInternet);
            StartCoroutine(startPromptingOnce(string_checkInternet));
            return;
        }

        if (isSending)
        {
            return;
        }

        startPromptionForever(string_wait);
        isSending = true;

        if (gdu.hasKey(ConnectServer.key_task_id) && gdu.hasKey(ConnectServer.key_task_oldTime))
        {
            System.DateTime dt = System.DateTime.Now;
            // The stamp goes down to the hour, so a value stored at 14:05 matches only until 14:59
            // of the same day.
            string nowDate = dt.ToString("yyyy-MM-dd-HH");

            if (nowDate == gdu.getString(ConnectServer.key_task_oldTime))
            {
                Debug.Log(" ---------------------- it is today task !");

                dayIndex = gdu.getInt(ConnectServer.key_dayIndex, 1);
                // A missing key yields the default 1, and a stored zero or negative value is also
                // forced to 1.
                if (dayIndex <= 0) dayIndex = 1;

                succeedTask(gdu.getString(ConnectServer.key_task_id));
                isSending = false;
                return;
            }
        }

        connectServer.connectTask(this);
    }

    public void succeedTask(string state)
    {
        isSending = false;
        promptionLabel.gameObject.SetActive(false);
        showUI(getTasks(state));
    }

    public void failTask(string failText, string state)
    {
        isSending = false;
        Debug.Log("fail : " + failText);

        StartCoroutine(startPromptingOnce(failText));
    }

    TaskIDAndState[] getTasks(string state)
    {

        Debug.Log("state : " + state);

        // An empty string means no tasks, and showUI turns the null into a prompt.
        if (state == string.Empty) return null;

        // Expects id,complete pairs joined by '|'; for example "5,1|6,0" gives (5,1) and (6,0). A
        // pair without a comma or with non-numeric text throws here.
        string[] taskStateStr = state.Split('|');
        int len = taskStateStr.Length;
        TaskIDAndState[] tIS = new TaskIDAndState[len];

        for (int i = 0; i < len; i++)
        {
            string[] aStr = taskStateStr[i].Split(',');
            tIS[i] = new TaskIDAndState(long.Parse(aStr[0]), int.Parse(aStr[1]));
        }

        return tIS;
    }

    void showUI(TaskIDAndState[] tIS)
    {
        if (tIS == null)
        {
            Debug.Log("the task is null ! ");
            StartCoroutine(startPromptingOnce("无任务！"));
            return;
        }

        GlobeData_UI.GetInstance.UICtrl.showTheWeekTask(this, tIS);
    }

    public void toConnectTaskToday(long id, SetTheShopDataInItems ssdi)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log(string_checkInternet);
            StartCoroutine(startPromptingOnce(string_checkInternet));
            return;
        }

        if (isSending)
        {
            return;
        }

        startPromptionForever(string_wait);
        isSending = true;

        connectServer.connectTaskToday(this, id, ssdi);
    }

    public void succeedTaskToday(SetTheShopDataInItems ssdi)
    {
        // Removing the hour stamp makes the next toConnectTask miss the cache and fetch fresh task
        // states from the server.
        gdu.deleteKey(ConnectServer.key_task_oldTime);

        isSending = false;

        Debug.Log("succed today task !");
        // Empty text hides the label and also cancels any pending timed prompt.
        startPromptionForever(string.Empty);
        ssdi.succeed();
    }

    public void failTaskToday(string failText)
    {
        isSending = false;
        Debug.Log("fail today task: " + failText);
        StartCoroutine(startPromptingOnce(failText));
    }

    public void breakConnect()
    {
        isSending = false;
        promptionLabel.gameObject.SetActive(false);
        promptionLabel.text = string.Empty;
        connectServer.breakOutConnect();
    }

    IEnumerator startPromptingOnce(string text)
    {

        // Without an assigned label there is nothing to show, so the prompt ends at once.
        if (promptionLabel == null) yield break;

        promptionLabel.text = text;
        promptionLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(time_promption);
        promptionLabel.text = string.Empty;
        promptionLabel.gameObject.SetActive(false);
    }

    void startPromptionForever(string text)
    {
        if (promptionLabel == null)
            return;

        // Empty text hides the label instead of showing a blank box.
        if (text != string.Empty) promptionLabel.gameObject.SetActive(true);
        else promptionLabel.gameObject.SetActive(false);

        StopAllCoroutines();
        promptionLabel.text = text;
    }

}

/// <summary>
/// Pairs a task id with the completion value parsed from the task string.
/// </summary>
public class TaskIDAndState
{
    public long id;
    public int complete;

    public TaskIDAndState(long id, int complete)
    {
        this.id = id;
        this.complete = complete;
    }

}
