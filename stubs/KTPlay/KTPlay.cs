// Stands in for the KTPlay SDK for Unity (KTPlay, KTAccountManager, KTPlayLeaderboard, KTUser, KTError): the
// community window (a panel over the game with its close button), the login of a local player and leaderboards that keep the scores reported in this run.
// As from the native side, each callback gets a JSON string that its *CallbackParams class reads back.
// No rewards are dispatched unless a test calls KTPlay.dispatchReward. The state lives on a hidden object of this
// run (KTPlayNative), gone with the engine's reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class KTUser
{
    public string userId;
    public string nickname;
    public string headerUrl;
    public string score;
    public long rank;
}

public class KTError
{
    public int code;
    public string description;
}

// what the native side sends back, and its reading
class KTAnswer
{
    public string evt;
    public bool hasNewActivity;
    public List<KTPlay.KTPlayRewardsItem> rewards;
    public KTUser user;
    public string leaderboardId;
    public int total;
    public List<KTUser> users;
    public KTError error;

    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    // the message reaches the callback only while its object is there
    public static bool canSend(MonoBehaviour obj, Delegate callback)
    {
        return obj != null && callback != null;
    }

    public static string json(KTAnswer answer)
    {
        return JsonSerializer.Serialize(answer, options);
    }

    public static KTAnswer read(string param)
    {
        return JsonSerializer.Deserialize<KTAnswer>(param, options);
    }

    public static KTError newError(int code, string description)
    {
        KTError e = new KTError();
        e.code = code;
        e.description = description;
        return e;
    }
}

// the native side's state for this run
public class KTPlayNative : MonoBehaviour
{
    static KTPlayNative native;
    internal bool showing;
    internal MonoBehaviour rewardsObj;
    internal KTPlay.Callback rewardsCallback;
    internal MonoBehaviour activityObj;
    internal KTPlay.Callback activityCallback;
    internal KTUser player;
    // leaderboard id -> (user id -> best score reported)
    internal Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
    internal Dictionary<string, KTUser> players = new Dictionary<string, KTUser>();
    GameObject window;

    internal void show(bool on)
    {
        showing = on;
        if (window == null)
        {
            window = new GameObject("KTPlayCommunity");
            window.transform.parent = transform;
            window.AddComponent<UIPanel>();
            GameObject close = new GameObject("close");
            close.transform.parent = window.transform;
            close.AddComponent<BoxCollider>();
            close.AddComponent<UIButton>().onClick.Add(new EventDelegate(KTPlay.Dismiss));
        }
        window.SetActive(on);
    }

    internal static KTPlayNative get()
    {
        if (native == null)
        {
            GameObject go = new GameObject("KTPlayNative");
            DontDestroyOnLoad(go);
            native = go.AddComponent<KTPlayNative>();
        }
        return native;
    }
}

public class KTPlay
{
    public delegate void Callback(string param);

    public static void SetDidDispatchRewardsCallback(MonoBehaviour obj, Callback callback)
    {
        KTPlayNative.get().rewardsObj = obj;
        KTPlayNative.get().rewardsCallback = callback;
    }

    public static void SetActivityStatusChangedCallback(MonoBehaviour obj, Callback callback)
    {
        KTPlayNative.get().activityObj = obj;
        KTPlayNative.get().activityCallback = callback;
    }

    // the community is there on every device here
    public static bool IsEnabled()
    {
        // Fixed true here; the KTPlay SDK can report false where its community is not available to
        // the device.
        return true;
    }

    public static bool IsShowing()
    {
        return KTPlayNative.get().showing;
    }

    public static void Show()
    {
        KTPlayNative.get().show(true);
        Debug.Log("KTPlay community window opened");
    }

    public static void Dismiss()
    {
        KTPlayNative.get().show(false);
        Debug.Log("KTPlay community window closed");
    }

    // for tests only: the community hands the player a reward (typeId "1001" coins, "1002" energy, "1003".. tools)
    public static void dispatchReward(string typeId, string name, long value)
    {
        KTPlayRewardsItem item = new KTPlayRewardsItem();
        item.typeId = typeId;
        item.name = name;
        item.value = value;
        KTAnswer answer = new KTAnswer();
        answer.evt = KTPlayCallbackParams.KTPlayEvent.DidDispatchReward.ToString();
        answer.rewards = new List<KTPlayRewardsItem> { item };
        KTPlayNative native = KTPlayNative.get();
        if (KTAnswer.canSend(native.rewardsObj, native.rewardsCallback))
        {
            native.rewardsCallback(KTAnswer.json(answer));
        }
    }

