// Stands in for the game server: listens on 127.0.0.1 and answers SocketClass's requests (sign-in 104/105,
// reward code 106/107, task list 112/113, today's task 114/115, announcement 116/117), one request a
// connection, and the network time over HTTP (the current Java milliseconds as plain text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public static string version = "1.0";

        TcpListener listener;
        HttpListener timeListener;
        Dictionary<string, int> codes = new Dictionary<string, int>();
        sbyte[] switchs = new sbyte[3];
        List<string> announcements = new List<string>();
        long announcementTime;
        Players players = new Players();
        // how far this server's clock runs from the machine's (a test moves it to let days pass)
        public TimeSpan shift;
        // how long it takes to answer (to close a window while its request is pending)
        public TimeSpan delay;
        // how long it waits between a reply's header and the rest (a reply that comes in two pieces)
        public TimeSpan split;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 7001;
            int timePort = args.Length > 1 ? int.Parse(args[1]) : 7002;
            Server server = new Server(port, timePort, AppContext.BaseDirectory);
            server.start();
            Console.WriteLine("game server on 127.0.0.1:" + port + ", time on http://127.0.0.1:" + timePort + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(int port, int timePort, string dataFolder)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(dataFolder, "codes.txt")))
            {
                string[] parts = line.Split(' ');
                if (!line.StartsWith("#") && parts.Length == 2) codes[parts[0]] = int.Parse(parts[1]);
            }
            string announcementFile = Path.Combine(dataFolder, "announcement.txt");
            announcementTime = new DateTimeOffset(File.GetLastWriteTimeUtc(announcementFile)).ToUnixTimeMilliseconds();
            List<string> lines = new List<string>();
            foreach (string line in File.ReadAllLines(announcementFile))
                if (!line.StartsWith("#") && line.Trim() != string.Empty) lines.Add(line);
            string[] switchTexts = lines[0].Split(' ');
            for (int i = 0; i < switchs.Length; i++) switchs[i] = sbyte.Parse(switchTexts[i]);
            announcements = lines.GetRange(1, lines.Count - 1);
            listener = new TcpListener(IPAddress.Loopback, port);
            timeListener = new HttpListener();
            timeListener.Prefixes.Add("http://127.0.0.1:" + timePort + "/");
        }

        public void start()
        {
            listener.Start();
            timeListener.Start();
            new Thread(acceptLoop) { IsBackground = true }.Start();
            new Thread(timeLoop) { IsBackground = true }.Start();
        }

        public void stop()
        {
            listener.Stop();
            timeListener.Close();
        }

        void timeLoop()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = timeListener.GetContext();
                    byte[] body = Encoding.ASCII.GetBytes((DateTimeOffset.UtcNow + shift).ToUnixTimeMilliseconds().ToString());
                    context.Response.ContentType = "text/plain";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }

        void acceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket client = listener.AcceptSocket();
                    new Thread(() => answer(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void answer(Socket client)
        {
            using (NetworkStream stream = new NetworkStream(client, true))
            {
                try
                {
                    byte[] head = readFully(stream, 8);
                    if (head[0] != 0x55 || head[1] != 0x41) return;
                    Frame header = new Frame(head);
                    Frame request = new Frame(readFully(stream, header.getInt(2) - 8));
                    byte[] reply = handle(header.getShort(6), request);
                    Thread.Sleep(delay);
                    int first = split > TimeSpan.Zero ? 8 : reply.Length;
                    stream.Write(reply, 0, first);
                    Thread.Sleep(split);
                    stream.Write(reply, first, reply.Length - first);
                }
                catch (Exception e)
                {
                    Console.WriteLine("request failed: " + e.Message);
                }
            }
        }

        static byte[] readFully(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new IOException("connection closed");
                read += n;
            }
            return buffer;
        }

        byte[] handle(short opCode, Frame request)
        {
            Frame reply = new Frame();
            if (opCode == 116)
            {
                reply.putInt(announcements.Count);
                foreach (string a in announcements)
                {
                    reply.putString(a);
                    reply.putLong(announcementTime);
                }
                foreach (sbyte s in switchs) reply.put(s);
                reply.putString(IPAddress.Loopback.ToString());
                return reply.toFrame(117);
            }
            string clientVersion = request.getClientString();
            string actorFlag = request.getClientString();
            bool versionOk = clientVersion == version;
            reply.put((sbyte)(versionOk ? 1 : 0));
            if (!versionOk)
                return reply.toFrame((short)(opCode + 1));
            DateTime now = DateTime.Now + shift;
            lock (players)
            {
                Player p = players.get(actorFlag);
                reply.putLong(p.userId);
                switch (opCode)
                {
                    case 104:
                        reply.put(players.sign(p, now));
                        reply.putLong(p.lastSign);
                        reply.putInt(p.continuousSign);
                        reply.putInt(p.totalSign);
                        reply.putInt(p.times30);
                        break;
                    case 106:
                        string code = request.getClientString();
                        int coins;
                        bool known = codes.TryGetValue(code, out coins);
                        sbyte codeResult = !known ? (sbyte)0 : p.codes.Add(code) ? (sbyte)1 : (sbyte)2;
                        reply.put(codeResult);
                        reply.putLong(codeResult == 1 ? -1 : 0);
                        reply.putInt(codeResult == 1 ? coins : 0);
                        break;
                    case 112:
                        int dayIndex = players.dayIndex(p, now);
                        reply.putInt(dayIndex);
                        reply.putInt(Players.taskCount);
                        for (int day = 1; day <= Players.taskCount; day++)
                        {
                            reply.putInt(day);
                            reply.putLong(day);
                            reply.put((sbyte)(p.claimed.Contains(day) ? 1 : 0));
                            reply.putLong(new DateTimeOffset(p.taskStart.AddDays(day - 1)).ToUnixTimeMilliseconds());
                        }
                        break;
                    case 114:
                        long taskId = request.getLong();
                        int failReason = players.claim(p, taskId, now);
                        reply.putLong(taskId);
                        reply.putInt(players.dayIndex(p, now));
                        reply.put((sbyte)(failReason == 0 ? 1 : 0));
                        reply.putInt(failReason);
                        break;
                    default:
                        throw new InvalidDataException("unknown op " + opCode);
                }
            }
            return reply.toFrame((short)(opCode + 1));
        }
    }
}
