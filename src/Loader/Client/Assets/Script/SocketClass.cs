/*
 * Runs one request–reply exchange with the game server over a blocking TCP socket and reports the
 * outcome through delegate callbacks. A caller chooses the step with an init overload, which
 * stores the request fields and a ConnectType, then calls run, which dispatches on that type.
 * Connect must run first on the same instance, because every request method reads clientSocket.
 * Each request sends a frame built by MessageSend, collects the reply into the static result
 * array, parses it with MessageReceive, then closes the socket, so the next request needs a new
 * Connect. The matching delegate receives the parsed object, or null when no reply was read.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>  
/// Socket通讯类  
/// </summary>  
public class SocketClass
{

    private Socket clientSocket;

    //定义一个连接委托  
    public delegate void ConnectEvent(bool isConnectSuccess,string msg);
    /// <summary>
    /// Connect invokes this without a null check, so it must be assigned before a CONNECT run; the
    /// same holds for each request delegate below.
    /// </summary>
    public ConnectEvent connectEvent;

    #region 登录界面使用
    public delegate void SignEvent(SignInfo signInfo);
    public SignEvent signEvent;
    #endregion

    #region 邀请码
    public delegate void CodeEvent(CodeInfo codeInfo);
    public CodeEvent codeEvent;
    #endregion

    #region 当日任务
    public delegate void TaskEvent(TaskInfo taskInfo);
    public TaskEvent taskEvent;
    #endregion

    #region 今日任务
    public delegate void TaskTodayEvent(TaskTodayInfo taskTodayInfo);
    public TaskTodayEvent taskTodayEvent;
    #endregion

    #region 公告信息
    public delegate void AnnouncementEvent(AnnouncementInfo announ);
    public AnnouncementEvent announcementEvent;
    #endregion

    #region 传输声明
    private ConnectType connectType;

    /// <summary>
    /// version and actorFlag are sent by every request except the announcement; code is read only
    /// by setCode, and taskId only by setTaskToday.
    /// </summary>
    private string version;
    private string actorFlag;

    private string code;

    private long taskId;

    /// <summary>
    /// These are milliseconds, applied before each Send and Receive. A silent server makes Receive
    /// throw after 15 seconds; the request methods catch that and report it as no reply.
    /// </summary>
    private int sendTimeOut = 15000;
    private int receiveTimeOut = 15000;

    #endregion

    /// <summary>
    /// Host and port come from environment variables, with fixed defaults. A non-numeric
    /// GAME_SERVER_PORT makes int.Parse throw when the class is first initialised.
    /// </summary>
    private static String ipAddress = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "203.0.113.10";
    private static int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "7001");
    private static int timeoutMSec =  15000;

    /// <summary>
    /// This is static, so all instances share it. Connect resets it, and CallBackMethod sets it
    /// when the asynchronous connect finishes, whether or not the connect succeeded.
    /// </summary>
    private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
    /// <summary>
    /// A single static receive array of 204800 bytes shared by every instance, so requests must not
    /// run at the same time. Each receive writes from offset 0 over the previous reply.
    /// </summary>
    private static byte[] result = new byte[204800];

    //初始化
    public void init(ConnectType ct)
    {
        connectType = ct;
    }
    public void init(string version, string actorFlag, ConnectType ct)
    {
        this.version = version;
        this.actorFlag = actorFlag;
        connectType = ct;
    }
    public void init(string version, string actorFlag,long taskId, ConnectType ct)
    {
        this.version = version;
        this.actorFlag = actorFlag;
        this.taskId = taskId;
        connectType = ct;
    }
    public void init(string version, string actorFlag, string code, ConnectType ct)
    {
        this.version = version;
        this.actorFlag = actorFlag;
        this.code = code;
        connectType = ct;
    }

    /// <summary>
    /// A ConnectType with no case here does nothing. The chosen step runs on the caller's thread
    /// and blocks for up to the timeouts.
    /// </summary>
    public void run()
    {
        switch(connectType)
        {
            case ConnectType.CONNECT:
                Connect();
                break;
            case ConnectType.SIGN:
                signGame();
                break;
            case ConnectType.CODE:
                setCode();
                break;
            case ConnectType.TASK:
                setTask();
                break;
            case ConnectType.TASKTODAY:
                setTaskToday();
                break;
            case ConnectType.ANNOUNCEMENT:
                setAnnouncement();
                break;
        }
    }


    /// <summary>  
    /// 开始连接  
    /// </summary>  
    public void Connect()
    {
        TimeoutObject.Reset();
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        clientSocket.BeginConnect(ipAddress, port, new AsyncCallback(CallBackMethod), clientSocket);
        // WaitOne returns false after 15 seconds without a callback. Either way, the decision is
        // made from clientSocket.Connected below, so these log lines only inform.
        if (TimeoutObject.WaitOne(timeoutMSec, false))
        {
            Debug.Log("规定时间内有状态返回");
        }
        else
        {
            Debug.Log("规定时间内无状态返回");
        }

        if (!clientSocket.Connected)
        {
            Debug.Log("连接失败");
            // The failed socket is closed here, so a later request finds it not connected and
            // reports null.
            clientSocket.Close();
            connectEvent(false, "连接失败");
        }
        else
        {
            Debug.Log("连接成功");
            connectEvent(true, "连接成功");
        }
    }

    private static void CallBackMethod(IAsyncResult asyncresult)
    {
        TimeoutObject.Set();
    }

    //一条消息可能分几次到达：按消息头里的长度读完整条，没读完就断开算没收到
    private int receiveAll()
    {
        int len = 0;
        do
        {
            int n = clientSocket.Receive(result, len, result.Length - len, 0);
            if (n <= 0) return 0;
            len += n;
        } while (len < 6 || len < ((result[2] << 24) | (result[3] << 16) | (result[4] << 8) | result[5]));
        return len;
    }

    //登录游戏相关方法
    private void signGame()
    {
        Debug.Log("start Sign");
        SignInfo info = new SignInfo();
        MessageSend ms = new MessageSend();
        MessageReceive mr = new MessageReceive();
        bool isSuccess = false;
        if (clientSocket != null && clientSocket.Connected)
        {
            // The body is built first and then wrapped, because setInfoBase needs the body length.
            byte[] signData = ms.setInfoBase((short)OpCodeServerEnum.SGIN_SEND, ms.setSignInfo(version, actorFlag));

            clientSocket.SendTimeout = sendTimeOut;
            int sendLen = clientSocket.Send(signData); 
            Debug.Log("is send =="+sendLen);   

            clientSocket.ReceiveTimeout = receiveTimeOut;
            int receiveLen = 0;
            try
            {
                // A timeout or socket error is logged and leaves receiveLen at 0, which leads to
                // signEvent(null).
                receiveLen = receiveAll();
            }
            catch (Exception e)
            {
                Debug.Log("error : "+e.Message);
            }
            Debug.Log("is Receive ==" + receiveLen);   
            Debug.Log("receive length : "+receiveLen);

            if (receiveLen > 0)
            {
                // Any received bytes count as success, even when the operation code differs; in
                // that case the parser returns a SignInfo with default values rather than null.
                info = mr.getSignInfo(result);
                isSuccess = true;
            }
            // The socket is closed after every exchange, whether or not a reply arrived.
            ApplicationQuit();
        }
        else
        {
            // Without a connected socket, nothing is sent and the callback gets null.
            Debug.Log("clientSocket ------------------ error");
        }
        if (isSuccess)
        {
            signEvent(info);
        }
        else
        {
            signEvent(null);
        }
    }

    //提交邀请码
    private void setCode()
    {
        CodeInfo info = new CodeInfo();
        MessageSend ms = new MessageSend();
        MessageReceive mr = new MessageReceive();
        bool isSuccess = false;
        if (clientSocket != null && clientSocket.Connected)
        {
            // code comes from the init overload that takes a string code.
            byte[] codeData = ms.setInfoBase((short)OpCodeServerEnum.CODE_SEND, ms.setCodeInfo(version, actorFlag,code));
            clientSocket.SendTimeout = sendTimeOut;
            clientSocket.Send(codeData);

            clientSocket.ReceiveTimeout = receiveTimeOut;
            int receiveLen = 0;
            try
            {
                receiveLen = receiveAll();
            }
            catch (Exception e)
            {
                Debug.Log("error : " + e.Message);
            }
            Debug.Log("receive length : " + receiveLen);

            if (receiveLen > 0)
            {
                info = mr.getCodeInfo(result);
                isSuccess = true;
            }
            ApplicationQuit();
        }

        if (isSuccess)
        {
            codeEvent(info);
        }
        else
        {
            codeEvent(null);
        }
    }

    //获取任务
    private void setTask()
    {
        TaskInfo info = new TaskInfo();
        MessageSend ms = new MessageSend();
        MessageReceive mr = new MessageReceive();
        bool isSuccess = false;
        if (clientSocket != null && clientSocket.Connected)
        {
            byte[] taskData = ms.setInfoBase((short)OpCodeServerEnum.TASK_SEND, ms.setTaskInfo(version, actorFlag));
            clientSocket.SendTimeout = sendTimeOut;
            clientSocket.Send(taskData);

            clientSocket.ReceiveTimeout = receiveTimeOut;
            int receiveLen = 0;
            try
            {
                receiveLen = receiveAll();
            }
            catch (Exception e)
            {
                Debug.Log("error : " + e.Message);
            }
            Debug.Log("receive length : " + receiveLen);
            if (receiveLen > 0)
            {
                info = mr.getTaskInfo(result);
                isSuccess = true;
            }
            ApplicationQuit();
        }

        if (isSuccess)
        {
            taskEvent(info);
        }
        else
        {
            taskEvent(null);
        }
    }

    //提交今日任务
    private void setTaskToday()
    {
        Debug.Log("set task today");
        TaskTodayInfo info = new TaskTodayInfo();
        MessageSend ms = new MessageSend();
        MessageReceive mr = new MessageReceive();
        bool isSuccess = false;
        if (clientSocket != null && clientSocket.Connected)
        {
            // taskId comes from the init overload that takes a long.
            byte[] taskTodayData = ms.setInfoBase((short)OpCodeServerEnum.TASKTODAY_SEND, ms.setTaskTodayInfo(version, actorFlag,taskId));
            clientSocket.SendTimeout = sendTimeOut;
            clientSocket.Send(taskTodayData);

            clientSocket.ReceiveTimeout = receiveTimeOut;
            int receiveLen = 0;
            try
            {
                receiveLen = receiveAll();
            }
            catch (Exception e)
            {
                Debug.Log("error : " + e.Message);
            }
            Debug.Log("receive length : " + receiveLen);
            if (receiveLen > 0)
            {
                info = mr.getTaskTodayInfo(result);
                isSuccess = true;
            }
            ApplicationQuit();
        }

        if (isSuccess)
        {
            taskTodayEvent(info);
        }
        else
        {
            taskTodayEvent(null);
        }
    }

    //获取公告相关信息
    private void setAnnouncement()
    {
        Debug.Log("set announcement !");
        AnnouncementInfo info = new AnnouncementInfo();
        MessageSend ms = new MessageSend();
        MessageReceive mr = new MessageReceive();
        bool isSuccess = false;
        if (clientSocket != null && clientSocket.Connected)
        {
            // This frame is header only and uses neither version nor actorFlag.
            byte[] annData = ms.setAnnouncementInfo((short)OpCodeServerEnum.ANNOUNCEMENT_SEND);
            clientSocket.SendTimeout = sendTimeOut;
            clientSocket.Send(annData);

            clientSocket.ReceiveTimeout = receiveTimeOut;
            int receiveLen = 0;
            try
            {
                receiveLen = receiveAll();
            }
            catch (Exception e)
            {
                Debug.Log("error : " + e.Message);
            }
            Debug.Log("receive length : " + receiveLen);
            if (receiveLen > 0)
            {
                info = mr.getAnnouncementInfo(result);
                isSuccess = true;
            }

            ApplicationQuit();
        }
        if (isSuccess)
        {
            announcementEvent(info);
        }
        else
        {
            announcementEvent(null);
        }
    }

    /// <summary>  
    /// 关闭连接  
    /// </summary>  
    public void ApplicationQuit()
    {
        // Shutdown is called only on a connected socket, because Socket.Shutdown throws on one
        // that is not connected; Close runs whenever a socket exists.
        if (clientSocket != null && clientSocket.Connected)
        {
            clientSocket.Shutdown(SocketShutdown.Both);
        }
        if (clientSocket != null)
        {
            clientSocket.Close();
            Debug.Log("close socket !");
        }
    }
}
