// Stands in for the Unity 4 engine (UnityEngine.dll): Application, scene loading, Debug, WWW, SystemInfo and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, LinuxPlayer = 13, FlashPlayer = 15,
        MetroPlayerX86 = 18, WP8Player = 20, BB10Player = 22, TizenPlayer = 23, PSP2 = 24, PS4 = 25, PSM = 26, XboxOne = 27
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        public bool isDone { get { return m_done; } }
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        internal static int m_loadedLevel = -1;
        internal static string m_loadedLevelName = "";
        static RuntimePlatform? m_platform;
        static NetworkReachability? m_reachability;
        internal static void ReadSettings() { m_platform = null; m_reachability = null; }

        public static int loadedLevel { get { return m_loadedLevel; } }
        public static string loadedLevelName { get { return m_loadedLevelName; } }
        // GAME_PLATFORM: a RuntimePlatform name (default Android).
        public static RuntimePlatform platform
        {
            get
            {
                if (m_platform == null)
                {
                    RuntimePlatform p;
                    m_platform = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM") ?? "", true, out p) ? p : RuntimePlatform.Android;
                }
                return m_platform.Value;
            }
        }
        // GAME_REACHABILITY: a NetworkReachability name (default ReachableViaLocalAreaNetwork); the host may change it.
        public static NetworkReachability internetReachability
        {
            get
            {
                if (m_reachability == null)
                {
                    NetworkReachability r;
                    m_reachability = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_REACHABILITY") ?? "", true, out r) ? r : NetworkReachability.ReachableViaLocalAreaNetwork;
                }
                return m_reachability.Value;
            }
        }
        public static int targetFrameRate = -1;
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.scenes.FindIndex(s => s.Key == name), null); }
        public static AsyncOperation LoadLevelAsync(int index) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(index, op); return op; }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Engine.scenes.FindIndex(s => s.Key == name)); }
        public static void Quit() { Engine.quitting = true; }
        /// <summary>
        /// Unity opens the address in the system browser, but this stub only writes it to the log.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Unity saves a PNG of the screen to the file, but this stub writes no file, only a log
        /// line.
        /// </summary>
        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e)
        {
            Engine.exceptions.Add(e);
            Write("Exception: ", e);
        }
        static void Write(string kind, object message) { if (Engine.log) Console.WriteLine(kind + (message ?? "Null")); }
        /// <summary>
        /// Unity pauses the editor here, but this stub only writes a log line.
        /// </summary>
        public static void Break() { Write("", "Debug.Break"); }
    }

    // An HTTP request that runs in the background; a coroutine may yield it and goes on once it is done.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task task;
        byte[] m_bytes;
        string m_error;
        public readonly string url;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            task = Fetch(postData);
        }
        async Task Fetch(byte[] postData)
        {
            try
            {
                HttpResponseMessage r = postData == null ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new ByteArrayContent(postData)).ConfigureAwait(false);
                m_bytes = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { m_error = e.Message; m_bytes = new byte[0]; }
        }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? m_error : null; } }
        public string text { get { return isDone && m_bytes != null ? System.Text.Encoding.UTF8.GetString(m_bytes) : ""; } }
        /// <summary>
        /// Unity decodes the downloaded bytes into this texture, but this stub ignores them and
        /// gives a new 2x2 texture, named after the url, on each read.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2) { name = url }; } }
    }

    // Script attributes: they only mark code, as in the editor-less player.
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
