/*
 * Holds the game server's settings for the test run and helpers to run the engine without Play.
 * The module initializer picks two free loopback ports and sets the variables before any test
 * starts the game, so each later start reads them. start runs the server on those ports; runUntil
 * steps the engine until a condition holds or time runs out. ServerJobs checks network time and
 * the failure messages shown with no server running.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

// The game server stand-in on free ports of 127.0.0.1; the game's settings point at it for the whole test run.
public static class TestServer
{
    static int port, timePort;

    /// <summary>
    /// Runs once when the test assembly loads, before any test.
    /// </summary>
    [ModuleInitializer]
    internal static void pointTheGameAtIt()
    {
        port = freePort();
        timePort = freePort();
        Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", port.ToString());
        Environment.SetEnvironmentVariable("GAME_TIME_URL", "http://127.0.0.1:" + timePort + "/");
    }

    static int freePort()
    {
        // Port 0 lets the OS pick a free port; the listener is stopped so the server can bind it
        // later.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    public static GameServer.Server start()
    {
        GameServer.Server s = new GameServer.Server(port, timePort, AppContext.BaseDirectory);
        s.start();
        return s;
    }

    // A fresh engine and an empty PlayerPrefs file.
    public static void freshGame()
    {
        // Unlike Play.fresh, this loads no scene; only the engine is reset on a new prefs file.
        Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"));
        Engine.Reset();
    }

    // Runs frames until the answer is there (or the seconds have passed).
    public static void runUntil(Func<bool> done, double seconds = 10)
    {
        // Returns silently on timeout, so callers assert after the call.
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Engine.Step();
            Thread.Sleep(5);
        }
    }
}

public class ServerJobs
{
    [Fact]
    public void networkTimeComesAsLocalTicksAndFailsWithNoServer()
    {
        TestServer.freshGame();
        CheckNetWorkTime cnwt = new GameObject("DontDestroyObj").AddComponent<CheckNetWorkTime>();
        long ticks = 0;
        string error = null;
        cnwt.succeed = t => ticks = t;
        cnwt.fail = e => error = e;

        GameServer.Server server = TestServer.start();
        try
        {
            cnwt.getNetWorkTime();
            // The server is stopped in finally even if the wait ends by timeout.
            TestServer.runUntil(() => ticks != 0);
        }
        finally { server.stop(); }
        // The network time, converted to local ticks, must fall within the last five seconds of
        // the local clock.
        Assert.InRange(new TimeSpan(ticks - DateTime.Now.Ticks).TotalSeconds, -5, 0);
        Assert.Null(error);

        ticks = 0;
        // With the server stopped, the same request ends in fail and never sets ticks.
        cnwt.getNetWorkTime();
        TestServer.runUntil(() => error != null);
        Assert.NotNull(error);
        Assert.Equal(0, ticks);
    }

    static T screen<T>(string name) where T : MonoBehaviour
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Fills the fields that send uses: connection, input, prompt label and reward object.
    /// </summary>
    static RewardCode rewardCode(ConnectServer cs)
    {
        RewardCode rc = screen<RewardCode>("RewardCode");
        rc.connectServer = cs;
        rc.uiInput = screen<UIInput>("uiInput");
        rc.promptionLabel = screen<UILabel>("promptionLabel");
        rc.rewardG = new GameObject("rewardG");
        return rc;
    }

    static string redeem(RewardCode rc, string code)
    {
        rc.uiInput.value = code;
        rc.send();
        // Waits until the prompt differs from whatever send first put there, then returns the
        // final text.
        string waiting = rc.promptionLabel.text;
        TestServer.runUntil(() => rc.promptionLabel.text != waiting);
        return rc.promptionLabel.text;
    }

    [Fact]
    public void withNoServerEachScreenGetsItsFailure()
    {
        TestServer.freshGame();
        string fail = "连接服务器失败，请稍后再试......";
        ConnectServer cs = screen<ConnectServer>("GlobelUICtrl");

        Assert.Equal("兑换失败 ：" + fail, redeem(rewardCode(cs), "CATCOIN100"));

        SevenTask st = screen<SevenTask>("SevenTask");
        st.connectServer = cs;
        st.promptionLabel = screen<UILabel>("promptionLabel");
        st.toConnectTask();
        TestServer.runUntil(() => st.promptionLabel.text == fail);
        Assert.Equal(fail, st.promptionLabel.text);

        // Waits for the old failure text to clear, so the next wait sees a new failure rather than
        // the earlier one.
        TestServer.runUntil(() => st.promptionLabel.text == string.Empty);
        st.toConnectTaskToday(1, null);
        TestServer.runUntil(() => st.promptionLabel.text == fail);
        Assert.Equal(fail, st.promptionLabel.text);
    }
}