    public class KTPlayRewardsItem
    {
        public string typeId;
        public string name;
        public long value;
    }

    public class KTPlayCallbackParams
    {
        public enum KTPlayEvent { ActivityStatusChanged, DidDispatchReward, OnError }

        public KTPlayEvent KTPlayEventResult;
        public bool hasNewActivity;
        public ArrayList rewards = new ArrayList();
        public KTError playError;

        public KTPlayCallbackParams(string param)
        {
            KTAnswer answer = KTAnswer.read(param);
            KTPlayEventResult = (KTPlayEvent)Enum.Parse(typeof(KTPlayEvent), answer.evt);
            hasNewActivity = answer.hasNewActivity;
            if (answer.rewards != null)
            {
                rewards.AddRange(answer.rewards);
            }
            playError = answer.error;
        }
    }
}

public class KTAccountManager
{
    public delegate void Callback(string param);

    public static bool IsLoggedIn()
    {
        return KTPlayNative.get().player != null;
    }

    // the player logs in on the login view as the local player (name: KTPLAY_NICKNAME)
    public static void ShowLoginView(bool closeable, MonoBehaviour obj, Callback callback)
    {
        // No view is shown and closeable is ignored: the player is logged in at once and the
        // callback runs before this method returns, whereas the KTPlay SDK shows its login screen
        // and calls back only after the user logs in or closes it.
        KTPlayNative native = KTPlayNative.get();
        if (native.player == null)
        {
            KTUser player = new KTUser();
            player.userId = "local";
            player.nickname = Environment.GetEnvironmentVariable("KTPLAY_NICKNAME") ?? "玩家";
            player.headerUrl = string.Empty;
            native.player = player;
        }
        KTAnswer answer = new KTAnswer();
        answer.evt = KTAccountManagerCallbackParams.KTAccountManagerEvent.KTAccountManagerNotificationAccountLogin.ToString();
        answer.user = native.player;
        if (KTAnswer.canSend(obj, callback))
        {
            callback(KTAnswer.json(answer));
        }
    }

    public class KTAccountManagerCallbackParams
    {
        public enum KTAccountManagerEvent { KTAccountManagerNotificationAccountLogin, OnError }

        public KTAccountManagerEvent accountManagerEventResult;
        public KTUser oneUser;
        public KTError playError;

        public KTAccountManagerCallbackParams(string param)
        {
            KTAnswer answer = KTAnswer.read(param);
            accountManagerEventResult = (KTAccountManagerEvent)Enum.Parse(typeof(KTAccountManagerEvent), answer.evt);
            oneUser = answer.user;
            playError = answer.error;
        }
    }
}

public class KTPlayLeaderboard
{
    public delegate void Callback(string param);

    /// <summary>
    /// The score stays in this run's memory and the callback runs before this method returns; the
    /// KTPlay SDK sends the score to KTPlay's service and calls back once that answers.
    /// </summary>
    public static void ReportScore(long score, string leaderboardId, MonoBehaviour obj, Callback callback)
    {
        KTAnswer answer = new KTAnswer();
        KTPlayNative native = KTPlayNative.get();
        KTUser player = native.player;
        if (player == null)
        {
            answer.evt = KTLeaderboardCallbackParams.KTLeaderboardEvent.KTPlayLeaderboardEventCallbackErrorType.ToString();
            answer.error = KTAnswer.newError(1, "not logged in");
        }
        else
        {
            if (!native.boards.ContainsKey(leaderboardId))
            {
                native.boards[leaderboardId] = new Dictionary<string, long>();
            }
            Dictionary<string, long> board = native.boards[leaderboardId];
            if (!board.ContainsKey(player.userId) || board[player.userId] < score)
            {
                board[player.userId] = score;
            }
            native.players[player.userId] = player;
            answer.evt = KTLeaderboardCallbackParams.KTLeaderboardEvent.KTPlayLeaderboardEventReportScore.ToString();
            answer.leaderboardId = leaderboardId;
        }
        send(obj, callback, answer);
    }

