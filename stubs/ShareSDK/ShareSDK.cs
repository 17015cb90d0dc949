// Stands in for the ShareSDK plug-in for Unity (cn.sharesdk.unity3d) with the game's own native additions to it:
// MMPayCash (carrier billing), getChannel (the channel the package was made for) and LLDialog (the exit dialog,
// shown as a window with confirm and cancel buttons).
// The native side answered by a message to the object named in setCallbackObjectName; here
// GameObject.Find(name).SendMessage does it. Billing answers unpaid: only a test's call to pay() makes it pay.
// The native side's state lives on a hidden object of this run (ShareSDKNative), gone with the engine's reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace cn.sharesdk.unity3d
{
    /// <summary>
    /// Only five platforms are listed here; the plug-in's enum has many more, so the numbers of
    /// these values need not match it.
    /// </summary>
    public enum PlatformType { SinaWeibo, WeChat, WeChatMoments, QZone, QQ }

    /// <summary>
    /// Only Success and Fail exist here; the plug-in also reports a cancelled share, which this
    /// stub never does.
    /// </summary>
    public enum ResponseState { Success, Fail }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable error);

    public class ShareSDK
    {
        public static void setCallbackObjectName(string name)
        {
            ShareSDKNative.get().callbackObjectName = name;
        }

        public static void open(string appKey)
        {
            ShareSDKNative.get().appKey = appKey;
        }

        public static void close()
        {
            ShareSDKNative.get().appKey = null;
        }

        public static void setPlatformConfig(PlatformType type, Hashtable config)
        {
            ShareSDKNative.get().platformConfigs[type] = config;
        }

        // shares content["text"] on a platform: ShareSDK must be open and the platform configured
        public static void shareContent(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            ShareSDKNative native = ShareSDKNative.get();
            Hashtable error = null;
            if (native.appKey == null || !native.platformConfigs.ContainsKey(type))
            {
                error = new Hashtable();
                error["error_msg"] = native.appKey == null ? "ShareSDK is not open" : type + " is not configured";
            }
            Debug.Log(error == null ? "ShareSDK share on " + type + ": " + content["text"] : "ShareSDK share failed: " + error["error_msg"]);
            if (resultHandler != null)
            {
                resultHandler(error == null ? ResponseState.Success : ResponseState.Fail, type, error);
            }
        }

        // carrier billing: the request stays open and unpaid until a test pays it
        public static void MMPayCash(string payCode)
        {
            Debug.Log("ShareSDK MMPayCash asked: " + payCode);
            ShareSDKNative.get().payCodesAsked.Add(payCode);
        }

        // for tests only: the carrier confirms an open request; the callback object gets getPay(payCode)
        public static bool pay(string payCode)
        {
            ShareSDKNative native = ShareSDKNative.get();
            if (!native.payCodesAsked.Remove(payCode))
            {
                return false;
            }
            native.send("getPay", payCode);
            return true;
        }

        // answers setChannel(channel) on a later frame with the channel GAME_CHANNEL names; unset: no answer
        public static void getChannel()
        {
            string channel = Environment.GetEnvironmentVariable("GAME_CHANNEL");
            if (!string.IsNullOrEmpty(channel))
            {
                ShareSDKNative.get().waiting.Add(new string[] { "setChannel", channel });
            }
        }

        // the exit dialog over the game: confirm sends quitGame to the callback object, cancel closes it
        public static void LLDialog()
        {
            ShareSDKNative.get().showExitDialog();
        }
    }

    // the native side: its state, the answers waiting for the callback object (they go on a later frame), and
    // changeSystemTime when the system clock is set (it moves apart from the time really passed)
    public class ShareSDKNative : MonoBehaviour
    {
        static ShareSDKNative native;
        internal string callbackObjectName;
        internal string appKey;
        internal Dictionary<PlatformType, Hashtable> platformConfigs = new Dictionary<PlatformType, Hashtable>();
        internal List<string> payCodesAsked = new List<string>();
        internal List<string[]> waiting = new List<string[]>();
        Stopwatch passed = Stopwatch.StartNew();
        DateTime clockAtStart = DateTime.Now;

        internal static ShareSDKNative get()
        {
            if (native == null)
            {
                GameObject go = new GameObject("ShareSDKNative");
                DontDestroyOnLoad(go);
                native = go.AddComponent<ShareSDKNative>();
            }
            return native;
        }

        GameObject exitDialog;

        internal void showExitDialog()
        {
            if (exitDialog == null)
            {
                exitDialog = new GameObject("exitDialog");
                exitDialog.transform.parent = transform;
                exitDialog.AddComponent<UIPanel>();
                GameObject text = new GameObject("text");
                text.transform.parent = exitDialog.transform;
                text.AddComponent<UILabel>().text = "确定退出游戏吗？";
                dialogButton("confirm", () => { exitDialog.SetActive(false); send("quitGame", "confirm"); });
                dialogButton("cancel", () => exitDialog.SetActive(false));
            }
            exitDialog.SetActive(true);
        }

        void dialogButton(string name, EventDelegate.Callback call)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = exitDialog.transform;
            go.AddComponent<BoxCollider>();
            go.AddComponent<UIButton>().onClick.Add(new EventDelegate(call));
        }

        GameObject callbackObject()
        {
            return callbackObjectName == null ? null : GameObject.Find(callbackObjectName);
        }

        internal void send(string method, string arg)
        {
            GameObject target = callbackObject();
            if (target != null)
            {
                target.SendMessage(method, arg);
            }
        }

        void Update()
        {
            GameObject target = callbackObject();
            if (target == null)
            {
                return;
            }
            List<string[]> now = waiting;
            waiting = new List<string[]>();
            foreach (string[] m in now)
            {
                target.SendMessage(m[0], m[1]);
            }
            if (Math.Abs((DateTime.Now - clockAtStart - passed.Elapsed).TotalSeconds) > 5)
            {
                clockAtStart = DateTime.Now - passed.Elapsed;
                target.SendMessage("changeSystemTime", DateTime.Now.ToString());
            }
        }
    }
}
