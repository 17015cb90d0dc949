/*
 * Keeps one persistent object alive across scenes to play background music, manage screen sleep
 * and regenerate the ENERGY value over time. Update counts down `time_total` once per real second
 * and grants one energy when it reaches zero. On pause or quit, `setOut`/`setTime` save the local
 * clock ticks and the remaining countdown. `setIn`/`getTime` later replay the time that passed. A
 * second path asks `CheckNetWorkTime` components for network time, saves a quit snapshot and
 * rebuilds energy from it. All state is shared through the `GlobeData_UI` and `CalScore`
 * singletons.
 */
using UnityEngine;
using System;
using System.Collections;

public class DontDestroyObj : MonoBehaviour {
    public static DontDestroyObj ddo;
	/// <summary>
	/// Static guard for the single copy: `Awake` destroys any later copy, so reloading a scene that
	/// contains this object does not start a second music track or timer.
	/// </summary>
	static bool isExist = false;

    /// <summary>
    /// Compared against "xiao3" throughout; in that level energy is capped one below the default
    /// and the start rules change.
    /// </summary>
    static string loadLevelName = "StartMenu";

    

    CalScore calS = CalScore.GetInstance;
    GlobeData_UI gdu = GlobeData_UI.GetInstance;

    AudioClip menuMusic;

    /// <summary>
    /// Seconds with no key press before `changeNormal` hands screen sleep back to the system
    /// setting.
    /// </summary>
    float idleSecondsBeforeSleep = 60f;

    string key_time = "OldTime";//记录关闭游戏最后一刻的系统时间
    string key_time_left = "OldTimeLeft";//记录关闭游戏最后一刻的体力值倒计时时间
    string key_quitTime = "quitTimeKey";
    string key_oldEnery = "oldEneryCount";
    string key_leftInt = "oldLeft";

    /// <summary>
    /// Value of `Time.realtimeSinceStartup` at which Update next decrements `time_total`.
    /// </summary>
    float time_cutDown;
    /// <summary>
    /// Seconds left until the next energy unit is granted; it is reset to `calS.time_energy` after
    /// each grant.
    /// </summary>
    int time_total;

    public static string stringOfPurchseenegry_NoInternet = "Key_GetMyEnegryTime_INFINITE_NoInternet";//无网时购买疯狂体力的基础时间
    public static string stringOfPurchseenegry_HasInternet = "Key_GetMyEnegryTime_INFINITE_HasInternet";//上网时购买疯狂体力的基础时间
    public static string stringOfThisTimePlayGame_HasInternet = "Key_PlayGameTime_HasInternet";
    public static string stringOfThisTimePlayGame_NoInternet = "Key_PlayGameTime_NoInternet";
    public static string string_DayOfToday = "dayOfTodayUseEnegry";
    string key_oldTimeEnergyNet = "oldTimeEnergyNet";
    string key_oldTimeEnergyLocal = "oldTimeEnergyLocal";

    private bool isStart;
    private CheckNetWorkTime cnwtEnergy3;
    /// <summary>
    /// 检查时间类
    /// </summary>
    private CheckNetWorkTime cnwtEnergy2;
    /// <summary>
    /// Set by the `changeSystemTime` message; it makes the next `getTime` reuse the saved countdown
    /// instead of measuring elapsed ticks.
    /// </summary>
    private bool ischangeSystemTime;
    private CheckNetWorkTime cnwtEnergy1;
    private int id;
    /// <summary>
    /// Last flag passed to `checkTime`; it selects the branches taken in `checkTimeSucceed` and
    /// `noneNetwork`.
    /// </summary>
    private bool isCheckTime;
    private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
	void Awake () {
		if (isExist) {
			Destroy(this.gameObject);
			return;
		}
		
		isExist = true;
		ddo = this;

		DontDestroyOnLoad(this.gameObject);
        cn.sharesdk.unity3d.ShareSDK.getChannel();
	}
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine("changeNormal");

        Application.targetFrameRate = 40;

        // `setIn` is delayed one second, so the first `getTime` replay runs after the rest of
        // `Start` has set things up.
        Invoke("setIn", 1f);
        