    // the player and friends: here no other player is known, so the player's own row
    public static void FriendsLeaderboard(string leaderboardId, int startIndex, int count, MonoBehaviour obj, Callback callback)
    {
        answerRows(leaderboardId, startIndex, count, true, obj, callback);
    }

    /// <summary>
    /// Only the logged-in player ever reports here, always as user id "local", so this board holds
    /// at most that one row with rank 1; the KTPlay SDK fetches the game-wide board from KTPlay's
    /// service and answers later.
    /// </summary>
    public static void GameLeaderboard(string leaderboardId, int startIndex, int count, MonoBehaviour obj, Callback callback)
    {
        answerRows(leaderboardId, startIndex, count, false, obj, callback);
    }

    static void answerRows(string leaderboardId, int startIndex, int count, bool friends, MonoBehaviour obj, Callback callback)
    {
        KTAnswer answer = new KTAnswer();
        KTPlayNative native = KTPlayNative.get();
        KTUser player = native.player;
        if (player == null)
        {
            answer.evt = KTLeaderboardCallbackParams.KTLeaderboardEvent.OnError.ToString();
            answer.error = KTAnswer.newError(1, "not logged in");
            send(obj, callback, answer);
            return;
        }
        List<KeyValuePair<string, long>> rows = new List<KeyValuePair<string, long>>();
        if (native.boards.ContainsKey(leaderboardId))
        {
            foreach (KeyValuePair<string, long> row in native.boards[leaderboardId])
            {
                if (!friends || row.Key == player.userId)
                {
                    rows.Add(row);
                }
            }
        }
        rows.Sort((a, b) => b.Value.CompareTo(a.Value));
        answer.evt = (friends ? KTLeaderboardCallbackParams.KTLeaderboardEvent.OnFriendLeaderboardUpdated
            : KTLeaderboardCallbackParams.KTLeaderboardEvent.OnGameLeaderboardUpdated).ToString();
        answer.leaderboardId = leaderboardId;
        answer.total = rows.Count;
        answer.users = new List<KTUser>();
        for (int i = startIndex; i < rows.Count && i < startIndex + count; i++)
        {
            KTUser known = native.players[rows[i].Key];
            KTUser user = new KTUser();
            user.userId = known.userId;
            user.nickname = known.nickname;
            user.headerUrl = known.headerUrl;
            user.score = rows[i].Value.ToString();
            user.rank = i + 1;
            answer.users.Add(user);
        }
        send(obj, callback, answer);
    }

    static void send(MonoBehaviour obj, Callback callback, KTAnswer answer)
    {
        if (KTAnswer.canSend(obj, callback))
        {
            callback(KTAnswer.json(answer));
        }
    }

    public class KTLeaderboardPaginator
    {
        public string leaderboardId;
        public int total;
        public ArrayList items = new ArrayList();
    }

    public class KTLeaderboardCallbackParams
    {
        public enum KTLeaderboardEvent
        {
            OnFriendLeaderboardUpdated, OnGameLeaderboardUpdated, OnError,
            KTPlayLeaderboardEventReportScore, KTPlayLeaderboardEventCallbackErrorType
        }

        public KTLeaderboardEvent leaderboardEventResult;
        public KTLeaderboardPaginator friendLeaderboardPaginator;
        public KTLeaderboardPaginator gameLeaderboardPaginator;
        public KTError playError;

        public KTLeaderboardCallbackParams(string param)
        {
            KTAnswer answer = KTAnswer.read(param);
            leaderboardEventResult = (KTLeaderboardEvent)Enum.Parse(typeof(KTLeaderboardEvent), answer.evt);
            playError = answer.error;
            if (answer.users != null)
            {
                KTLeaderboardPaginator paginator = new KTLeaderboardPaginator();
                paginator.leaderboardId = answer.leaderboardId;
                paginator.total = answer.total;
                paginator.items.AddRange(answer.users);
                if (leaderboardEventResult == KTLeaderboardEvent.OnFriendLeaderboardUpdated)
                {
                    friendLeaderboardPaginator = paginator;
                }
                else
                {
                    gameLeaderboardPaginator = paginator;
                }
            }
        }
    }
}
