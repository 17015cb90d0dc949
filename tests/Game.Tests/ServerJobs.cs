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
        Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"));
        Engine.Reset();
    }

    // Runs frames until the answer is there (or 10 s have passed).
    public static void runUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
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
            TestServer.runUntil(() => ticks != 0);
        }
        finally { server.stop(); }
        Assert.InRange(new TimeSpan(ticks - DateTime.Now.Ticks).TotalSeconds, -5, 0);
        Assert.Null(error);

        ticks = 0;
        cnwt.getNetWorkTime();
        TestServer.runUntil(() => error != null);
        Assert.Equal(0, ticks);
    }
}
