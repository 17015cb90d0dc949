/*
 * Sends sign-in, redeem-code, task, task-claim and announcement requests to the server and hands
 * each reply back to the UI object that asked. Each connect method builds and inits a SocketClass,
 * attaches a reply handler, then calls send, which connects on a background thread under
 * socketLock and runs the request once connected. Replies and failures are wrapped as actions,
 * queued by handBack, and executed on the main thread in Update. A counter stamped on each request
 * lets breakOutConnect discard replies still on their way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class ConnectServer : MonoBehaviour
{
    public static string version = "1.0";
    public static string key_task_id = "key_task_id";
    public static string key_task_oldTime = "key_task_oldTime";
    public static string key_dayIndex = "key_dayIndex";
    static string key_actorFlag = "key_actorFlag";

    //SocketClass 的超时事件和接收缓冲是静态的：一次只连一个
    static object socketLock = new object();

    string string_failConnect = "连接服务器失败，请稍后再试......";
    string string_oldVersion = "版本过旧，请更新游戏！";
    string string_hadSign = "今天已经签到过了！";
    string string_wrongCode = "兑换码无效";
    string string_usedCode = "兑换码已使用过";
    string[] string_taskFails = { "", "任务不存在", "任务还未开启", "奖励已领取过" };

    GlobeData_UI gdu = GlobeData_UI.GetInstance;

    //子线程收到的结果，在主线程的 Update 里交给界面
    Queue<Action> answers = new Queue<Action>();
    int connectIndex;

    /// <summary>
    /// Drains the whole queue each frame; the lock is held only while dequeuing, so an answer runs
    /// unlocked and may start a new request without blocking on answers.
    /// </summary>
    void Update()
    {
        while (true)
        {
            Action answer;
            lock (answers)
            {
                if (answers.Count == 0) return;
                answer = answers.Dequeue();
            }
            answer();
        }
    }

    /// <summary>
    /// Raising the counter makes every request started before this call fail the index check in
    /// handBack, and clearing drops answers already queued, so neither reaches the UI.
    /// </summary>
    public void breakOutConnect()
    {
        lock (answers)
        {
            connectIndex++;
            answers.Clear();
        }
    }

    /// <summary>
    /// Created once as a 32-hex-digit GUID without hyphens and stored, so every later request sends
    /// the same flag.
    /// </summary>
    string getActorFlag()
    {
        if (!gdu.hasKey(key_actorFlag))
            gdu.setString(key_actorFlag, Guid.NewGuid().ToString("N"));
        return gdu.getString(key_actorFlag);
    }

    int getConnectIndex()
    {
        lock (answers) return connectIndex;
    }

    /// <summary>
    /// A reply whose captured index no longer equals connectIndex is dropped without any callback.
    /// </summary>
    void handBack(int index, Action answer)
    {
        lock (answers)
        {
            if (index == connectIndex) answers.Enqueue(answer);
        }
    }

    //连接成功后发送 sc 已 init 的请求，全在子线程里
    void send(SocketClass sc, int index, Action fail)
    {
        // A successful connect runs the request; a reported failure goes to fail, and exceptions
        // thrown by Connect itself are caught below and also end in fail.
        sc.connectEvent = (isConnectSuccess, msg) =>
        {
            if (isConnectSuccess) sc.run();
            else handBack(index, fail);
        };
        new Thread(() =>
        {
            lock (socketLock)
            {
                try
                {
                    sc.Connect();
                }
                catch (Exception e)
                {
                    Debug.Log("connect error : " + e.Message);
                    sc.ApplicationQuit();
                    handBack(index, fail);
                }
            }
        }) { IsBackground = true }.Start();
    }

    public void connectSign(RewardInEveryDayCtrl rei)
    {
        // The index is read before the request starts, so a breakOutConnect during it invalidates
        // this reply.
        int index = getConnectIndex();
        SocketClass sc = new SocketClass();
        sc.init(version, getActorFlag(), ConnectType.SIGN);
        sc.signEvent = info => handBack(index, () =>
        {
            if (info == null) rei.showFailLabe(string_failConnect, true);
            else if (info.VersionResult != 1) rei.showFailLabe(string_oldVersion, true);
            else if (info.SignResult != 1) rei.showFailLabe(string_hadSign, true);
            else rei.getTheReward(info);
        });
        send(sc, index, () => rei.showFailLabe(string_failConnect, true));
    }

    public void connectCode(string code, RewardCode rc)
    {
        int index = getConnectIndex();
        SocketClass sc = new SocketClass();
        sc.init(version, getActorFlag(), code, ConnectType.CODE);
        sc.codeEvent = info => handBack(index, () =>
        {
            if (info == null) rc.sendFail(string_failConnect);
            else if (info.VersionResult != 1) rc.sendFail(string_oldVersion);
            else if (info.CodeResult == 1) rc.sendSucceed(info.ItemId, info.ItemCount);
            else rc.sendFail(info.CodeResult == 2 ? string_usedCode : string_wrongCode);
        });
        send(sc, index, () => rc.sendFail(string_failConnect));
    }

    public void connectTask(SevenTask st)
    {
        int index = getConnectIndex();
        SocketClass sc = new SocketClass();
        sc.init(version, getActorFlag(), ConnectType.TASK);
        sc.taskEvent = info => handBack(index, () =>
        {
            if (info == null) st.failTask(string_failConnect, string.Empty);
            else if (info.VersionResult != 1) st.failTask(string_oldVersion, string.Empty);
            else succeedTask(st, info);
        });
        send(sc, index, () => st.failTask(string_failConnect, string.Empty));
    }

    //任务状态记成 "id,是否领取|id,是否领取|..."，本小时内再打开时直接用
    void succeedTask(SevenTask st, TaskInfo info)
    {
        // With tasks 5 and 7 the string becomes "5,a|7,b", where a and b are each task's finished
        // value; with TaskSize 0 an empty string is stored.
        string state = string.Empty;
        for (int i = 0; i < info.TaskSize; i++)
        {
            state += (i == 0 ? "" : "|") + info.Task[i].taskId + "," + info.Task[i].finished;
        }
        gdu.setString(key_task_id, state);
        // The stamp only goes down to the hour, so any time within the same hour produces the same
        // string.
        gdu.setString(key_task_oldTime, DateTime.Now.ToString("yyyy-MM-dd-HH"));
        gdu.setInt(key_dayIndex, info.DayIndex);
        st.dayIndex = info.DayIndex;
        st.succeedTask(state);
    }

    public void connectTaskToday(SevenTask st, long taskId, SetTheShopDataInItems ssdi)
    {
        int index = getConnectIndex();
        SocketClass sc = new SocketClass();
        sc.init(version, getActorFlag(), taskId, ConnectType.TASKTODAY);
        sc.taskTodayEvent = info => handBack(index, () =>
        {
            if (info == null) st.failTaskToday(string_failConnect);
            else if (info.VersionResult != 1) st.failTaskToday(string_oldVersion);
            else if (info.Result == 1) st.succeedTaskToday(ssdi);
            else st.failTaskToday(info.Failreason > 0 && info.Failreason < string_taskFails.Length ? string_taskFails[info.Failreason] : string_failConnect);
        });
        send(sc, index, () => st.failTaskToday(string_failConnect));
    }

    //公告里的三个开关交给 CheckIsOpenThing；连不上时开关保持关闭
    public void connectAnnouncement(CheckIsOpenThing cio)
    {
        int index = getConnectIndex();
        SocketClass sc = new SocketClass();
        // Unlike the other requests, no version or actor flag is sent.
        sc.init(ConnectType.ANNOUNCEMENT);
        sc.announcementEvent = info => handBack(index, () =>
        {
            if (info != null) cio.setSwitchs(info.switchs);
        });
        // Failure is only logged; cio receives no call.
        send(sc, index, () => Debug.Log("announcement : " + string_failConnect));
    }
}