        // The starting clip is remembered so `OnLevelWasLoaded` can restore it after "xiao3"
        // clears the clip.
        menuMusic = audio.clip;
        changeBgVolume(gdu.getInt("MusicStateInformation", 1));
        audio.loop = true;
        audio.Play();

        CSVDataInfo.GetInstance.inIt();
        
        judgePlatform();

        checkTime(true);

        DCAgent.setReportMode(DCReportMode.DC_DEFAULT);
        DCAgent.onResume();
        #region ShareSdk
        cn.sharesdk.unity3d.ShareSDK.setCallbackObjectName("DontDestroyObj");
        cn.sharesdk.unity3d.ShareSDK.open("YOUR_SHARESDK_APP_KEY");

        //新浪微博
        System.Collections.Hashtable sinaWeiboConf = new System.Collections.Hashtable();
        sinaWeiboConf.Add("app_key", "YOUR_WEIBO_APP_KEY");
        sinaWeiboConf.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
        sinaWeiboConf.Add("redirect_uri", "https://api.weibo.com/oauth2/default.html");
        cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.SinaWeibo, sinaWeiboConf);

        //微信分享
        System.Collections.Hashtable wechatConf = new System.Collections.Hashtable();
        wechatConf.Add("app_id", "YOUR_WECHAT_APP_ID");
        cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.WeChat, wechatConf);
        cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.WeChatMoments, wechatConf);

        //QQ分享
        System.Collections.Hashtable QQConf = new System.Collections.Hashtable();
        QQConf.Add("app_id", "YOUR_QQ_APP_ID");
        QQConf.Add("app_key", "YOUR_QQ_APP_KEY");
        cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.QZone, QQConf);
        System.Collections.Hashtable qzoneConf = new System.Collections.Hashtable();
        qzoneConf.Add("app_id", "YOUR_QQ_APP_ID");
        cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.QQ, qzoneConf);
        #endregion
    }

    /// <summary>
    /// Runs the live countdown only while `isStart` and `judgeIsStart(false)` both hold. For
    /// example, with `time_energy` 300 and `time_total` 1, the next tick takes it to 0, adds one
    /// energy, resets it to 300 and refreshes the network snapshot.
    /// </summary>
    void Update() {
        if (isStart) {
            if (judgeIsStart(false)) {
                // Uses `realtimeSinceStartup`, so `Time.timeScale` does not speed up or stop
                // regeneration.
                if (time_cutDown < Time.realtimeSinceStartup) {
                    time_cutDown = Time.realtimeSinceStartup + 1f;
                    time_total--;
                    if (time_total <= 0) {
                        gdu.changeIntData(KeyType.ENERGY, 1);
                        if (gdu.UICtrl != null) {
                            gdu.UICtrl.showTheUIData();
                        }
                        // Stops the countdown once energy reaches the default maximum;
                        // `OnLevelWasLoaded` or `getTime` restart it by recomputing `isStart`.
                        if (gdu.pullIntData(KeyType.ENERGY) >= gdu.getDefualtData(KeyType.ENERGY)) {
                            isStart = false;
                        }
                        time_total = calS.time_energy;

                        toCheckInternetTime();
                    }

                    if (gdu.UICtrl != null) {
                        gdu.UICtrl.showEnegryTimeInformation(new TimeSpan(0, 0, time_total).ToString());
                    }

                    if (calS.gameUICtrl != null) {
                        calS.gameUICtrl.showTheTimeToAddEnegry(new TimeSpan(0, 0, time_total).ToString());
                    }
                }

                
            }
        }
        //返回按键
        if (Input.GetKeyDown(KeyCode.Escape)) {
            cn.sharesdk.unity3d.ShareSDK.LLDialog();
        }
    }

    void judgePlatform() {
        // Only Android, iPhone and PS3 players set `isMobilePlatform` to true.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.PS3) {
            calS.isMobilePlatform = true;
        } else {
            calS.isMobilePlatform = false;
        }
    }

    /// <summary>
    /// Entering "xiao3" clears the clip, which silences the music. Any other level restores the
    /// menu clip only if the clip is null, so music carries on without a restart between those
    /// levels. `isStart` is then recomputed with the level-load rules.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        loadLevelName = Application.loadedLevelName;
        if (loadLevelName == "xiao3") {
            audio.clip = null;
        } else {
            if (audio.clip == null) {
                Debug.Log("play levelselect music !");
                changeBgVolume(gdu.getInt("MusicStateInformation", 1));

                audio.clip = menuMusic;
                audio.loop = true;
                if (!audio.isPlaying) {
                    audio.Play();
                }
            }
        }
        
        Debug.Log("loadedLevelname : " + loadLevelName);
        if (StartLoading.sl != null) {
            StartLoading.sl.stopAnimation();
        }

        isStart = judgeIsStart(true);
    }

    public void changeBgVolume(float v) {
        audio.volume = v;
    }

    /// <summary>
    /// Keeps the screen awake and counts idle time, resetting to zero on any key press. After 60
    /// idle seconds it returns sleep to the system setting and switches to `enterSystemSetting`,
    /// which restarts this coroutine on the next input.
    /// </summary>
    IEnumerator changeNormal() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        float t = 0f;
        while (t < idleSecondsBeforeSleep) {
            t += Time.deltaTime;
            if (Input.anyKeyDown) {
                t = 0f;
            }
            yield return null;
        }
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        StartCoroutine("enterSystemSetting");
    }

    IEnumerator enterSystemSetting() {
        while(true){
            // `anyKey` is also true while a key is held, so holding input is enough to wake the
            // idle cycle again.
            if (Input.anyKey) {
                StartCoroutine("changeNormal");
                break;
            }
            yield return null;
        }
    }

    public void setIn_systemSetting() {
        // Stops every coroutine on this behaviour, so exactly one `changeNormal` loop is running
        // afterwards.
        StopAllCoroutines();
        StartCoroutine("changeNormal");
    }

    /// <summary>
    /// Parity of the pause callback count, not `pauseStatus`, decides whether the app is leaving or
    /// returning. Off the Windows editor, call 1 (odd) runs `setOut` and call 2 runs `setIn` after
    /// 0.8 s. In the Windows editor the parity is inverted.
    /// </summary>
    static int count_pause = 0;
    void OnApplicationPause(bool pauseStatus) {
        count_pause++;
        if (
            Application.platform == RuntimePlatform.WindowsEditor ?
                count_pause % 2 == 0
                : !(count_pause % 2 == 0)
            ) {
            setOut();
        } else {
            Invoke("setIn", 0.8f);
        }

        // The analytics agent follows `pauseStatus` directly, unlike the energy save and restore
        // above.
        if (pauseStatus) {
            DCAgent.onPause();
        } else {
            DCAgent.onResume();
        }
    }

    void setIn() {
        Debug.Log("in");
        
        setIn_systemSetting();
        getTime();

        checkInternetEngryEnter();
    }

    void setOut() {
        Debug.Log("out");
        
        // Saves the clock and countdown that `getTime` replays, then stamps `string_DayOfToday`
        // with the current ticks.
        setTime();
        gdu.setString(string_DayOfToday, DateTime.Now.Ticks.ToString());
    }

    /// <summary>
    /// Message callback; the result string is only logged.
    /// </summary>
    public void changeSystemTime(string result) {
        Debug.Log("changeSystemTime : " + result);
        ischangeSystemTime = true;
    }

    void OnApplicationQuit() {
        setTime();
        gdu.setString(string_DayOfToday, DateTime.Now.Ticks.ToString());
        cn.sharesdk.unity3d.ShareSDK.close();
    }

    void setTime() {
        long currentTicks_long = System.DateTime.Now.Ticks;
        gdu.setString(key_time, currentTicks_long.ToString());

        // When energy is already full, the full period is stored instead of the stale countdown.
        gdu.setInt(key_time_left, judgeIsContinueAdd() ? time_total : calS.time_energy);
    }

    /// <summary>
    /// Replays the time between the saved ticks and now. Example: `time_energy` 300, 700 s away,
    /// saved countdown 250. Then multi is 2 and energy rises by 2 (capped). The remainder is 100,
    /// so `time_total` becomes 150. With a saved countdown of 80 instead, 80 − 100 = −20, so one
    /// more energy is granted and `time_total` becomes 280.
    /// </summary>
    void getTime() {
        time_total = calS.time_energy;
        if (!judgeIsStart(false)) {
            Debug.Log("it is not start !");
            return;
        }

        long currentTicks_long = System.DateTime.Now.Ticks;

        if (ischangeSystemTime) {
            time_total = gdu.getInt(key_time_left, calS.time_energy);

            ischangeSystemTime = false;
        } else if (gdu.hasKey(key_time) && judgeIsContinueAdd()) {
            long timeOldTick_long = long.Parse(gdu.getString(key_time));
            
            long ticksSpan = currentTicks_long - timeOldTick_long;

            // A span of zero or less, such as when the clock moved backwards, grants nothing.
            if (ticksSpan > 0) {
                TimeSpan ts = new TimeSpan(ticksSpan);
                int totalSecond = (int)ts.TotalSeconds;
                Debug.Log("totalSecond : " + totalSecond);

                // Integer division gives the number of whole periods that passed.
                int multi = totalSecond / calS.time_energy;

                if (multi != 0) {
                        // Adds at most up to the cap. With default 5, energy 3 and multi 4, the
                        // sum 7 is not below 5, so 2 is added and energy reaches 5. In "xiao3"
                        // only 1 is added, leaving 4.
                        if (loadLevelName != "xiao3") {
                            gdu.changeIntData(KeyType.ENERGY, gdu.pullIntData(KeyType.ENERGY) + multi < gdu.getDefualtData(KeyType.ENERGY) ? multi : gdu.getDefualtData(KeyType.ENERGY) - gdu.pullIntData(KeyType.ENERGY));
                        } else {
                            gdu.changeIntData(KeyType.ENERGY, gdu.pullIntData(KeyType.ENERGY) + multi < gdu.getDefualtData(KeyType.ENERGY) ? multi : gdu.getDefualtData(KeyType.ENERGY) - gdu.pullIntData(KeyType.ENERGY) - 1);
                        }

                        if (gdu.UICtrl != null) {
                            gdu.UICtrl.showTheUIData();
                        }
                }

                if (judgeIsContinueAdd()) {
                    int second = totalSecond % calS.time_energy;
                    int pareSecond_left = gdu.getInt(key_time_left, calS.time_energy) - second;
                    if (pareSecond_left < 0 && judgeIsStart(false)) {
                        gdu.changeIntData(KeyType.ENERGY, 1);
                        time_total = calS.time_energy + pareSecond_left;

                        if (gdu.UICtrl != null) {
                            gdu.UICtrl.showTheUIData();
                        }
                    } else {
                        time_total = pareSecond_left >= 0 ? pareSecond_left : calS.time_energy;
                    }
                }
            }
        }

        // Marks the replay as used up; `setOut` overwrites both keys on the next pause.
        gdu.setString(key_time, currentTicks_long.ToString());
        gdu.setInt(key_time_left, calS.time_energy);

        isStart = judgeIsStart(false);
    }

    void checkInternetEngryEnter() {
        // Runs only when online, a quit snapshot exists and infinite energy is off. The one
        // component is reused, and its callback is replaced on each call.
        if (Application.internetReachability != NetworkReachability.NotReachable && gdu.hasKey(key_quitTime) && gdu.pullIntData(KeyType.ENERGY_INFINITE) == 0) {
            if (cnwtEnergy2 == null) {
                cnwtEnergy2 = gameObject.AddComponent<CheckNetWorkTime>();
            }
            cnwtEnergy2.succeed = checkInternetEnergySucceed;
            cnwtEnergy2.getNetWorkTime();
        }
    }
    /// <summary>
    /// Sets energy absolutely, as the snapshot value plus whole periods measured in network time,
    /// rather than adding to current energy. Example: snapshot 2, 650 s, period 300 gives multi 2
    /// and energy 4. A small negative span still gives multi 0, because C# division truncates
    /// toward zero, so energy falls back to the snapshot value.
    /// </summary>
    void checkInternetEnergySucceed(long ticks_now) {
        long timeOldTick_long = long.Parse(gdu.getString(key_quitTime));

        long ticksSpan = ticks_now - timeOldTick_long;

        TimeSpan ts = new TimeSpan(ticksSpan);
        int totalSecond = (int)ts.TotalSeconds;

        int multi = totalSecond / calS.time_energy;

        if (multi >= 0) {
                if (loadLevelName != "xiao3") {
                    gdu.setInData(KeyType.ENERGY, (gdu.getInt(key_oldEnery, 0) + multi) < gdu.getDefualtData(KeyType.ENERGY) ? (gdu.getInt(key_oldEnery, 0) + multi) : gdu.getDefualtData(KeyType.ENERGY));
                } else {
                    gdu.setInData(KeyType.ENERGY, (gdu.getInt(key_oldEnery, 0) + multi) < gdu.getDefualtData(KeyType.ENERGY) ? (gdu.getInt(key_oldEnery, 0) + multi) : gdu.getDefualtData(KeyType.ENERGY) - 1);
                }

                if (gdu.UICtrl != null) {
                    gdu.UICtrl.showTheUIData();
                }

                isStart = judgeIsStart(false);
        }

        if (judgeIsContinueAdd() && totalSecond >= 0) {

            int second = totalSecond % calS.time_energy;
            int pareSecond_left = gdu.getInt(key_leftInt, calS.time_energy) - second;
            if (pareSecond_left < 0 && judgeIsStart(false)) {
                gdu.changeIntData(KeyType.ENERGY, 1);
                time_total = calS.time_energy + pareSecond_left;

                if (gdu.UICtrl != null) {
                    gdu.UICtrl.showTheUIData();
                }
            } else {
                // Unlike `getTime`, a remainder of exactly zero restarts at the full period.
                time_total = pareSecond_left > 0 ? pareSecond_left : calS.time_energy;
            }
        }

        // Replaces the snapshot with the network time just received, so the next entry measures
        // from here.
        checkInternetEngryQuit(ticks_now);
    }

    void checkInternetEngryQuit(long ticks) {
        // Saves a snapshot only while online and regenerating. A countdown of 0 is stored as the
        // full period.
        if (Application.internetReachability != NetworkReachability.NotReachable && judgeIsStart(false)) {
            gdu.setString(key_quitTime, ticks.ToString());

            gdu.setInt(key_oldEnery, gdu.pullIntData(KeyType.ENERGY));
            gdu.setInt(key_leftInt, time_total == 0 ? calS.time_energy : time_total);
        }
    }

    /// <summary>
    /// Discards any old snapshot when infinite energy is off, then asks for network time and saves
    /// a fresh snapshot from the current energy.
    /// </summary>
    public void toCheckInternetTime() {

        if (gdu.pullIntData(KeyType.ENERGY_INFINITE) == 0 && gdu.hasKey(key_quitTime)) {
            gdu.deleteKey(key_quitTime);
            gdu.deleteKey(key_oldEnery);
            gdu.deleteKey(key_leftInt);
        }

        if (Application.internetReachability != NetworkReachability.NotReachable && judgeIsStart(false)) {
            if (cnwtEnergy3 == null) {
                cnwtEnergy3 = gameObject.AddComponent<CheckNetWorkTime>();
            }
            cnwtEnergy3.succeed = checkInternetEngryQuit;
            cnwtEnergy3.getNetWorkTime();
        }
    }

    /// <summary>
    /// True while energy is below the default maximum.
    /// </summary>
    private bool judgeIsContinueAdd() {
        if (gdu.pullIntData(KeyType.ENERGY) >= gdu.getDefualtData(KeyType.ENERGY)) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Decides whether the countdown should run. It is false while infinite energy is active;
    /// outside "xiao3" it is true while energy is below the maximum. In "xiao3" with default 5: at
    /// load, 5 gives false and 4 gives true. Otherwise 4 gives false and 3 gives true.
    /// </summary>
    private bool judgeIsStart(bool isLoadLevel) {
        if (gdu.pullIntData(KeyType.ENERGY_INFINITE) != 0) {
            return false;
        }

        if (loadLevelName != "xiao3") {
            return judgeIsContinueAdd();
        }

        if (isLoadLevel && gdu.pullIntData(KeyType.ENERGY) == gdu.getDefualtData(KeyType.ENERGY)) {
            return false;
        }

        if (!isLoadLevel && gdu.pullIntData(KeyType.ENERGY) == gdu.getDefualtData(KeyType.ENERGY) - 1) {
            return false;
        }

        if (gdu.pullIntData(KeyType.ENERGY) < gdu.getDefualtData(KeyType.ENERGY)) {
            return true;
        }
        return false;
    }

    #region 购买疯狂体力后，检查系统是否被修改状态 以及 在低于最大体力后是否会再体力倒计时
    /// <summary>
    /// 是否检查系统时间
    /// </summary>
    /// <param name="isct"></param>
    public void checkTime(bool isct) {
        // Acts only while ENERGY_INFINITE is 1. With `isct` true, the offline stamps are updated
        // first and are refined again if the network time arrives.
        if (gdu.pullIntData(KeyType.ENERGY_INFINITE) == 1) {
            isCheckTime = isct;

            if (isCheckTime) {
                noneNetwork();
            }

            if (Application.internetReachability != NetworkReachability.NotReachable) {
                if (cnwtEnergy1 == null) {
                    cnwtEnergy1 = gameObject.AddComponent<CheckNetWorkTime>();
                }
                cnwtEnergy1.succeed = checkTimeSucceed;
                cnwtEnergy1.fail = checkTimeFail;
                cnwtEnergy1.getNetWorkTime();
            } else {
                Debug.Log("无网络连接！");
                noneNetwork();
            }
        }
    }

    void checkTimeSucceed(long timelong) {
        DateTime testTime = new DateTime(timelong);
        // The network time is always stored as this session's online play time.
        gdu.setString(stringOfThisTimePlayGame_HasInternet, timelong.ToString());

        if (isCheckTime) {
            if (gdu.hasKey(stringOfPurchseenegry_NoInternet)) {
                // A stored offline purchase time later than network time (negative days) is pulled
                // back to network time.
                if ((new DateTime(timelong) - new DateTime(long.Parse(gdu.getString(stringOfPurchseenegry_NoInternet)))).TotalDays < 0) {
                        gdu.setString(stringOfPurchseenegry_NoInternet, timelong.ToString());
                } else {
                }
            } else {
                gdu.setString(stringOfThisTimePlayGame_NoInternet, System.DateTime.Now.Ticks.ToString());
            }
        } else {
            // The online purchase time is recorded only once and kept after that.
            if (!gdu.hasKey(stringOfPurchseenegry_HasInternet)) {
                gdu.setString(stringOfPurchseenegry_HasInternet, timelong.ToString());
            } else {
            }
        }
    }

    void checkTimeFail(string error) {
        Debug.Log("error : " + error);
        noneNetwork();
    }

    void noneNetwork() {

        if (gdu.hasKey(stringOfThisTimePlayGame_NoInternet)) {
            // Any positive elapsed span, not just a full day, moves the offline play stamp forward
            // to now; an earlier local clock leaves it unchanged.
            if ((DateTime.Now - new DateTime(long.Parse(gdu.getString(stringOfThisTimePlayGame_NoInternet)))).TotalDays > 0) {
                    gdu.setString(stringOfThisTimePlayGame_NoInternet, System.DateTime.Now.Ticks.ToString());
            } else {
            }
        } else {
            gdu.setString(stringOfThisTimePlayGame_NoInternet, System.DateTime.Now.Ticks.ToString());
        }

        if (isCheckTime) {

        } else {
            // With `isCheckTime` false, the offline purchase time is written only if none exists
            // yet.
            if (!gdu.hasKey(stringOfPurchseenegry_NoInternet)) {
                gdu.setString(stringOfPurchseenegry_NoInternet, System.DateTime.Now.Ticks.ToString());
            } else { 
            
            }
        }
    }
    #endregion

    /// <summary>
    /// Ignores its argument and quits.
    /// </summary>
    public void quitGame(string s) {
        Application.Quit();
    }

    public void getPay(string codeId)
    {
        // Chooses the pay call by `mGoDa.PayType`; any other type does nothing.
        switch (mGoDa.PayType)
        {
            case PAYTYPE.PAY_MEIMEI:
                mGoDa.getPay_MM(codeId);
                break;
            case PAYTYPE.PAY_LIANTONG:
                mGoDa.getPay_MM(codeId);
                break;
            case PAYTYPE.PAY_DIANXIN:
                mGoDa.getPay_DIANXIN(codeId);
                break;

        }
        
    }

    public void setChannel(string cha) {
        // `int.Parse` throws on a non-numeric channel string.
        GlobeData_UI.payMethods_ID = int.Parse(cha);
    }
}
