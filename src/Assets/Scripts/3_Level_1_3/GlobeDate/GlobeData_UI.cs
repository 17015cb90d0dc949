/*
 * Holds the game's shared data and services in one lazily created instance that every scene
 * reaches through GetInstance. initializeGameData loads the reward, shop, cash, box, step/time,
 * energy, star-reward and week-task CSV tables once, then reads sound settings, audio clips and
 * the first-cash flag. Saved values go through hasKey/getString/setInt and their siblings, which
 * encrypt both key and value before they reach PlayerPrefs. Lists are stored as '|'-joined strings
 * on top of those calls. payMethods_ID picks the pay type, and that choice decides which cash CSV
 * loads, which pay-code array a purchase uses, and how a returned code is parsed back into a cash
 * row or a tool grant.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// Most progress fields are static, so their values belong to the type and not to the single
/// instance handed out by GetInstance.
/// </summary>
public class GlobeData_UI
{

    /// <summary>
    /// The CSV Data!
    /// THE GAME DATA IN THE CSV FILE!!
    /// </summary>
    private List<DataOfWeekTask> dataOfWeekTask;
    /// <summary>
    /// These lists stay null until loadAllDataInfo runs. Their getters return the same list
    /// objects, so a change made through one caller is seen by every other caller.
    /// </summary>
    private List<DataOfStarsReward> starsReward;
    private List<DataOfRewardEvery> rewardOfEveryDay;
    private List<DataOfShop> shopInformation;
    private List<DataOfCash> cashInformation;
    private List<DataOfBox> boxInformation;
    private List<DataOfStepOrTime> stepAndTimesInformation;
    private List<DataOfEnegry> purchseEnegryInformation;
    /// <summary>
    /// Scenes fill these int-keyed lookups. clearMyDictionary empties the three animation maps, the
    /// daily reward map and the two shop/cash item maps, but it leaves myMapButton and
    /// myMapColliderBounds alone.
    /// </summary>
    public Dictionary<int, eff_qipao> myAnimationBox = new Dictionary<int, eff_qipao>();
    public Dictionary<int, eff_qipao> myAnimationShop = new Dictionary<int, eff_qipao>();
    public Dictionary<int, eff_qipao> myAnimationCash = new Dictionary<int, eff_qipao>();
    public Dictionary<int, BoxCollider> myMapButton = new Dictionary<int, BoxCollider>();
    public Dictionary<int, Vector3> myMapColliderBounds = new Dictionary<int, Vector3>();
    public Dictionary<int, RewardInEveryDayCtrl> myRewardInEveryDayCtrl = new Dictionary<int, RewardInEveryDayCtrl>();
    public Dictionary<int, SetTheShopDataInItems> mySetShopDataLists = new Dictionary<int, SetTheShopDataInItems>();
    /// <summary>
    /// The getPay_* callbacks index this map by cash slot. For example, MM code 1 reads key 0 and
    /// DIANXIN code 245 also reads key 0, so slots must be registered from 0 upward.
    /// </summary>
    public Dictionary<int, SetTheShopDataInItems> mySetCashDataLists = new Dictionary<int, SetTheShopDataInItems>();
    public CameraCtrl myCameraCtrl;

    private static GameObject gloUICtrl;
    private static GlobelUICtrl uiCtrl;

    /// <summary>
    /// Captured once when the singleton is built. addMyDatasInList reads its curLevel to pick a
    /// slot, and its gameUICtrl to report scores.
    /// </summary>
    CalScore gameData = CalScore.GetInstance;

    /// <summary>
    /// Both are filled by isToday as "yyyy-MM-dd" strings, so two values match only when they fall
    /// on the same calendar day.
    /// </summary>
    string day_Now;
    string day_Yesterday;


    /// <summary>
    /// THE SINGER!!!
    /// </summary>
    private GlobeData_UI() { }

    /// <summary>
    /// THE DATA IN THE GAME!!
    /// </summary>
    private static GlobeData_UI globeData = null;

    private static int taskNumbers = 0;
    private static int starsRewardTimeClick = 0;


    /// <summary>
    /// Used as the fallback in getTheMusicAndSoundState. SoundState is also written to
    /// NGUITools.soundVolume, so 1 plays at full volume and 0 mutes NGUI sounds.
    /// </summary>
    private static int musicState = 1;
    private static int soundState = 1;

    /// <summary>
    /// ///////////////////////////////Music//
    /// </summary>
    public AudioClip general;
    public AudioClip callTipsClip;
    /// <summary>
    /// playGetStarsSound plays star[i] for the i-th star, so at most three stars can be animated in
    /// one call.
    /// </summary>
    public AudioClip[] star = new AudioClip[3];

    /// <summary>
    /// ///////////////////////////////////////////////////////////Cash
    /// </summary>

    private static bool isOpenFirstCash = false;
    private static bool isFirstCash = false;
    /// <summary>
    /// PlayerPrefs key whose presence marks that cash was used. getTheFirstCashState sets
    /// IsFirstCash to true only while this key is absent.
    /// </summary>
    public static string firstUseCash = "FirstTimeUseCash";


    /// <summary>
    /// True while playGetStarsSound is running, and cleared once the last star has been shown.
    /// </summary>
    public static bool isStarOutAll = false;

    /// <summary>
    /// Counter read by canMoveCamera: zero means the camera may not move, and any other value means
    /// it may.
    /// </summary>
    private static int cameraStopNums = 0;

    private static bool isClick = false;

    private static Dictionary<int, int> levelStras = new Dictionary<int, int>();
    private static Dictionary<int, int> levelScore = new Dictionary<int, int>();
    private static int currentMap = 0;
    private static int timesOfTheMonth = 0;
    private static int lastSenceNumber = 0;

    /// <summary>
    /// Keyed by the level number parsed from a transform's name. Both maps are filled together by
    /// addLevelTransInList, so they hold the same keys.
    /// </summary>
    private static Dictionary<int, Transform> levelTrans = new Dictionary<int, Transform>();


    private static Dictionary<int, Vector3> levelPos = new Dictionary<int, Vector3>();

    /// <summary>
    /// The position in this array is the KeyType's integer value. pullIntData and changeIntData use
    /// (int)kt directly as the index, so KeyType's first eight members must keep this order.
    /// </summary>
    private string[] dataInt_keys = new string[8] { "tools_shuanxin",
                                                    "tools_chuizi",
                                                    "tools_jiaohuan",
                                                    "tools_hengshu",
                                                    "tools_jewel",
                                                    "money",
                                                    "energy",
                                                    "energy_inf"
                                                  };

    /// <summary>
    /// Default values in the same order as dataInt_keys. Only energy (position 6) starts above
    /// zero, at 5, when nothing has been saved yet.
    /// </summary>
    private int[] defualtIntNums = new int[8] {0, 0, 0, 0, 0, 0, 5, 0};

    /// <summary>
    /// Positions 0–3 are the cash codes that sendPay_MM picks by price. Positions 4–13 are the
    /// tool, step and time codes handed out by setThePayCodeOfTools.
    /// </summary>
    public static string[] payCodeAll_MM = new string[] { "MM_PAYCODE_001", "MM_PAYCODE_002", "MM_PAYCODE_003",
                                                         "MM_PAYCODE_004", "MM_PAYCODE_005", "MM_PAYCODE_006",
                                                         "MM_PAYCODE_007", "MM_PAYCODE_008", "MM_PAYCODE_009",
                                                         "MM_PAYCODE_010", "MM_PAYCODE_011", "MM_PAYCODE_012",
                                                         "MM_PAYCODE_013", "MM_PAYCODE_014"
                                                        };

    /// <summary>
    /// This array has one entry fewer than the MM array. Positions 0–2 are cash codes and 3–12 are
    /// tool, step and time codes, so each tool index here is one below its MM index.
    /// </summary>
    public static string[] payCodeAll_DIANXIN = new string[] { "DX_PAYCODE_245", "DX_PAYCODE_246", "DX_PAYCODE_247",
                                                              "DX_PAYCODE_248", "DX_PAYCODE_249", "DX_PAYCODE_250",
                                                              "DX_PAYCODE_251", "DX_PAYCODE_252", "DX_PAYCODE_253",
                                                              "DX_PAYCODE_254", "DX_PAYCODE_255", "DX_PAYCODE_256",
                                                              "DX_PAYCODE_257"
                                                             };

    public static string[] payCodeAll_LIANTONG = new string[] { "001", "002", "003",
                                                              "004", "005", "006",
                                                              "007", "008", "009",
                                                              "010", "011", "012",
                                                              "013", "014"
                                                             };


    /// <summary>
    /// Read by payType: 0, 1 and 2 pick a pay channel, and any other value, including the starting
    /// -1, means PAY_NOPAY.
    /// </summary>
    public static int payMethods_ID = -1;

    private static int newPlayerGetCoin_ANDROID = 2000;
    private static int newPlayerGetCoin_IOS = 200;
    private static int newPlayerGetCoin_WP = 2000;



    /// <summary>
    /// THE FUNTION USED IN THE GAME!!!
    /// </summary>
    public static GlobeData_UI GetInstance
    {
        get
        {
            // Built on the first access. Because the constructor is private, this is the only
            // place an instance is made.
            if (globeData == null)
            {
                globeData = new GlobeData_UI();
            }
            return globeData;
        }
    }

    public List<DataOfWeekTask> DataOfWeekTask
    {
        get { return dataOfWeekTask; }
    }

    public int TaskNumbers
    {
        get
        {
            return taskNumbers;
        }
        set { taskNumbers = value; }

    }

    public List<DataOfStarsReward> StarsReward
    {
        get { return starsReward; }
    }

    public int StarsRewardTimeClick
    {
        get{return starsRewardTimeClick;}
        set { starsRewardTimeClick = value; }
    }

    public List<DataOfRewardEvery> RewardOfEveryDay
    {
        get { return rewardOfEveryDay; }
    }

    public List<DataOfShop> DataOfShop
    {
        get { return shopInformation; }
    }

    public List<DataOfCash> DataOfCash
    {
        get { return cashInformation; }
    }

    public List<DataOfBox> DataOfBox
    {
        get { return boxInformation; }
    }

    public List<DataOfStepOrTime> StepAndTimesInformation
    {
        get { return stepAndTimesInformation; }
    }

    public List<DataOfEnegry> PurchseEnegryInformation
    {
        get { return purchseEnegryInformation; }
    }

    public int MusicState
    {
        get{ return musicState;}
        set { musicState = value; }
    }

    public int SoundState
    {
        get { return soundState; }
        set { soundState = value; }
    }

    public bool IsOpenFirstCash
    {
        get { return isOpenFirstCash; } 
        set { isOpenFirstCash = value; }
    }

    public bool IsFirstCash
    {
        get { return isFirstCash; }
        set { isFirstCash = value; }
    }


    /// <summary>
    /// dataOfWeekTask is the last list loadAllDataInfo fills, so once it is non-null later calls
    /// skip the reload.
    /// </summary>
    public void initializeGameData()
    {
        if (dataOfWeekTask == null)
        {
            loadAllDataInfo();
        }
    }

    private void loadAllDataInfo()
    {
        //REWARD DATA FOR GAME!!!
        rewardOfEveryDay = CSVReader.LoadCSV<DataOfRewardEvery>("InformationsOfShopAndReward/InformationOfRewardInEveryDay");

        //BOX DATA FOR GAME!!!
        boxInformation = CSVReader.LoadCSV<DataOfBox>("InformationsOfShopAndReward/InformationOfBox");

        //SHOP DATA FOR GAME!!!
        shopInformation = CSVReader.LoadCSV<DataOfShop>("InformationsOfShopAndReward/InformationOfShop");

        //CASH DATA FOR GAME!!!
        if (PayType == PAYTYPE.PAY_NOPAY)
        {
            // The cash table depends on PayType at the moment of loading. PAY_MEIMEI and
            // PAY_LIANTONG share the _MM file, and PAY_DIANXIN reads its own file. payMethods_ID
            // must therefore be set before the first initializeGameData call, or the no-pay file
            // is used.
            cashInformation = CSVReader.LoadCSV<DataOfCash>("InformationsOfShopAndReward/InformationOfCash");
        }
        else if (PayType == PAYTYPE.PAY_MEIMEI | PayType == PAYTYPE.PAY_LIANTONG)
        {
            cashInformation = CSVReader.LoadCSV<DataOfCash>("InformationsOfShopAndReward/InformationOfCash_MM");
        }
        else if (PayType == PAYTYPE.PAY_DIANXIN)
        {
            cashInformation = CSVReader.LoadCSV<DataOfCash>("InformationsOfShopAndReward/InformationOfCash_DIANXIN");
        }

        //STEP AND TIME DATA FOR GAME!!!
        stepAndTimesInformation = CSVReader.LoadCSV<DataOfStepOrTime>("InformationsOfShopAndReward/InformationOfStepAndTime");

        //PURCHSE ENGERY DATA FOR GAME!!!
        purchseEnegryInformation = CSVReader.LoadCSV<DataOfEnegry>("InformationsOfShopAndReward/InformationOfEnegry");

        //STARSREWARD DATA FOR GAME!!!
        starsReward = CSVReader.LoadCSV<DataOfStarsReward>("InformationsOfShopAndReward/informationOfStarsReward");

        //WEEKTASK DATA FOR GAME
        dataOfWeekTask = CSVReader.LoadCSV<DataOfWeekTask>("InformationsOfShopAndReward/InformationOfWeekTask");

        // Runs after the CSV tables are in place, so start-up state is read once per successful
        // load. It is public and can also be called again on its own.
        beginOnStartGame();
    }


    public void beginOnStartGame()
    {
        //SWITCH ON!!!
        getTheMusicAndSoundState();
        getMyAudioClips();

        getTheFirstCashState();
    }

    public void getTheFirstCashState()
    {
        if (!hasKey(firstUseCash))
        {
            IsFirstCash = true;
        }
        else
        {
            IsFirstCash = false;
        }
    }

    public void getTheMusicAndSoundState()
    {
        // The current static value is passed as the default, so on a first run with nothing saved
        // both settings stay at 1.
        MusicState = getInt("MusicStateInformation", MusicState);
        SoundState = getInt("SoundStateInformation", SoundState);
        NGUITools.soundVolume = SoundState;
    }

    public void setTheMusicAndSoundState()
    {
        // Saved as encrypted strings through setInt. Read them back with getInt, not
        // PlayerPrefs.GetInt.
        setInt("MusicStateInformation", MusicState);
        setInt("SoundStateInformation", SoundState);

        NGUITools.soundVolume = SoundState;
    }

    /// <summary>
    /// Resizes parent to countNeed children, where count is taken as how many it has now. Growing
    /// clones child 0, so at least one child must exist. Shrinking destroys children at positions
    /// countNeed through count-1; for example, count 5 and countNeed 3 destroys children 3 and 4.
    /// Finally each kept child and its first child are renamed to their index.
    /// </summary>
    public void changeTheItemsName(int count,Transform parent,int countNeed)
    {
        if (count == countNeed)
        {
            return;
        }
        if (count < countNeed)
        {
            for (int i = count; i < countNeed; i++)
            {
                GameObject go = NGUITools.AddChild(parent.gameObject, parent.GetChild(0).gameObject);
            }
        }
        else if (count > countNeed)
        {
            for (int i = countNeed; i < count; i++)
            {
                // Unity's Destroy takes effect at the end of the frame. The renaming loop below
                // only touches positions below countNeed, which are never among the destroyed
                // children.
                GameObject.Destroy(parent.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < countNeed; i++)
        {
            parent.GetChild(i).name = i.ToString();
            parent.GetChild(i).GetChild(0).name = i.ToString();
        }
    }

    public GameObject GloUICtrl
    {
        get
        {
            return gloUICtrl;
        }
        set
        {
            gloUICtrl = value;
        }
    }
    public GlobelUICtrl UICtrl
    {
        get
        {
            return uiCtrl;
        }
        set
        {
            uiCtrl = value;
        }
    }

    public bool isMobilePlayer()
    {
        // Returns true for every runtime platform except the Windows editor. Score reporting in
        // addMyDatasInList depends on this check.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares today's date string with the date saved under MenuUICtrl.hadSignToday. When nothing
    /// is saved, yesterday's date is used instead, so the result is false.
    /// </summary>
    public bool isToday()
    {
        day_Now = DateTime.Now.ToString("yyyy-MM-dd");
        if (hasKey(MenuUICtrl.hadSignToday))
        {
            day_Yesterday = getString(MenuUICtrl.hadSignToday);
        }
        else
        {
            day_Yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        }

        if (day_Now == day_Yesterday)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Call this when the scene that registered these items goes away, so entries that point to
    /// destroyed objects are dropped.
    /// </summary>
    public void clearMyDictionary()
    {
        myAnimationBox.Clear();
        myAnimationShop.Clear();
        myAnimationCash.Clear();
        myRewardInEveryDayCtrl.Clear();
        mySetShopDataLists.Clear();
        mySetCashDataLists.Clear();
    }

    /// <summary>
    /// Lays children out in a line centered on index countx/2 (integer division), with a step of
    /// (pos_X, pos_Y). With 5 children the multipliers are -2 to 2. With 4 children they are -2 to
    /// 1. Each child is renamed to its multiplier.
    /// </summary>
    public void setBackGroundPos(Transform mtrans,float pos_X,float pos_Y)
    {
        int countx = mtrans.childCount;
        for (int i = 0; i < countx;++i )
        {
            mtrans.GetChild(i).localPosition = new Vector3(pos_X, pos_Y, 0) * (i - countx / 2);
            mtrans.GetChild(i).name = (i - countx / 2).ToString();
        }
    }

    /// <summary>
    /// Opening animation for a panel. It must be started with StartCoroutine from a MonoBehaviour,
    /// because this class is not one. Buttons are disabled first, so clicks during the animation do
    /// nothing. They are re-enabled and reset to Normal after about nine frames. The rotation runs
    /// for 1.5 × time, so it can still be turning when the buttons come back.
    /// </summary>
    public IEnumerator callMyTabelOnTheOrigin(GameObject obj,float scale,float time,Vector3 rotationFrom,Vector3 rotationTo,UISprite mSprite)
    {
        UIButton[] myButtons = obj.GetComponentsInChildren<UIButton>();
        int countButtons = myButtons.Length;
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = false;
        }

        yield return new WaitForEndOfFrame();

        // Sets the panel's inner content, obj's first grandchild, to 0.8 × GlobelUICtrl.deleta_X
        // before the tweens start.
        obj.transform.GetChild(0).GetChild(0).localScale = new Vector3(1, 1, 1) * GlobelUICtrl.deleta_X * 0.8f;
        // Starts the sprite almost invisible at unit scale, so the TweenAlpha below fades it in
        // from near zero.
        mSprite.alpha = 0.01f;
        mSprite.transform.localScale = Vector3.one;
        yield return new WaitForEndOfFrame();
        // ignoreTimeScale lets the iTween animations run even while the game's time scale is
        // paused.
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(scale, scale, 1), "ignoreTimeScale", true,
                                         "time", time, "islocal", true));
        // With time 0 this snaps obj to rotationFrom at once. RotateTo then turns it to rotationTo
        // over 1.5 × time.
        iTween.RotateFrom(obj, iTween.Hash("rotation", rotationFrom, "ignoreTimeScale", true,
                                         "time", 0, "islocal", true));
        iTween.RotateTo(obj, iTween.Hash("rotation", rotationTo, "ignoreTimeScale", true,
                                         "time", 1.5f * time, "islocal", true));
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        // Fades the sprite to an alpha equal to scale, over scale × time × 0.5 seconds. For
        // example, scale 1 and time 0.4 fade it to 1 over 0.2 seconds.
        TweenAlpha.Begin(mSprite.gameObject, scale * time * 0.5f, scale);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        // A zero-time ScaleTo snaps obj to its final scale, so it ends there even if the earlier
        // scale tween has not finished.
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(scale, scale, 1), "ignoreTimeScale", true,
                                         "time", 0, "islocal", true));
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = true;
            myButtons[i].SetState(UIButtonColor.State.Normal, true);
        }
    }

    /// <summary>
    /// Shorter form of the opening animation: no rotation and no inner-content scaling. It uses the
    /// same alpha fade and the same snap to the final scale before the buttons are re-enabled.
    /// </summary>
    public IEnumerator callMyTabelOnTheOrigin(GameObject obj, float scale, float time, UISprite mSprite)
    {
        UIButton[] myButtons = obj.GetComponentsInChildren<UIButton>();
        int countButtons = myButtons.Length;
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = false;
        }
        yield return new WaitForEndOfFrame();

        mSprite.alpha = 0.01f;
        mSprite.transform.localScale = Vector3.one;
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(scale, scale, 1), "ignoreTimeScale", true,
                                         "time", time, "islocal", true));
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        TweenAlpha.Begin(mSprite.gameObject, scale * time * 0.5f, scale);
        yield return new WaitForEndOfFrame();
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(scale, scale, 1), "ignoreTimeScale", true,
                                         "time", 0, "islocal", true));
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = true;
            myButtons[i].SetState(UIButtonColor.State.Normal, true);
        }
    }

    public void playSound(AudioClip clip)
    {
        // NGUITools.PlaySound scales the clip by NGUITools.soundVolume, so a SoundState of 0 set
        // earlier silences it.
        NGUITools.PlaySound(clip);
    }

    public void getMyAudioClips()
    {
        // Resources.Load returns null when no asset exists at the path, and the as-cast also gives
        // null if the asset is not an AudioClip.
        general = Resources.Load("Music/general") as AudioClip ;
        callTipsClip = Resources.Load("Music/appear") as AudioClip;
        star[0] = Resources.Load("Music/star1") as AudioClip;
        star[1] = Resources.Load("Music/star2") as AudioClip;
        star[2] = Resources.Load("Music/star3") as AudioClip;
    }

    /// <summary>
    /// For each of the first index stars, the star starts at five times its size, appears after 0.1
    /// s, shrinks to full size over 0.2 s while star[i] plays, and its back sprite is hidden 0.2 s
    /// later. That is about 0.3 s per star, and index must not exceed 3.
    /// </summary>
    public IEnumerator playGetStarsSound(UISprite[] myStar, int index,UISprite[] myStBack)
    {
        isStarOutAll = true;
        for (int i = 0; i < index; i++)
        {
            myStar[i].transform.localScale = Vector3.one * 5;
            yield return new WaitForSeconds(0.1f);
            myStar[i].alpha = 1;
            iTween.ScaleTo(myStar[i].gameObject, iTween.Hash("scale", Vector3.one, "ignoreTimeScale", true,
                                                            "time", 0.2f,"islocal",true));
            playSound(star[i]);
            yield return new WaitForSeconds(0.2f);
            myStBack[i].alpha = 0;
        }
        isStarOutAll = false;
    }

    /// <summary>
    /// The aspect lock is freed so MakePixelPerfect can restore the sprite's native size and ratio.
    /// The ratio is then locked on width (xOrY 0) or height (any other value), so SetDimensions
    /// keeps only the driving side at sizex and derives the other. For example, a 100×50 sprite
    /// with xOrY 0 and sizex 80 becomes 80×40.
    /// </summary>
    public void changeTheSpriteSize(UISprite mySprite, int xOrY, int sizex)
    {
        mySprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        mySprite.MakePixelPerfect();
        mySprite.keepAspectRatio = xOrY == 0 ? UIWidget.AspectRatioSource.BasedOnWidth : UIWidget.AspectRatioSource.BasedOnHeight;
        mySprite.SetDimensions(sizex, sizex);
    }

    public int CameraStopNums
    {
        get
        {
            return cameraStopNums;
        }
        set
        {
            cameraStopNums = value;
        }
    }

    public bool canMoveCamera()
    {
        return CameraStopNums == 0 ? false : true;
    }

    public bool IsClick
    {
        get
        {
            return isClick;
        }
        set
        {
            isClick = value;
        }
    }


    /*
     * Add the function of send the key value and the data value and 
     * the list datas diffrent with each level!!!
     * 
     */

    /// <summary>
    /// the TOTAL gameObject and data!!
    /// </summary>

    private List<int> starsInSignleLevel = new List<int>();
    /// <summary>
    /// Each list holds one entry per level, indexed by gameData.curLevel. The boss lists follow the
    /// same curLevel numbering as the normal lists.
    /// </summary>
    private List<int> starsInSignleBossLevel = new List<int>();
    private List<int> scoreInSignleLevel = new List<int>();
    private List<int> scoreInSignleBossLevel = new List<int>();


    public List<int> StarsInSignleLevel
    {
        get { return starsInSignleLevel; }
        set { starsInSignleLevel = value; }
    }
    public List<int>  StarsInSignleBossLevel
    {
        get { return starsInSignleBossLevel; }
        set { starsInSignleBossLevel = value; }
    }
    public Dictionary<int, int> LevelStras
    {
        get { return levelStras; }
        set { levelStras = value; }
    }

    public List<int>  ScoreInSignleLevel
    {
        get { return scoreInSignleLevel; }
        set { scoreInSignleLevel = value; }
    }
    public List<int>  ScoreInSignleBossLevel
    {
        get { return scoreInSignleBossLevel; }
        set { scoreInSignleBossLevel = value; }
    }
    public Dictionary<int, int> LevelScore
    {
        get { return levelScore; }
        set { levelScore = value; }
    }

    /// <summary>
    /// A list is replaced only when its key has been saved. Otherwise the list already in memory is
    /// kept.
    /// </summary>
    public void getDatasOfSignleLevel()
    {
        if (hasKey("StarsInSignleLevel"))
        {
            StarsInSignleLevel = getDatasFromList<int>("StarsInSignleLevel");
        }


        if (hasKey("ScoreInSignleLevel"))
        {
            ScoreInSignleLevel = getDatasFromList<int>("ScoreInSignleLevel");
        }


        if (hasKey("StarsInSignleBossLevel"))
        {
            StarsInSignleBossLevel = getDatasFromList<int>("StarsInSignleBossLevel");
        }


        if (hasKey("ScoreInSignleBossLevel"))
        {
            ScoreInSignleBossLevel = getDatasFromList<int>("ScoreInSignleBossLevel");
        }
    }


    /// <summary>
    /// Records a level result and keeps the best values. When the list has no slot at curLevel yet,
    /// the value is appended. It lands at curLevel only when Count equals curLevel, so levels are
    /// expected to be recorded in order. An existing slot is overwritten only by a higher value.
    /// Every change is saved at once.
    /// </summary>
    public void addMyDatasInList(int stars, int score)
    {

        if (StarsInSignleLevel.Count <= gameData.curLevel)
        {
            StarsInSignleLevel.Add(stars);
            setDatasInList<int>("StarsInSignleLevel", StarsInSignleLevel);
        }
        else
        {
            if (StarsInSignleLevel[gameData.curLevel] < stars)
            {
                StarsInSignleLevel[gameData.curLevel] = stars;
                setDatasInList<int>("StarsInSignleLevel", StarsInSignleLevel);
            }
        }


        if (ScoreInSignleLevel.Count <= gameData.curLevel)
        {
            ScoreInSignleLevel.Add(score);
            setDatasInList<int>("ScoreInSignleLevel", ScoreInSignleLevel);
            // A new best score is reported only when isMobilePlayer is true and a game UI exists.
            // Both conditions are plain bools, so evaluating both sides with & is harmless.
            if (isMobilePlayer()&gameData.gameUICtrl!=null)
            {
                gameData.gameUICtrl.sendMaxScoreToKTPLAY();
            }
        }
        else
        {
            if (ScoreInSignleLevel[gameData.curLevel] < score)
            {
                ScoreInSignleLevel[gameData.curLevel] = score;
                setDatasInList<int>("ScoreInSignleLevel", ScoreInSignleLevel);
                if (isMobilePlayer()&gameData.gameUICtrl!=null)
                {
                    gameData.gameUICtrl.sendMaxScoreToKTPLAY();
                }
            }
        }
    }

    /// <summary>
    /// Same best-value rules as addMyDatasInList, applied to the boss lists and indexed by the same
    /// gameData.curLevel.
    /// </summary>
    public void addMyBossDatasInList_BOSS(int stars, int score)
    {

        if (StarsInSignleBossLevel.Count <= gameData.curLevel)
        {
            StarsInSignleBossLevel.Add(stars);
            setDatasInList<int>("StarsInSignleBossLevel", StarsInSignleBossLevel);
        }
        else
        {
            if (StarsInSignleBossLevel[gameData.curLevel] < stars)
            {
                StarsInSignleBossLevel[gameData.curLevel] = stars;
                setDatasInList<int>("StarsInSignleBossLevel", StarsInSignleBossLevel);
            }
        }


        if (ScoreInSignleBossLevel.Count <= gameData.curLevel)
        {
            ScoreInSignleBossLevel.Add(score);
            setDatasInList<int>("ScoreInSignleBossLevel", ScoreInSignleBossLevel);
            if (isMobilePlayer() & gameData.gameUICtrl != null)
            {
                gameData.gameUICtrl.sendMaxScoreToKTPLAY();
            }
        }
        else
        {
            if (ScoreInSignleBossLevel[gameData.curLevel] < score)
            {
                ScoreInSignleBossLevel[gameData.curLevel] = score;
                setDatasInList<int>("ScoreInSignleBossLevel", ScoreInSignleBossLevel);
                if (isMobilePlayer() & gameData.gameUICtrl != null)
                {
                    gameData.gameUICtrl.sendMaxScoreToKTPLAY();
                }
            }
        }
    }



    /// <summary>
    /// Reloads both lists from storage first, then sums them. For example, stars [3, 2] and boss
    /// stars [1] give 6.
    /// </summary>
    public int getAllTheStars()
    {
        getDatasOfSignleLevel();
        int countsl = starsInSignleLevel.Count;
        int countsbl = starsInSignleBossLevel.Count;
        int stars = 0;
        int counts1 = 0;
        int counts2 = 0;
        for (int i = 0; i < countsl; i++)
        {
            counts1 += starsInSignleLevel[i];
        }
        for (int i = 0; i < countsbl; i++)
        {
            counts2 += starsInSignleBossLevel[i];
        }

        stars = counts1 + counts2;

        return stars;
    }

    /// <summary>
    /// Sums normal and boss scores, then divides by 1000 using integer division, which drops the
    /// remainder. For example, 12345 + 800 = 13145 gives 13.
    /// </summary>
    public int getAllTheScore()
    {
        getDatasOfSignleLevel();
        int countsl = ScoreInSignleLevel.Count;
        int countsbl = ScoreInSignleBossLevel.Count;
        int scoreInThousands = 0;
        int counts1 = 0;
        int counts2 = 0;
        for (int i = 0; i < countsl; i++)
        {
            counts1 += ScoreInSignleLevel[i];
        }
        for (int i = 0; i < countsbl; i++)
        {
            counts2 += ScoreInSignleBossLevel[i];
        }

        scoreInThousands = (counts1 + counts2) / 1000;

        return scoreInThousands;
    }

    public int CurrentMap
    {
        get { return currentMap; }
        set { currentMap = value; }
    }

    public int TimesOfTheMonth
    {
        get { return timesOfTheMonth; }
        set { timesOfTheMonth = value; }
    }

    public int LastSenceNumber
    {
        get { return lastSenceNumber; }
        set { lastSenceNumber = value; }
    }

    public Dictionary<int, Transform> LevelTrans
    {
        get { return levelTrans; }
        set { levelTrans = value; }
    }

    public Dictionary<int, Vector3> LevelPos
    {
        get { return levelPos; }
        set { levelPos = value; }
    }

    /// <summary>
    /// name must be a whole number, because int.Parse throws otherwise. The first transform
    /// registered for a number wins, and its world position is captured at that moment. Later calls
    /// with the same number change nothing.
    /// </summary>
    public void addLevelTransInList(string name, Transform mTran)
    {
        int thisKey = int.Parse(name);
        if (LevelTrans.ContainsKey(thisKey))
        {
        }
        else
        {
            LevelTrans.Add(thisKey, mTran);
            LevelPos.Add(thisKey, mTran.position);
        }
    }


    /// ///MAP XAIO MIN 

    public float getMyAxisY(float N, float n, float r)
    {
        // Gives the y of point n out of N evenly spaced points on a circle of radius r, at angle
        // 2πn/N. For example, N = 4 and n = 1 gives the angle π/2, so y = r and getMyAxisX gives
        // 0.
        return Mathf.Sin((n * Mathf.PI * 2) / N) * r;
    }

    public float getMyAxisX(float N, float n, float r)
    {
        return Mathf.Cos((n * Mathf.PI * 2) / N) * r;
    }

    /// <summary>
    /// Places point n of N on an arc instead of a full circle. arcAngle is the unsigned angle
    /// between v1 and v2, about 127°. Atan ignores the signs of v2, so π is added to point the
    /// start the way v2 actually does, at about 249°. Moving n from 0 to N sweeps from v2's
    /// direction round to v1's direction, at about 16°.
    /// </summary>
    public float getMyAxis_Y(float N, float n, float r)
    {
        Vector3 v1 = new Vector3(70f, 20f, 0f);
        Vector3 v2 = new Vector3(-27f, -70f, 0f);
        float arcAngle = Vector3.Angle(v1, v2) / 180.0f * Mathf.PI;
        float startAngle = Mathf.Atan(v2.y / v2.x);
        return Mathf.Sin((n * arcAngle) / N + startAngle + Mathf.PI) * r;
    }

    public float getMyAxis_X(float N, float n, float r)
    {
        Vector3 v1 = new Vector3(70f, 20f, 0f);
        Vector3 v2 = new Vector3(-27f, -70f, 0f);
        float arcAngle = Vector3.Angle(v1, v2)/180.0f*Mathf.PI;
        float startAngle = Mathf.Atan(v2.y / v2.x);
        return Mathf.Cos((n * arcAngle) / N + startAngle + Mathf.PI) * r;
    }

    /// <summary>
    /// The curve starts and ends at ver.x + addX and dips to ver.x at 0.4 s.
    /// </summary>
    public AnimationCurve getMyAnimationCurveX(Vector3 ver, float addX, float addY, float addZ)
    {
        AnimationCurve curveX = new AnimationCurve();
        curveX.AddKey(0, ver.x + addX);
        curveX.AddKey(0.4f, ver.x);
        curveX.AddKey(0.8f, ver.x + addX);
        return curveX;
    }

    /// <summary>
    /// Builds a looping 2-second squash-and-stretch on localScale. x swings between ver.x and ver.x
    /// × (1 + 1/_x), while y moves the other way between (1 - 1/_y) and (1 + 1/_y). For example, _x
    /// = 10 makes x peak at 1.1 × ver.x. _x and _y must be non-zero. mtran needs a legacy Animation
    /// component.
    /// </summary>
    public void addAnimation(Transform mtran, Vector3 ver, float _x,float _y)
    {

        AnimationCurve curveX = new AnimationCurve();
        AnimationCurve curveY = new AnimationCurve();

        
        //MY X!!!
        curveX.AddKey(0, ver.x);
        curveX.AddKey(0.2f, ver.x*(1+1/_x));
        curveX.AddKey(0.6f, ver.x);
        curveX.AddKey(1f, ver.x*(1+1/_x));
        curveX.AddKey(1.4f, ver.x);
        curveX.AddKey(1.8f, ver.x*(1+1/_x));
        curveX.AddKey(2f, ver.x);

        //MY Y!!!
        curveY.AddKey(0, ver.y);
        curveY.AddKey(0.2f, ver.y * (1-1/_y));
        curveY.AddKey(0.6f, ver.y*(1+1/_y));
        curveY.AddKey(1f, ver.y * (1-1/_y));
        curveY.AddKey(1.4f, ver.y * (1+1/_y));
        curveY.AddKey(1.8f, ver.y * (1-1/_y));
        curveY.AddKey(2f, ver.y);

        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", curveX);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", curveY);
        mtran.animation.AddClip(clip, "asd");
        mtran.animation.wrapMode = WrapMode.Loop;
        // PlayQueued waits for whatever is already playing on this Animation before the looping
        // clip starts.
        mtran.animation.PlayQueued("asd");
    }

    /// <summary>
    /// Loops a 0.5-second move of localPosition x and y from 0 to ver, so each loop jumps back to
    /// the origin. z is not animated.
    /// </summary>
    public void addPosAnimation(Transform mtran, Vector3 ver)
    {
        AnimationCurve curveX = new AnimationCurve();
        AnimationCurve curveY = new AnimationCurve();

        //MY X!!!
        curveX.AddKey(0, 0);
        curveX.AddKey(0.5f, ver.x);

        //MY Y!!!
        curveY.AddKey(0, 0);
        curveY.AddKey(0.5f, ver.y);

        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
        mtran.animation.AddClip(clip, "asd");
        mtran.animation.wrapMode = WrapMode.Loop;
        mtran.animation.PlayQueued("asd");
    }

    public string addCommaInString(long number)
    {
        string mystr = "";
        if (number == 0)
        {
            // The "#,###" format prints nothing for zero, because # marks optional digits, so zero
            // is handled here.
            return "0";
        }
        // Inserts group separators for the current culture; for example, 1234567 becomes
        // "1,234,567".
        mystr = number.ToString("#,###");
        return mystr;
    }
    /***********************************************************************
     * 
     *      MAKING INFORMATION DATA WITH SECURITY!!!
     *      
     *      KEY AND VALUES WITH ENCRYPTION!!!!
     ***********************************************************************/


    public bool hasKey(string key)
    {
        // Stored keys are encrypted, so each lookup encrypts the plain key the same way before
        // asking PlayerPrefs.
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        return PlayerPrefs.HasKey(recryptKey);
    }

    public void deleteKey(string key)
    {
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        PlayerPrefs.DeleteKey(recryptKey);
    }


    public void setString(string key, string values)
    {
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        string recryptValue = DataEncryption.EncryptDES(values, "CHANGEME");
        // Both key and value are encrypted, so the saved entry can only be read back through
        // getString or a getter built on it.
        PlayerPrefs.SetString(recryptKey, recryptValue);

    }
    public string getString(

        string key)
    {
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        string recryptValue = PlayerPrefs.GetString(recryptKey);
        return DataEncryption.DecryptDES(recryptValue, "CHANGEME");
    }

    public void setInt(string key, int values)
    {
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        string recryptValue = DataEncryption.EncryptDES(values.ToString(), "CHANGEME");
        // The number is saved as an encrypted string, not as a PlayerPrefs int. Only getInt can
        // read it back.
        PlayerPrefs.SetString(recryptKey, recryptValue);
    }


    /// <summary>
    /// Returns defaultInt when the key is missing or the decrypted text does not parse as an int. A
    /// bad value therefore never throws to the caller.
    /// </summary>
    public int getInt(string key, int defaultInt)
    {
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        if (PlayerPrefs.HasKey(recryptKey))
        {
            string recryptValue = PlayerPrefs.GetString(recryptKey);
            string value = DataEncryption.DecryptDES(recryptValue, "CHANGEME");
            try
            {
                return int.Parse(value);
            }
            catch
            {
                return defaultInt;
            }
        }
        else
        {
            return defaultInt;
        }
    }

    public void setFloat(string key, float values)
    {
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        string recryptValue = DataEncryption.EncryptDES(values.ToString(), "CHANGEME");
        PlayerPrefs.SetString(recryptKey, recryptValue);
    }


    /// <summary>
    /// Mirrors getInt: the default is returned for a missing key or for text float.Parse rejects.
    /// </summary>
    public float getFloat(string key, float defaultFloat)
    {
        string recryptKey = DataEncryption.EncryptDES(key, "CHANGEME");
        if (PlayerPrefs.HasKey(recryptKey))
        {
            string recryptValue = PlayerPrefs.GetString(recryptKey);
            string value = DataEncryption.DecryptDES(recryptValue, "CHANGEME");
            try
            {
                return float.Parse(value);
            }
            catch
            {
                return defaultFloat;
            }
        }
        else
        {
            return defaultFloat;
        }
    }


    /// <summary>
    /// Shared buffer for setVector3. It is cleared after every use, so one call's values never
    /// carry into the next.
    /// </summary>
    List<float> mVer = new List<float>();
    public void setVector3(string key, Vector3 ver)
    {
        mVer.Add(ver.x);
        mVer.Add(ver.y);
        mVer.Add(ver.z);
        // Saved as "x|y|z" through setDatasInList, so the vector shares the list format.
        setDatasInList<float>(key, mVer);
        mVer.Clear();
    }

    public Vector3 getVector3(string key, Vector3 mV)
    {
        if (hasKey(key))
        {
            List<float> mList = getDatasFromList<float>(key);
            return new Vector3(getFloat(key, mList[0]), getFloat(key, mList[1]), getFloat(key, mList[2]));
        }
        else
        {
            return mV;
        }
    }



    /*
     * The datas in List can be want!!!
     */

    public bool setDatasInList<T>(string key, List<T> list)
    {
        if (list.Count == 0) return false;
        StringBuilder stb = new StringBuilder();
        for (int i = 0; i < list.Count - 1; i++)
        {
            stb.Append(list[i]).Append("|");
        }
        stb.Append(list[list.Count - 1]);
        string values = stb.ToString();
        try
        {
            setString(key, values);
        }
        catch
        {
            return false;
        }
        return true;
    }
    /*
     * The datas String for change a list dare!!!
     */

    public List<T> getDatasFromList<T>(string  key)
    {
        List<T> mList = new List<T>();

        string strs = getString(key);
        string[] mStr = strs.Split('|');
        if (mStr[0].Equals(string.Empty)) return null;
        T thisData=default(T);
        for (int i = 0; i < mStr.Length; i++)
        {
                if (!mStr[i].Equals(string.Empty))
                {
                    try
                    {
                        // When a piece fails to convert, the error is logged. thisData then still
                        // holds the last value that did convert, or default(T) before any did, and
                        // that value is added in place of the bad piece.
                        thisData = (T)Convert.ChangeType(mStr[i], typeof(T));
                    }
                    catch
                    {
                        Debug.LogError("This  is "+typeof(T).Name.ToLower());
                    }
                    try
                    {
                        mList.Add(thisData);
                    }
                    catch
                    {
                        Debug.LogError("Type  wrong!");
                    }
                }
        }
        return mList;
    }


    /// <summary>
    /// Maps a tool to its UmengStatistics name, where TOOLS_HENGSHU uses tools_shandian. Any other
    /// KeyType gives an empty string.
    /// </summary>
    public string setTheKeyOfTools(KeyType kt)
    {
        if (kt == KeyType.TOOLS_CHUIZI)
        {
            return UmengStatistics.tools_chuizi;
        }
        else if (kt == KeyType.TOOLS_SHUAXIN)
        {
            return UmengStatistics.tools_shuaxin;
        }
        else if (kt == KeyType.TOOLS_JIAOHUAN)
        {
            return UmengStatistics.tools_jiaohuan;
        }
        else if (kt == KeyType.TOOLS_HENGSHU)
        {
            return UmengStatistics.tools_shandian;
        }
        else if (kt == KeyType.TOOLS_JEWEL)
        {
            return UmengStatistics.tools_jewel;
        }
        else
        {
            return string.Empty;
        }
    }



    /// <summary>
    /// Routes a purchase by price alone to the handler for the current PayType.
    /// </summary>
    public void sendPayAsk(int index, int price, int cashAdd)
    {
        choseTheMethodToPay(price);
    }

    private void choseTheMethodToPay(int price)
    {
        switch (PayType)
        {
            case PAYTYPE.PAY_MEIMEI:
                sendPay_MM(price);
                break;
            case PAYTYPE.PAY_DIANXIN:
                sendPay_DIANXIN(price);
                break;
            case PAYTYPE.PAY_LIANTONG:
                sendPay_LIANTONG(price);
                break;
            case PAYTYPE.PAY_NOPAY:
                noPayNow();
                break;
        }
    }

    /// <summary>
    /// Prices 2, 6, 18 and 30 send the first four MM codes. Any other price sends nothing.
    /// </summary>
    private void sendPay_MM(int price)
    {
        switch (price)
        {
            case 2:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_MM[0]);
                break;
            case 6:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_MM[1]);
                break;
            case 18:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_MM[2]);
                break;
            case 30:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_MM[3]);
                break;
        }
    }

    /// <summary>
    /// Uses the same price table as sendPay_MM, with the LIANTONG codes, and also goes through
    /// ShareSDK.MMPayCash.
    /// </summary>
    private void sendPay_LIANTONG(int price)
    {
        switch (price)
        {
            case 2:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_LIANTONG[0]);
                break;
            case 6:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_LIANTONG[1]);
                break;
            case 18:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_LIANTONG[2]);
                break;
            case 30:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_LIANTONG[3]);
                break;
        }
    }

    /// <summary>
    /// Prices 2, 6 and 18 send the first three DIANXIN codes. Any other price sends nothing.
    /// </summary>
    private void sendPay_DIANXIN(int price)
    {
        switch (price)
        {
            case 2:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_DIANXIN[0]);
                break;
            case 6:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_DIANXIN[1]);
                break;
            case 18:
                cn.sharesdk.unity3d.ShareSDK.MMPayCash(payCodeAll_DIANXIN[2]);
                break;
        }
    }



    /// <summary>
    /// Picks the pay code for a tool purchase. TOOLS_SHUAXIN, TOOLS_CHUIZI and TOOLS_HENGSHU have
    /// two tiers, chosen by num 1 or 2. For example, TOOLS_CHUIZI with num 2 under PAY_MEIMEI gives
    /// payCodeAll_MM[7]. TOOLS_JEWEL, TOOLS_JIAOHUAN, LoseStep and LoseTime ignore num. Under
    /// PAY_NOPAY, or with a num other than 1 or 2, the result is an empty string.
    /// </summary>
    public string setThePayCodeOfTools(KeyType kt, int num)
    {
        switch (kt)
        {
            case KeyType.TOOLS_SHUAXIN:
                switch (num)
                {
                    case 1:
                        switch (PayType)
                        {
                            case PAYTYPE.PAY_MEIMEI:
                                return payCodeAll_MM[4];
                            case PAYTYPE.PAY_LIANTONG:
                                return payCodeAll_LIANTONG[4];
                            case PAYTYPE.PAY_DIANXIN:
                                return payCodeAll_DIANXIN[3];
                            default:
                                return string.Empty;
                        }
                    case 2:
                        switch (PayType)
                        {
                            case PAYTYPE.PAY_MEIMEI:
                                return payCodeAll_MM[5];
                            case PAYTYPE.PAY_LIANTONG:
                                return payCodeAll_LIANTONG[5];
                            case PAYTYPE.PAY_DIANXIN:
                                return payCodeAll_DIANXIN[4];
                            default:
                                return string.Empty;
                        }
                    default:
                        break;
                }
                break;
            case KeyType.TOOLS_CHUIZI:
                switch (num)
                {
                    case 1:
                        switch (PayType)
                        {
                            case PAYTYPE.PAY_MEIMEI:
                                return payCodeAll_MM[6];
                            case PAYTYPE.PAY_LIANTONG:
                                return payCodeAll_LIANTONG[6];
                            case PAYTYPE.PAY_DIANXIN:
                                return payCodeAll_DIANXIN[5];
                            default:
                                return string.Empty;
                        }
                    case 2:
                        switch (PayType)
                        {
                            case PAYTYPE.PAY_MEIMEI:
                                return payCodeAll_MM[7];
                            case PAYTYPE.PAY_LIANTONG:
                                return payCodeAll_LIANTONG[7];
                            case PAYTYPE.PAY_DIANXIN:
                                return payCodeAll_DIANXIN[6];
                            default:
                                return string.Empty;
                        }
                    default:
                        break;
                }
                break;
            case KeyType.TOOLS_HENGSHU:
                switch (num)
                {
                    case 1:
                        switch (PayType)
                        {
                            case PAYTYPE.PAY_MEIMEI:
                                return payCodeAll_MM[8];
                            case PAYTYPE.PAY_LIANTONG:
                                return payCodeAll_LIANTONG[8];
                            case PAYTYPE.PAY_DIANXIN:
                                return payCodeAll_DIANXIN[7];
                            default:
                                return string.Empty;
                        }
                    case 2:
                        switch (PayType)
                        {
                            case PAYTYPE.PAY_MEIMEI:
                                return payCodeAll_MM[9];
                            case PAYTYPE.PAY_LIANTONG:
                                return payCodeAll_LIANTONG[9];
                            case PAYTYPE.PAY_DIANXIN:
                                return payCodeAll_DIANXIN[8];
                            default:
                                return string.Empty;
                        }
                    default:
                        break;
                }
                break;
            case KeyType.TOOLS_JEWEL:
                switch (PayType)
                {
                    case PAYTYPE.PAY_MEIMEI:
                        return payCodeAll_MM[10];
                    case PAYTYPE.PAY_LIANTONG:
                        return payCodeAll_LIANTONG[10];
                    case PAYTYPE.PAY_DIANXIN:
                        return payCodeAll_DIANXIN[9];
                    default:
                        return string.Empty;
                }
            case KeyType.TOOLS_JIAOHUAN:
                switch (PayType)
                {
                    case PAYTYPE.PAY_MEIMEI:
                        return payCodeAll_MM[11];
                    case PAYTYPE.PAY_LIANTONG:
                        return payCodeAll_LIANTONG[11];
                    case PAYTYPE.PAY_DIANXIN:
                        return payCodeAll_DIANXIN[10];
                    default:
                        return string.Empty;
                }
            case KeyType.LoseStep:
                switch (PayType)
                {
                    case PAYTYPE.PAY_MEIMEI:
                        return payCodeAll_MM[12];
                    case PAYTYPE.PAY_LIANTONG:
                        return payCodeAll_LIANTONG[12];
                    case PAYTYPE.PAY_DIANXIN:
                        return payCodeAll_DIANXIN[11];
                    default:
                        return string.Empty;
                }
            case KeyType.LoseTime:
                switch (PayType)
                {
                    case PAYTYPE.PAY_MEIMEI:
                        return payCodeAll_MM[13];
                    case PAYTYPE.PAY_LIANTONG:
                        return payCodeAll_LIANTONG[13];
                    case PAYTYPE.PAY_DIANXIN:
                        return payCodeAll_DIANXIN[12];
                    default:
                        return string.Empty;
                }
            default:
                return string.Empty;
        }

        return string.Empty;
    }


    /// <summary>
    /// index is the code number that the getPay_* callbacks parse out. Codes 5–12 each add 1 or 2
    /// of a tool, matching its tier, then notify the game UI and log the price. For example, code 6
    /// adds 2 TOOLS_SHUAXIN. CalScore's gameUICtrl must exist, which the callbacks check by
    /// requiring the "xiao3" scene.
    /// </summary>
    public void getMyToolsNow(int index)
    {
        switch (index)
        {
            //														刷新		刷新二星级		
            case 5:  changeIntData(KeyType.TOOLS_SHUAXIN, 1); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_SHUAXIN, 1); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), getPriceOfBuyToolsAndLose(KeyType.TOOLS_SHUAXIN), 1); break;
            case 6:  changeIntData(KeyType.TOOLS_SHUAXIN, 2); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_SHUAXIN, 2); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), getPriceOfBuyToolsAndLose(KeyType.TOOLS_SHUAXIN), 2); break;
            //														锤子		锤子二星级		
            case 7:  changeIntData(KeyType.TOOLS_CHUIZI, 1); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_CHUIZI, 1); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_CHUIZI), getPriceOfBuyToolsAndLose(KeyType.TOOLS_CHUIZI), 1); break;
            case 8:  changeIntData(KeyType.TOOLS_CHUIZI, 2); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_CHUIZI, 2); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_CHUIZI), getPriceOfBuyToolsAndLose(KeyType.TOOLS_CHUIZI), 2); break;
            //														横		横二星级		
            case 9:  changeIntData(KeyType.TOOLS_HENGSHU, 1); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_HENGSHU, 1); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_HENGSHU), getPriceOfBuyToolsAndLose(KeyType.TOOLS_HENGSHU), 1); break;
            case 10: changeIntData(KeyType.TOOLS_HENGSHU, 2); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_HENGSHU, 2); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_HENGSHU), getPriceOfBuyToolsAndLose(KeyType.TOOLS_HENGSHU), 2); break;
            //														宝石
            case 11: changeIntData(KeyType.TOOLS_JEWEL, 1); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_JEWEL, 1); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_JEWEL), getPriceOfBuyToolsAndLose(KeyType.TOOLS_JEWEL), 1); break;
            //														交换											
            case 12: changeIntData(KeyType.TOOLS_JIAOHUAN, 1); CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_JIAOHUAN, 1); UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN), getPriceOfBuyToolsAndLose(KeyType.TOOLS_JIAOHUAN), 1); break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the tool's row position in the CSV. It returns -1 for any other key, so callers must
    /// check before indexing.
    /// </summary>
    public int getIndexOfToolsInCSV(KeyType key)
    {
        switch (key)
        {
            case KeyType.TOOLS_CHUIZI:
                return 3;
            case KeyType.TOOLS_SHUAXIN:
                return 0;
            case KeyType.TOOLS_HENGSHU:
                return 6;
            case KeyType.TOOLS_JIAOHUAN:
                return 9;
            case KeyType.TOOLS_JEWEL:
                return 12;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Price per tool or continue purchase, as passed to UmengStatistics.PayToolsUseRMB. Unlisted
    /// keys cost 1.
    /// </summary>
    public int getPriceOfBuyToolsAndLose(KeyType key)
    {
        switch (key)
        {
            case KeyType.TOOLS_CHUIZI:
                return 2;
            case KeyType.TOOLS_SHUAXIN:
                return 1;
            case KeyType.TOOLS_HENGSHU:
                return 3;
            case KeyType.TOOLS_JIAOHUAN:
                return 6;
            case KeyType.TOOLS_JEWEL:
                return 8;
            case KeyType.LoseStep:
                return 2;
            case KeyType.LoseTime:
                return 2;
            default:
                return 1;
        }
    }

    public int getNumbersOfThisMax(KeyType key)
    {
        switch (key)
        {
            case KeyType.TOOLS_CHUIZI:
                return 2;
            case KeyType.TOOLS_SHUAXIN:
                return 2;
            case KeyType.TOOLS_HENGSHU:
                return 2;
            case KeyType.TOOLS_JIAOHUAN:
                return 1;
            case KeyType.TOOLS_JEWEL:
                return 1;
            case KeyType.LoseStep:
                return 1;
            case KeyType.LoseTime:
                return 1;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Reads the number from the last three characters of codeId; price is the count of characters
    /// before them. For example, "MM_PAYCODE_003" gives 3 and triggers cash slot 2. Codes 1–4 are
    /// cash and work in any scene. Higher codes apply only in "xiao3": 13 and 14 continue the game
    /// after buying steps or time, and the rest go to getMyToolsNow. codeId must be at least three
    /// characters long and end in digits.
    /// </summary>
    public void getPay_MM(string codeId)
    {
        if (!string.IsNullOrEmpty(codeId))
        {
            int length = codeId.Length;

            int price = length - 3;
            int mCodeId = int.Parse(codeId.Remove(0, price));
            if (mCodeId <= 4)
            {
                if (mySetCashDataLists[mCodeId-1] != null)
                {
                    mySetCashDataLists[mCodeId-1].getPayNow();
                }
            }
            else
            {
                if (Application.loadedLevelName == "xiao3")
                {
                    if (mCodeId == 13 | mCodeId == 14)
                    {
                        if (mCodeId == 13)
                        {
                            UmengStatistics.PayToolsUseRMB("步数", getPriceOfBuyToolsAndLose(KeyType.LoseStep), 1);
                        }
                        else
                        {
                            UmengStatistics.PayToolsUseRMB("时间", getPriceOfBuyToolsAndLose(KeyType.LoseTime), 1);
                        }
                        CalScore.GetInstance.gameUICtrl.continueAfterPayForMyGame();
                    }
                    else
                    {
                        getMyToolsNow(mCodeId);
                    }
                }
                else
                {
                    Debug.Log("区域错误");
                }
            }
        }
        else
        {
            Debug.Log("返回为空");
        }
    }

    /// <summary>
    /// Maps the returned number onto the MM numbering. Values up to 6 drop by 2, so 3–6 become cash
    /// slots 1–4. Values from 29 up drop by 24, so 29–38 become 5–14. For example, 31 becomes 7, a
    /// tier-1 TOOLS_CHUIZI. From there the handling matches getPay_MM.
    /// </summary>
    public void getPay_LIANTONG(string codeId)
    {
        if (!string.IsNullOrEmpty(codeId))
        {
            int mCodeID = 0;
            int length = codeId.Length;
            int price = length - 3;
            int mCodeId_temp = int.Parse(codeId.Remove(0, price));
            if (mCodeId_temp <= 6)
            {
                mCodeID = mCodeId_temp - 2;
            }
            else if (mCodeId_temp >= 29)
            {
                mCodeID = mCodeId_temp - 24;
            }
            else
            {
                Debug.Log("code 错误");
            }
            if (mCodeID <= 4)
            {
                if (mySetCashDataLists[mCodeID-1] != null)
                {
                    mySetCashDataLists[mCodeID-1].getPayNow();
                }
            }
            else
            {
                if (Application.loadedLevelName == "xiao3")
                {
                    if (mCodeID == 13 | mCodeID == 14)
                    {
                        if (mCodeID == 13)
                        {
                            UmengStatistics.PayToolsUseRMB("步数", getPriceOfBuyToolsAndLose(KeyType.LoseStep), 1);
                        }
                        else
                        {
                            UmengStatistics.PayToolsUseRMB("时间", getPriceOfBuyToolsAndLose(KeyType.LoseTime), 1);
                        }
                        CalScore.GetInstance.gameUICtrl.continueAfterPayForMyGame();
                    }
                    else
                    {
                        getMyToolsNow(mCodeID);
                    }
                }
                else
                {
                    Debug.Log("区域错误");
                }
            }
        }
        else
        {
            Debug.Log("返回为空");
        }
    }

    /// <summary>
    /// Subtracting 245 turns the DIANXIN number into a position. Positions 0–2 are cash slots used
    /// directly. Higher positions gain 2 to reach the MM numbering: 248 → 3 → 5, a tier-1
    /// TOOLS_SHUAXIN, and 256 → 11 → 13, buying steps. This matches the array positions
    /// setThePayCodeOfTools hands out.
    /// </summary>
    public void getPay_DIANXIN(string codeId)
    {
        if (!string.IsNullOrEmpty(codeId))
        {
            int length = codeId.Length;

            int price = length - 3;
            int mCodeId = int.Parse(codeId.Remove(0, price)) - 245;
            if (mCodeId <= 2)
            {
                if (mySetCashDataLists[mCodeId]!= null)
                {
                    mySetCashDataLists[mCodeId].getPayNow();
                }
            }
            else
            {
                if (Application.loadedLevelName == "xiao3")
                {
                    if (mCodeId+2 == 13 | mCodeId+2 == 14)
                    {
                        if (mCodeId+2 == 13)
                        {
                            UmengStatistics.PayToolsUseRMB("步数", getPriceOfBuyToolsAndLose(KeyType.LoseStep), 1);
                        }
                        else
                        {
                            UmengStatistics.PayToolsUseRMB("时间", getPriceOfBuyToolsAndLose(KeyType.LoseTime), 1);
                        }
                        CalScore.GetInstance.gameUICtrl.continueAfterPayForMyGame();
                    }
                    else
                    {
                        getMyToolsNow(mCodeId + 2);
                    }
                }
                else
                {
                    Debug.Log("区域错误");
                }
            }
        }
        else
        {
            Debug.Log("返回为空");
        }
    }

    /// <summary>
    /// Shows a tip through the UI that belongs to the loaded scene: UICtrl on the level-select map
    /// and gameUICtrl in "xiao3". Other scenes show nothing.
    /// </summary>
    public void noPayNow()
    {
        if (Application.loadedLevelName == "LevelSelectMap")
        {
            UICtrl.showLabelTips("封测版本暂未开通充值");
        }
        else if (Application.loadedLevelName == "xiao3")
        {
            gameData.gameUICtrl.showLabelTips("封测版本暂未开通充值");
        }
    }

    public PAYTYPE PayType
    {
        get
        {
            return payType();
        }
    }
    /// <summary>
    /// 0 maps to PAY_MEIMEI, 1 to PAY_LIANTONG and 2 to PAY_DIANXIN. Every other value gives
    /// PAY_NOPAY.
    /// </summary>
    public static PAYTYPE payType()
    {
        switch (payMethods_ID)
        {
            case 0:
                return PAYTYPE.PAY_MEIMEI;
            case 1:
                return PAYTYPE.PAY_LIANTONG;
            case 2:
                return PAYTYPE.PAY_DIANXIN;
            default:
                return PAYTYPE.PAY_NOPAY;
        }
    }

    public int getTheMobileType()
    {
        return 1;
    }

    /// <summary>
    /// Returns the Android new-player coin amount, 2000, whatever the platform.
    /// </summary>
    public static int newPlayerGift_Money
    {
        get
        {
            return newPlayerGetCoin_ANDROID;
        }
    }


    /// <summary>
    /// Reads a saved count, falling back to the default. For example, a KeyType with value 6 reads
    /// "energy" and gives 5 on a fresh install. (int)kt must be between 0 and 7.
    /// </summary>
    public int pullIntData(KeyType kt)
    {
        int index = (int)kt;
        int current = getInt(dataInt_keys[index], defualtIntNums[index]);
        return current;
    }

    public void changeIntData(KeyType kt, int num)
    {
        int index = (int)kt;
        int current = getInt(dataInt_keys[index], defualtIntNums[index]);
        // Clamps the result at zero. For example, a stored 3 plus -5 saves 0.
        current = (current + num) > 0 ? (current + num) : 0;
        setInt(dataInt_keys[index], current);
    }

    /// <summary>
    /// Writes value_ as given, with no clamping at zero, unlike changeIntData.
    /// </summary>
    public void setInData(KeyType kt, int value_)
    {
        int index = (int)kt;
        setInt(dataInt_keys[index],  value_ );
    }

    /// <summary>
    /// Same clamped update as the KeyType overload, for callers that already hold the array
    /// position, which must be between 0 and 7.
    /// </summary>
    public void changeIntData(int index, int num)
    {
        int current = getInt(dataInt_keys[index], defualtIntNums[index]);
        current = (current + num) > 0 ? (current + num) : 0;
        setInt(dataInt_keys[index], current);
    }

    public int getDefualtData(KeyType kt)
    {
        return defualtIntNums[(int)kt];
    }
}
