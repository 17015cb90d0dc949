using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;

/// <summary>
/// Many public GameObject and UILabel fields start as prefab references and are overwritten by the
/// setup coroutines with their Instantiate results, so after setup those fields point at the clones
/// in the scene, not at the assets.
/// </summary>
public class GameUICtrl : MonoBehaviour {

	public GameObject mCamera;

	public Transform centerParentPanel;		 							//父节点_GameUI（UIRoot）

	public UILabel myStep;													//显示玩家的步数

	public UILabel myTime;													//显示玩家的时间

	public UILabel myScore;													//显示玩家的分数

	public UILabel thisTimeScore;											//game内的分数

	public UILabel myLastScore;												//game内的上次分数

	public UILabel myStar;

	public UILabel mylabelChild;

	public UILabel daoJu_1;

	public UILabel daoJu_2;

	public UILabel daoJu_3;

	public UILabel daoJu_4;

	public UILabel daoJu_5;

	public UILabel curLevel;												//显示玩家的关卡

	public UILabel scoreTaskLabel;											//显示得分任务的数值

	public UILabel nameOfTaskTips;											//显示任务文字提示

	public UILabel showTipsLabel;											//用于显示光在Tips上的Label（Tips自己会消失的字）

	public UILabel toolsLockTipsOnCenter;									// 显示一个UILabel在中间的几个道具解锁提醒

	public UILabel scoreTaskEndLabel;  										//在任务提示界面显示得分任务的数值

	public UILabel nameStep;

	public UILabel nameTime;

	public UILabel nameScore;

	public UILabel nameTaskScore;

	public UILabel nameOfAddStep;

	public UILabel nameOfAddTime;

	public UILabel enegryNums_0;

	public UILabel enegryNums_1;

	public UILabel enegryPrice_0;

	public UILabel enegryPrice_1;

	public UILabel enegryLabel_Description;

	public UILabel nameEnegryForEver;

	public UILabel nameEnegryLimit;

	public UILabel myAllMoney_2;

	public UILabel myAllMoney_3;

	public UILabel myAllMoney_4;

	public UILabel numsNeedToBuy;

	public UILabel goodsOfToolsDescription;

	public UILabel priceOfToos;

	public UILabel lastScore_Text;

	public UILabel nameOfNextLevel_L_0;

	public UILabel nameOfNextLevel_L_1;

	public UILabel nameOfNextLevel_R_0;

	public UILabel nameOfNextLevel_R_1;

	public UILabel nameOfMusic_0;

	public UILabel nameOfMusic_1;

	public UILabel nameOfSound_0;

	public UILabel nameOfSound_1;

	/// <summary>
	/// Set from calScore.task_key_list.Count in showGameData; getTaskSprite handles the values 0 to
	/// 3, and flyTheTaskToTop loops over it, so showGameData must run before the task tips fly.
	/// </summary>
	private int taskCount; 													//任务种类的处理

	/// <summary>
	/// Displayed score that trails calScore.integral; showTheStarSrollBar eases it toward the real
	/// score each frame so the star bar fills smoothly instead of jumping.
	/// </summary>
	private float curScore; 												//星的keyDown的处理

	public GameObject throwTheGame; 										// 对数据的清理

	public GameObject winOrLose;

	public GameObject starsObjs;

	public GameObject starsBackObjs;

	public GameObject star_Effects;

	public GameObject stars_SmallEffect;

	public GameObject win;

	public GameObject winButton;

	public GameObject winEffect;

	public GameObject lose;

	public GameObject loseButton;

	public GameObject timeObj;

	public GameObject stepObj;

	public GameObject starObj;

	public GameObject taskTipsObj;

	public GameObject scoreTaskObjs;

	public GameObject scoreTipObjs;

	public GameObject enegryObjs;

	public GameObject enoughEnegryObjs;

	public GameObject stopTabObjs;

	public GameObject tipsStartBackObjs;

	public GameObject purchseToolsObjs;

	public Transform shiningStart;									//闪光的场景

	public Transform mTransOftaskBack; 								//任务背景的Transform 调整子节点位置

	public Transform mTranOfToolsBack;								//道具背景的Transform 调整子节点位置

	public UIScrollBar myStarBar;

	public UISprite myStarGress;

	public UISprite goodsOfTooolsPurchse;

	public UISprite black_Cash;

	public UISprite black_ToolsPurchse;

	public UISprite black_WinOrLose;

	public UISprite black_LosePurchse;

	public UISprite black_Enegry;

	public UISprite black_GoToNextGame;

	public UISprite black_StopTab;

	public UISprite black_TipsNotEnoughMoney;

	public UISprite goGameenegry;

    public Collider stopCollider;

	public Collider stopCollider_1;

	private bool startUI;

	/// <summary>
	/// Set by startGameNow the first time it runs, so the level starts only once even though the
	/// timed and the tapped dismissal of the task tips both invoke it.
	/// </summary>
	private bool canStartGameNow;									// 开始游戏时的50%的遮罩判断

	/// <summary>
	/// Static, so it outlives this component; Awake clears it for each new scene, and goNextLevel
	/// and endGame set it just before the map is loaded.
	/// </summary>
	public static bool isEndGameNow;								// 购买至尊VIP后 不播放get的声音

	private CalScore calScore = CalScore.GetInstance;

	private CSVDataInfo chinese = CSVDataInfo.GetInstance;

	private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;

	/// <summary>
	/// Read together with isContinuePurchse in continueMyGameAfterPurchseTheCash; closeTheCashObjs
	/// resets it to false after its retries.
	/// </summary>
	public static bool isCloseCashTabsOwn;							// 判断当前资费界面是否手动点击关闭

	public Transform cashListItems;  								// 喵币列表的生成子物体

	private Transform myCashGrid;   								// 父节点所创建的itemsCashGrid

	public UILabel[] myTask = new UILabel[3]; 

	public UILabel[] taskTip = new UILabel[3];

	public UILabel[] taskEndLabel = new UILabel[3];

	public UISprite[] myTaskSprite = new UISprite[3];

	public UISprite[] taskTips = new UISprite[3];

	public UISprite[] taskEndSprite = new UISprite[3];

	public GameObject[] taskAll = new GameObject[2];

	public GameObject[] taskTipsAll = new GameObject[4];

	public GameObject[] taskEndObjs = new GameObject[3];

	private GameObject[] stars_Effect = new GameObject[3];

	private GameObject[] stars_Small_Effects = new GameObject[3];

	public UISprite[] haveDoneTheTask = new UISprite[4];

	public UISprite[] haveDoneTheTaskEnd = new UISprite[4];

	private int[] maxTaskNum = new int[3];

	public UISprite[] starsLight = new UISprite[3];

	public UISprite[] starsBackOfLight = new UISprite[3];

	public UISprite[] toolsAddButton = new UISprite[5];

	private UISprite[] starsGameGet = new UISprite[3];

	private UISprite[] starsGetBacks = new UISprite[3];

	public Collider[] toolsCollider = new Collider[5];

	public GameObject[] musicSprite = new GameObject[2];

	public GameObject[] soundSprite = new GameObject[2];

	public GameObject[] myToolsTexture = new GameObject[5];

	public GameObject[] myToolsLocks = new GameObject[5];

	public GameObject[] myTools_Locks_Effect = new GameObject[5];

	public UIToggle[] speedToggle = new UIToggle[3];

	/// <summary>
	/// Maps a task key (or "jifen" for the score task) to its completion mark. getTaskSprite fills
	/// it with Dictionary.Add, which throws on a repeated key, so the tasks of a scene can be
	/// registered only once.
	/// </summary>
	private Dictionary<string, GameObject> taskList = new Dictionary<string, GameObject> ();

	private Dictionary<string, GameObject> taskEndList = new Dictionary<string, GameObject> ();

	private UIButton[] myToolsBUtton = new UIButton[5];

	/// <summary>
	/// Maps a task key to its HUD counter label; updateOneTaskData indexes it directly, so calling
	/// it with a key getTaskSprite never registered throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, UILabel> taskLabel = new Dictionary<string, UILabel> ();

	private GameObject[] effect_StarsLight = new GameObject[3];

	/// <summary>
	/// Child index of winEffect mapped to that child's local position, captured before setZero
	/// moves every child to the start point of the sweet animation.
	/// </summary>
	private Dictionary <int, Vector3> sweetsPos = new Dictionary <int, Vector3> ();

	/// <summary>
	/// posLimit1 to posLimit3 are the star thresholds as fractions of the third one; for thresholds
	/// 1000, 2000 and 4000 they are 0.25, 0.5 and 1.
	/// </summary>
	private float posLimit1;

	private float posLimit2;

	private float posLimit3;

	private bool isFirstYet;

	private UISprite winAndLoseSprite;

	private GameObject tempWinObjs;

	private Transform[] sweets;

	/// <summary>
	/// Preference key for the boss stage in calScore.curLevel, built from
	/// GlobelUICtrl.string_BossKey plus the boss index; a stored key lets goNextLevel open that
	/// boss stage.
	/// </summary>
	private string keyBossNow;

	/// <summary>
	/// Preference key written when a boss stage is won, built from GlobelUICtrl.string_BossKey_Pass
	/// plus the boss index.
	/// </summary>
	private string keyPassBossNow;

	private bool isStop;

	public UIToggle myMusic;

	public UIToggle mySound;
	//指路设置——道具

	public bool isTipsOfToolsNow;

	/// <summary>
	/// Limit text per tool slot, in slot order CHUIZI, HENGSHU, JIAOHUAN, SHUAXIN, JEWEL; an empty
	/// string means the tool is unlocked in this level.
	/// </summary>
	private string[] strs_ToolsKey = new string[5];

	/// <summary>
	/// Per-slot counter that useWhichOneChooseOfTools raises for each eligible tool and
	/// playTheTipsOfTools clears for the slot it animates.
	/// </summary>
	private int[] toolsTips = new int[5];

	/// <summary>
	/// Per-priority copy of the toolsTips count (priority 0 SHUAXIN, 1 JIAOHUAN, 2 CHUIZI, 3
	/// HENGSHU, 4 JEWEL); chooseWhichOneNeed reads it from the highest priority down.
	/// </summary>
	private int[] indexNow = new int[5];

	/// <summary>
	/// Maps a priority index of indexNow to the tool slot it stands for, e.g. priority 2 maps to
	/// slot 0.
	/// </summary>
	private Dictionary<int, int> indexTex = new Dictionary<int, int> (); 

	private GameObject tipToolButton;

	private int tipToolIndex;

	//失败界面的按钮-继续一些判断

	public GameObject[] sureButtonOnLosePurch = new GameObject[2];

	public GameObject[] sureButtonOnToolsPurch = new GameObject[2];

	public GameObject purchseBefor;

	public GameObject addStepObjs;

	public GameObject addTimeObjs;

	public GameObject addStepOfBoomObjs;

	public UILabel addStepOrTimeDes;

	public UILabel timeOrStepMoneyLabel;

	public UILabel timeLastNumbersLabel;

	private int timeClick;     												// 当前点击到第几个关卡了

	/// <summary>
	/// Counts boom continues bought on the lose screen; while it is 6 or less the offer reads +5,
	/// after that +15.
	/// </summary>
	private int timeOfAddStepOfBoom;  										// 每点击一次关卡就增加一次炸弹次数的click

	private int addStep;                                           		    // 失败界面：增加的步数数据变量

	private int addTime;                                        			// 失败界面：增加的时间数据变量

	private int stepsPrice;  												// 失败界面：步数的价格

	private int timesPrice;  												// 失败界面：时间的价格

	private int stepOfBoomPrice; 											// 失败界面：炸弹的价格

	private bool isContinuePurchse; 										// 失败界面：是否进行点击-继续的区分进行购买-倒计时道具和购买失败的道具

	private bool isBoom;   													// 失败界面：是否对炸弹倒计时添加道具进行购买

	public Transform itemsListCashGrid;

	public GameObject cashObjs;

	public GameObject notEnoughMoneyObjs;

	/// <summary>
	/// True once the cash list items have been filled, so setDataOfTheCashList only shows the panel
	/// on later calls.
	/// </summary>
	private bool isRepositionCash;

	private bool isEnegryPur;

	/// <summary>
	/// Set when the small energy pack could not be paid; continuePurchseEnegryAffterCash retries
	/// the purchase once after the cash panel closes and clears it.
	/// </summary>
	private bool purchseEnegry_1_Lose;

	private bool purchseEnegry_2_Lose;

	public GameObject enegryFive;

	public GameObject enegryEnough;

	public GameObject getObjs;

	public UISprite myGetRewards;

	public UILabel labelSuccse;

	// 在点击道具页面的object——商城和补给页面

	public Transform itemsListShopGrid;  								// 道具列表的生成子物体

	public Transform itemsListBoxGrid;  								// 道具列表的生成子物体

	public GameObject shopAllObjs;  									// 道具列表的商城和补给页面的总父节点写list的tables

	public GameObject shopObjs;

	public GameObject boxObjs;

	public UIToggle shopToggle;

	public UIToggle boxToggle;

	private UITable shopGrid;

	private UITable boxGrid;

	private UITable cashGrid;											// 父节点所创建的itemsShopGrid

	private bool isRepositionShop, isRepositionBox;  					// 判断商城和补给 页面是否已经刷新

	private int countShop;

	private int countBox;

	private int countCash;

	private int countShopRealNeed;  									// 根据机型进行相应的商品list查看控制ShopList.csv中的行数

	private int countBoxRealNeed;  										// 根据机型进行相应的商品list查看控制BoxList.csv中的行数

	private int countCashRealNeeds;										//根据机型进行相应的商品list查看控制CashList.csv中的行数

	private int numbersOfToolBuy; 										// 喵币不足的情况下 道具购买的数量
 
	private int moneyNeed; 												// 喵币不足的情况下 道具价格总值

	private int singlePrice; 											// 喵币不足的情况下 道具单价

	private KeyType toolsKey; 											// 将笔记对象的key赋值到这里 为了点击笔记本购买--调用CashContol方法

	private bool isToolsNoEnoughMoney;									// 道具购买喵币不足从而继续进行购买——判断

	// --- 关卡的 start game 界面

	public GameObject goStartGameTab;

	public GameObject stars_GoNextGame;

	public GameObject task_GoNextGameObjs;

	public GameObject effect_TangGuo;										//糖果

	public UILabel myLevel;

	public UILabel nextScoreTaskLabel;

	private int nextTaskCount;											//任务种类的处理——down一关的图片处理

	public UISprite[] myNextTaskSprite = new UISprite[3];

	public UILabel[] myTaskTipsLabel = new UILabel[3];

	public GameObject[] myTaskObjs = new GameObject[4];

	private UISprite[] myStarsSprite = new UISprite[3];

	private UISprite[] myStarsBackGround = new UISprite[3];

	private GameObject starsBack_GoNext;

	private GameObject bossObjs; 										// boss关卡的时候 这个地方赋值为boss界面  

	private bool isGoUIState; 											// 开关panel出现的时候

	public Camera mUiCamera;

	/// <summary>
	/// Order matters here: setMyRoot fixes GlobelUICtrl.deleta_X before any panel is scaled by it,
	/// the data is initialised before the toggles read music and sound states, and the component
	/// stores itself in calScore.gameUICtrl.
	/// </summary>
	private void Awake(){
		isEndGameNow = false;
		setMyRoot ();
		mGoDa.initializeGameData ();
		calScore.gameUICtrl = this;
		changeTheSoundAndMusic ();
		showWitchLosePurchse();
	}

	/// <summary>
	/// Preference key counting the free lose-screen continues already used; isFreeTimePurch offers
	/// a free one while the key is absent or its value is below 3.
	/// </summary>
	public static string string_ThreeTimesPurch = "ThreeTimesOfPurchOnLose";

	/// <summary>
	/// Second setup step for the HUD. getTheUIButtonComp must run before checkTheToolsIsOpen,
	/// because changeTheColliderOfTools reads the cached myToolsBUtton entries, and the music and
	/// sound sprites use the states loaded in Awake.
	/// </summary>
	public void laterTheStart(){
		mGoDa.clearMyDictionary ();
		falseTheCollider ();
		changeTheMusicState ();
		changeTheSoundState ();
		getTheUIButtonComp ();
		isToolsCanUse ();
		showTheTextInfor ();
		checkTheToolsIsOpen ();
	}

	void Update () {
		// startUI stays true from setTheStarsPosition until the bar has filled and every star is
		// lit.
		if (startUI) {
			showTheStarSrollBar ();
		}

		// On a non-mobile player, pressing A deletes every PlayerPrefs entry.
		if (!mGoDa.isMobilePlayer() && Input.GetKeyDown (KeyCode.A)) {
			PlayerPrefs.DeleteAll ();
		}
	}

	/// <summary>
	/// Builds the cash panel and starts the chain of setup coroutines. Each clone replaces the
	/// prefab in its own field, the yields spread the work over several frames, and the GetChild
	/// paths assume a fixed prefab hierarchy. The grid items are renamed while the panel is active,
	/// the panel is hidden, and the items are filled a few frames later; isRepositionCash then
	/// stops setDataOfTheCashList from filling them again.
	/// </summary>
	public IEnumerator setDataOfCashInGameSence(){
		cashObjs = Instantiate (cashObjs) as GameObject;
		cashObjs.transform.parent = transform.root.GetChild (0);
		cashObjs.transform.localPosition = Vector3.zero;
		// Scaled by deleta_X * 0.8; on a non-mobile player setMyRoot forces deleta_X to 1, so the
		// panel ends up at 0.8.
		cashObjs.transform.localScale = new Vector3(1, 1, 1) * GlobelUICtrl.deleta_X * 0.8f;

		myCashGrid = Instantiate (itemsListCashGrid) as Transform;

		black_Cash = Instantiate (black_Cash) as UISprite;
		black_Cash.transform.parent = cashObjs.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (2).transform;

		yield return new WaitForFixedUpdate ();

		myCashGrid.parent = cashObjs.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).transform;
		myCashGrid.transform.localScale = new Vector3(1, 1, 1);
		myCashGrid.transform.localPosition = new Vector3(-153, 100, 0);
	
		yield return new WaitForFixedUpdate ();

		Transform temps = Instantiate (cashListItems) as Transform;

		temps.parent = cashObjs.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0);
		temps.transform.localScale = new Vector3(1, 1, 1);

		yield return new WaitForFixedUpdate ();

		// Lets mGoDa adjust the grid items against the number of cash rows before
		// setDataOfTheCashLists reads child i for each row.
		mGoDa.changeTheItemsName (myCashGrid.childCount, myCashGrid, mGoDa.DataOfCash.Count);

		yield return new WaitForEndOfFrame ();

		cashObjs.SetActive (false);

		yield return new WaitForEndOfFrame ();

		yield return new WaitForEndOfFrame ();

		yield return new WaitForEndOfFrame ();

		setDataOfTheCashLists ();

		isRepositionCash = true;

	    StartCoroutine (setWinObjsOrLoseObjsOnStart ());
	}
	
    /// <summary>
    /// Clones the win/lose panel and each of its pieces under one shared parent four levels down,
    /// one clone per frame. The panel starts at scale (0, 0, 1), so it stays invisible until
    /// callOutObjs_Now tweens it in. winOrLoseOrigin runs last because it needs the star and effect
    /// clones made here, and the coroutine then chains to the next-level panel.
    /// </summary>
    IEnumerator setWinObjsOrLoseObjsOnStart(){

        yield return new WaitForEndOfFrame ();

		winOrLose = Instantiate (winOrLose)as GameObject;
		winOrLose.transform.parent = centerParentPanel;
		winOrLose.transform.localPosition = Vector3.zero ;
		winOrLose.transform.localScale = Vector3.zero + new Vector3(0, 0, 1);  

		Transform parentTemp = winOrLose.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;

		yield return new WaitForEndOfFrame ();
		
		win = Instantiate (win)as GameObject;
		win.transform.parent = parentTemp;
		win.transform.localPosition = Vector3.zero + new Vector3(0, 35, 0);
		win.transform.localScale = Vector3.one * 0.85f;

		yield return new WaitForEndOfFrame ();

		winEffect = Instantiate (winEffect) as GameObject;
		winEffect.transform.parent = win.transform;
        winEffect.transform.localPosition = Vector3.zero + new Vector3(0, -50, 0);
		winEffect.transform.localScale = Vector3.one;

		yield return new WaitForEndOfFrame ();

		winButton = Instantiate(winButton)as GameObject;
		winButton.transform.parent = parentTemp ;
		winButton.transform.localPosition = Vector3.zero + new Vector3(0, -35, 0);
		winButton.transform.localScale = Vector3.one * 0.8f;

		yield return new WaitForEndOfFrame ();

		lose = Instantiate (lose)as GameObject;
		lose.transform.parent = parentTemp ;
		lose.transform.localPosition = Vector3.zero + new Vector3(0, 8, 0);
		lose.transform.localScale = Vector3.one * 0.95f;

		yield return new WaitForEndOfFrame ();
		
		loseButton = Instantiate(loseButton)as GameObject;
		loseButton.transform.parent = parentTemp ;
		loseButton.transform.localPosition = Vector3.zero + new Vector3(0, -5, 0) ;
		loseButton.transform.localScale = Vector3.one * 0.7f;

		yield return new WaitForEndOfFrame ();
	
		starsObjs = Instantiate(starsObjs)as GameObject;
		starsObjs.transform.parent = parentTemp;
		starsObjs.transform.localPosition = new Vector3(0, 28, 0);
		starsObjs.transform.localScale = Vector3.one * 0.6f;

		yield return new WaitForEndOfFrame ();

		starsBackObjs = Instantiate (starsBackObjs)as GameObject;
		starsBackObjs.transform.parent = parentTemp;
		starsBackObjs.transform.localPosition = new Vector3(0, 28, 0);
		starsBackObjs.transform.localScale = Vector3.one * 0.6f;

		yield return new WaitForEndOfFrame ();

		black_WinOrLose = Instantiate (black_WinOrLose)as  UISprite;
		black_WinOrLose.transform.parent = parentTemp;
		black_WinOrLose.transform.localPosition = Vector3.zero ;
		black_WinOrLose.transform.localScale = Vector3.one ;

		yield return new WaitForEndOfFrame ();

        star_Effects = Instantiate(star_Effects)as GameObject;
        star_Effects.transform.parent = parentTemp ;
        star_Effects.transform.localPosition = Vector3.zero + new Vector3(0, 20, 0)  ;
        star_Effects.transform.localScale = Vector3.one * 0.6f;

		yield return new WaitForEndOfFrame ();

		stars_SmallEffect = Instantiate(stars_SmallEffect)as GameObject;
		stars_SmallEffect.transform.parent = parentTemp ;
		stars_SmallEffect.transform.localPosition = Vector3.zero + new Vector3(0, 20, 0);
		stars_SmallEffect.transform.localScale = Vector3.one * 0.6f;

		yield return new WaitForEndOfFrame ();

		curLevel = Instantiate(curLevel)as UILabel;
		curLevel.transform.parent = parentTemp.GetChild(0) ;
		curLevel.transform.localPosition = new Vector3(-75, 260, 0);
		curLevel.transform.localScale = Vector3.one*1.2f;

		yield return new WaitForEndOfFrame ();

		lastScore_Text = Instantiate(lastScore_Text)as UILabel;
		lastScore_Text.transform.parent = parentTemp;
		lastScore_Text.transform.localPosition = new Vector3(30,-163, 0);
		lastScore_Text.transform.localScale = Vector3.one;

		yield return new WaitForEndOfFrame ();

		thisTimeScore = Instantiate(thisTimeScore)as UILabel;
		thisTimeScore.transform.parent = parentTemp;
		thisTimeScore.transform.localPosition = new Vector3(-43,-135, 0);
		thisTimeScore.transform.localScale = Vector3.one; 

       	// FindChild looks for a direct child named "Sprite"; winOrLoseShow switches it between the
       	// win and lose score bars and skips it when it is null.
       	winAndLoseSprite = thisTimeScore.transform.FindChild("Sprite").GetComponent<UISprite>();

		winOrLoseOrigin ();

		StartCoroutine (setGoToNextGameTab ());
	}

	/// <summary>
	/// Clones the next-level start panel, again at scale (0, 0, 1), and its level label, dimming
	/// layer, stars and last-score label. starsBack_GoNext is cloned from starsBackObjs, which by
	/// now already holds the clone made for the win/lose panel; task_GoNextGameObjs is moved into
	/// place, not cloned.
	/// </summary>
	IEnumerator setGoToNextGameTab(){
		goStartGameTab = Instantiate(goStartGameTab)as GameObject;
		goStartGameTab.transform.parent = centerParentPanel.parent;
		goStartGameTab.transform.localPosition = Vector3.zero ;
		goStartGameTab.transform.localScale = new Vector3 (0, 0, 1);

		yield return new WaitForEndOfFrame ();

		myLevel = Instantiate (myLevel) as UILabel;
		myLevel.transform.parent = goStartGameTab.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).transform;
		myLevel.transform.localPosition = new Vector3(0, 298, 0);
		myLevel.transform.localScale = Vector3.one;

		yield return new WaitForEndOfFrame ();
		
		black_GoToNextGame = Instantiate (black_GoToNextGame) as UISprite;
		black_GoToNextGame.transform.parent = myLevel.transform.parent;
		black_GoToNextGame.transform.localPosition = Vector3.zero;
	
		yield return new WaitForEndOfFrame ();

		stars_GoNextGame = Instantiate (stars_GoNextGame)as GameObject;
		stars_GoNextGame.transform.parent = goStartGameTab.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).transform;
		stars_GoNextGame.transform.localPosition = new Vector3(0,12 ,0);
		stars_GoNextGame.transform.localScale = Vector3.one * 0.6f * 1.2f;

		yield return new WaitForEndOfFrame ();

		starsBack_GoNext = Instantiate (starsBackObjs)as GameObject;
		starsBack_GoNext.transform.parent = goStartGameTab.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).transform;
		starsBack_GoNext.transform.localPosition = new Vector3(0, 12, 0);
		starsBack_GoNext.transform.localScale = Vector3.one * 0.6f * 1.2f;

		yield return new WaitForEndOfFrame ();

		task_GoNextGameObjs.transform.parent = goStartGameTab.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).transform;

		task_GoNextGameObjs.transform.localScale = Vector3.one;

		task_GoNextGameObjs.SetActive (true);

		yield return new WaitForEndOfFrame ();

		myLastScore = Instantiate (myLastScore) as UILabel;
		myLastScore.transform.parent = myLevel.transform.parent;
		myLastScore.transform.localPosition = new Vector3(27, 80, 0);
		myLastScore.transform.localScale = Vector3.one*1.2f;

		// Copies childCount stars into arrays of length 3, so the stars prefab must have at most
		// three children; every star starts hidden with its background showing.
		for (int i = 0; i < stars_GoNextGame.transform.childCount; i++) {
			myStarsSprite [i] = stars_GoNextGame.transform.GetChild (i).GetComponent<UISprite> ();
			myStarsBackGround [i] = starsBack_GoNext.transform.GetChild (i).GetComponent<UISprite> ();
			myStarsBackGround [i].alpha = 1;
			myStarsSprite [i].alpha = 0;
		}

		yield return new WaitForEndOfFrame ();

		// Needs the winEffect clone made by setWinObjsOrLoseObjsOnStart, which is why it runs at
		// the end of the chain.
		setTheSweetPos ();
	}
	
	//此方法检测是否已经点击的是第一个了 第一个为test 以后的为claTest

	public void canShowOtherFirstCash(){
		// Runs canShowTheFirstCashTips on every registered cash item only on the first call;
		// isFirstYet is set even when the list is empty, so every later call returns at once.
		if (!isFirstYet) {
			if(mGoDa.mySetCashDataLists.Count >0){
				for(int i = 0; i < mGoDa.mySetCashDataLists.Count; i++){
					mGoDa.mySetCashDataLists [i].canShowTheFirstCashTips ();
				}
			}
			isFirstYet = true;
		}else{
			return;
		}
	}

	/// <summary>
	/// Shows (scale 1) or hides (any other scale) a panel through mGoDa.callMyTabelOnTheOrigin.
	/// When showing, the object is activated before the tween starts so it is visible while it
	/// grows; when hiding it stays active for 20 end-of-frame waits and is then deactivated, giving
	/// the closing tween time to play.
	/// </summary>
	IEnumerator callOutObjs_Now(GameObject obj, float scale, float time,Vector3 rotationFrom,Vector3 rotationTo,UISprite mSprite) {
		
		if(scale == 1){
			obj.SetActive(true);
		}else{
			yield return null ;
		}
		
		StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj,scale,time,rotationFrom,rotationTo,mSprite));
		
		for(int i = 0; i < 20;++i){
			yield return new WaitForEndOfFrame();
		}
		
		if(scale ==1){
			yield return null ;
		}else{
			obj.SetActive (false);
		}
	}	



	/// <summary>
	/// Same show/hide rule as the overload with rotations, but without rotations and with only 5
	/// end-of-frame waits before a hidden panel is deactivated.
	/// </summary>
	IEnumerator callOutObjs_Now(GameObject obj, float scale, float time, UISprite mSprite) {
		
		if(scale == 1){
			obj.SetActive(true);
		}else{
			yield return null ;
		}
		
		StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj,scale,time,mSprite));
		
		for(int i = 0; i < 5;++i){
			yield return new WaitForEndOfFrame();
		}
		
		if(scale ==1){
			yield return null ;
		}else{
			obj.SetActive (false);
		}
	}	

	//更改UI界面的Text显示

	public void showGameData(){
	
		// Fills the HUD at level start, then builds the task icons and places the star markers,
		// which also switches on the star bar in Update.
		myScore.text = mGoDa.addCommaInString (calScore.integral); 

		// Time mode is shown only when totalTime is positive and totalMoveCount is zero; any level
		// with moves left, or with no time, shows the steps counter.
		if (calScore.totalTime <= 0 || calScore.totalMoveCount > 0) {
			timeObj.SetActive(false);
			stepObj.SetActive(true);
		} else {
			timeObj.SetActive(true);
			stepObj.SetActive(false);
		}

		// Formats seconds as a TimeSpan and drops the hour part: 95 seconds gives "00:01:35", and
		// Remove(0, 3) leaves "01:35".
		myTime.text = new System.TimeSpan (0, 0, calScore.totalTime).ToString().Remove (0, 3);

		myStep.text = (calScore.totalMoveCount).ToString();

		//这里相应 设置每关的任务种类数目

		taskCount = calScore.task_key_list.Count;

		getTaskSprite ();

		setTheStarsPosition ();
	}


	/// <summary>
	/// Lays the task background children out right to left 78 units apart (0, -78, -156 …) and
	/// renames each to its index.
	/// </summary>
	private void setPosOfTaskBack(){
		int childCount = mTransOftaskBack.childCount;
		for (int i = 0; i < childCount; i++) {
			mTransOftaskBack.GetChild (i).localPosition = new Vector3 (-78, 0, 0) * i;
			mTransOftaskBack.GetChild(i).name = i.ToString();
		}
	} 

	/// <summary>
	/// Same layout for the tool backgrounds with a 6-unit step.
	/// </summary>
	private void setPosOfToolsBack(){
		int childCount = mTranOfToolsBack.childCount;
		for (int i = 0; i < childCount; i++) {
			mTranOfToolsBack.GetChild (i).localPosition = new Vector3 (-6, 0, 0) * i;
			mTranOfToolsBack.GetChild(i).name = i.ToString();
		}
	} 

	/// <summary>
	/// Labels come from CSVDataInfo.TextInfosLanguage by fixed index; music and sound share indexes
	/// 66 and 67 for their two states.
	/// </summary>
	private void showTheTextInfor(){
		nameStep.text = chinese.TextInfosLanguage[19];

		nameTime.text = chinese.TextInfosLanguage[18];

		nameScore.text = chinese.TextInfosLanguage[20];

		nameTaskScore.text = chinese.TextInfosLanguage[63];

		nameOfAddStep.text = chinese.TextInfosLanguage[64];

		nameOfAddTime.text = chinese.TextInfosLanguage[65];

		nameOfMusic_0.text = chinese.TextInfosLanguage[67];

		nameOfMusic_1.text = chinese.TextInfosLanguage[66];

		nameOfSound_0.text = chinese.TextInfosLanguage[67];

		nameOfSound_1.text = chinese.TextInfosLanguage[66];

	}

	/// <summary>
	/// Turns off both stop colliders; trueTheCollider turns them back on when play starts or
	/// resumes.
	/// </summary>
	public void falseTheCollider(){

		stopCollider.enabled = false;

		stopCollider_1.enabled = false;

	}

	public void trueTheCollider(){
		
		stopCollider.enabled = true;

		stopCollider_1.enabled = true;
	}


	//显示任务界面

	public void showTaskTips(){
		// Slides the task tips panel to the centre over 0.3 seconds, enables its collider once it
		// has arrived so a tap can dismiss it early, and schedules the automatic dismissal after 2
		// seconds.
		setBackPos ();
		TweenPosition.Begin (taskTipsObj, 0.3f, new Vector3(0, 0, 0));
		Invoke ("changeTheTaskTipsCollider", 0.3f);
		Invoke ("backTheTaskTips", 2f);
	}

	/// <summary>
	/// Positions the tips background through mGoDa.setBackGroundPos with the values 80 and 0.
	/// </summary>
	private void setBackPos(){
		mGoDa.setBackGroundPos (tipsStartBackObjs.transform, 80, 0);
	}

	private void changeTheTaskTipsCollider(){
		taskTipsObj.GetComponent<Collider>().enabled = true;
	}

	//2秒钟过后 re动画的方式播放回去

	private void backTheTaskTips(){
		// Automatic dismissal: the task icons fly to the HUD over 0.9 seconds while the panel
		// slides down to y = -2000 over 3 seconds; the game starts after 1 second and the panel is
		// deactivated after 3.
		flyTheTaskToTop (0.9f);
		TweenPosition.Begin (taskTipsObj, 3, new Vector3(0, -2000, 0));
		Invoke ("startGameNow", 1f);
		Invoke ("changeTheTaskTipsActivate", 3f);
	}

	/// <summary>
	/// Tapped dismissal with shorter timings; both paths invoke startGameNow, which starts the game
	/// only once.
	/// </summary>
	public void backTheTaskTipsNow(){
		flyTheTaskToTop (0.48f);
		TweenPosition.Begin (taskTipsObj, 0.5f, new Vector3(0, -2000, 0));
		Invoke ("startGameNow", 0.5f);
		Invoke ("changeTheTaskTipsActivate", 0.8f);
	}

	private void changeTheTaskTipsActivate(){
		taskTipsObj.SetActive (false);
	}

	/// <summary>
	/// Each tip icon is reparented to this object so it keeps moving when its panel slides away,
	/// then moves to the matching HUD slot and shrinks to 0.82 of that slot's scale. When the move
	/// ends the tip fades out instantly and the HUD icon fades in, so the tip appears to land in
	/// the slot.
	/// </summary>
	private void flyTheTaskToTop(float time){
		for(int i = 0; i < taskCount; i++){
			taskTips[i].transform.parent = gameObject.transform;
			iTween.MoveTo(taskTips[i].gameObject,  taskAll[i].transform.position, time);
			iTween.ScaleTo(taskTips[i].gameObject, taskAll[i].transform.localScale * 0.82f, time);
			iTween.ScaleTo(taskTips[i].transform.GetChild (0).gameObject, taskAll[i].transform.localScale * 1.35f, 6f);
			StartCoroutine(backToTaskTips(time, taskTips[i].gameObject, 0, 0));
			StartCoroutine(backToTaskTips(time, myTaskSprite[i].gameObject, 0, 1));
		}
	}

	/// <summary>
	/// Waits the delay, then starts an alpha tween of the given length; a time of 0 sets the alpha
	/// at once.
	/// </summary>
	private IEnumerator backToTaskTips(float delay, GameObject obj, float time, float aph){
		yield return new WaitForSeconds (delay);
		TweenAlpha.Begin (obj, time, aph);
		yield return null;
	}

	/// <summary>
	/// Enables the colliders and starts the level through calControl.startGame only on the first
	/// call.
	/// </summary>
	private void startGameNow(){
		if(!canStartGameNow){
			trueTheCollider();
			calScore.calControl.startGame ();
			canStartGameNow = true;
		}else{
			return;
		}
	}


	// 这部分都是对得分的背景的显示

	public void updateIntegralData(){
		// Refreshes only the score label; the bar catches up by itself in Update.
		myScore.text = mGoDa.addCommaInString(calScore.integral);
	}

	//========得分的时候星的背景的进度条===========

	private void setTheStarsPosition(){
		// Stars start hidden; showTheStarSrollBar lights each one when the bar reaches it.
		starsLight [2].alpha = 0;
		starsLight [1].alpha = 0;
		starsLight [0].alpha = 0;

		// Fractions of the bar at which each star lights; with thresholds 1000, 2000 and 4000 they
		// are 0.25, 0.5 and 1.
		posLimit1 = ((float)calScore.integral_123 [0] / (float)calScore.integral_123[2]);
		posLimit2 = ((float)calScore.integral_123 [1] / (float)calScore.integral_123[2]);
		posLimit3 = ((float)calScore.integral_123[2] / (float)calScore.integral_123[2]);

		// Each marker is placed by mGoDa from the third threshold, its own threshold and the value
		// 75; the backs sit 1.5 units higher.
		starsLight [0].transform.localPosition = new Vector3 (mGoDa.getMyAxis_X (calScore.integral_123[2], calScore.integral_123[0], 75), (mGoDa.getMyAxis_Y (calScore.integral_123[2], calScore.integral_123[0], 75)), 0);
		starsLight [1].transform.localPosition = new Vector3 (mGoDa.getMyAxis_X (calScore.integral_123[2], calScore.integral_123[1], 75), (mGoDa.getMyAxis_Y (calScore.integral_123[2], calScore.integral_123[1], 75)), 0);
		starsLight [2].transform.localPosition = new Vector3 (mGoDa.getMyAxis_X (calScore.integral_123[2], calScore.integral_123[2], 75), (mGoDa.getMyAxis_Y (calScore.integral_123[2], calScore.integral_123[2], 75)), 0);

		starsBackOfLight [0].transform.localPosition = new Vector3 (mGoDa.getMyAxis_X (calScore.integral_123[2], calScore.integral_123[0], 75), (mGoDa.getMyAxis_Y (calScore.integral_123[2], calScore.integral_123[0], 75) + 1.5f), 0);
		starsBackOfLight [1].transform.localPosition = new Vector3 (mGoDa.getMyAxis_X (calScore.integral_123[2], calScore.integral_123[1], 75), (mGoDa.getMyAxis_Y (calScore.integral_123[2], calScore.integral_123[1], 75) + 1.5f), 0);
		starsBackOfLight [2].transform.localPosition = new Vector3 (mGoDa.getMyAxis_X (calScore.integral_123[2], calScore.integral_123[2], 75), (mGoDa.getMyAxis_Y (calScore.integral_123[2], calScore.integral_123[2], 75) + 1.5f), 0);

		startUI = true;

		starObj.SetActive (true);

		// Caches child 0 of each star marker as its light effect for showTheStarsLightEffect.
		for (int i = 0; i < 3; i++) {
			effect_StarsLight[i] = starsLight[i].transform.GetChild(0).gameObject;
		}

	}

	private void showTheStarSrollBar(){
		// Eases the displayed score toward the real one: with curScore 0, integral 1000 and
		// deltaTime 0.02, curScore becomes 0 + 1000 * 0.04 = 40, a fill of 40 / 4000 = 0.01 for a
		// third threshold of 4000.
		curScore = Mathf.Lerp(curScore, (float)calScore.integral, Time.deltaTime * 2.0f);
		
		myStarGress.fillAmount = curScore / (float)calScore.integral_123 [2];
		
		// Stars light in order, and the method returns as soon as a threshold is not yet reached,
		// so it keeps running every frame until all three are lit.
		if (myStarGress.fillAmount >= posLimit1) {
			starsLight [0].color = Color.white;
			starsLight [0].alpha = 1; 
			showTheStarsLightEffect(0);
			if (myStarGress.fillAmount >= posLimit2) {
				starsLight [1].color = Color.white;
				starsLight [1].alpha = 1;
				showTheStarsLightEffect(1);
				if(posLimit3 == 1){
					if (myStarGress.fillAmount >= posLimit3) {
						starsLight [2].color = Color.white;
						starsLight [2].alpha = 1;
						showTheStarsLightEffect(2);
					}
				}else{
					if (myStarGress.fillAmount >= posLimit3) {
						starsLight [2].color = Color.white;
						starsLight [2].alpha = 1;
						showTheStarsLightEffect(2);
					} else {
						return;
					}
				}
			} else {
				return;
			}
		} else {
			return ;
		}
		
		// Only when all three stars are lit and the bar is full does Update stop calling this; the
		// fill is clamped to 1.
		if (myStarGress.fillAmount >= 1) {
			startUI = false ;
			myStarGress.fillAmount = 1;
		}
		
	}

	/// <summary>
	/// Turns on the light effect of one star; an entry that was never cached is skipped.
	/// </summary>
	private void showTheStarsLightEffect(int index){
		if (effect_StarsLight [index] != null) {
			effect_StarsLight[index].SetActive(true);
		} else {
			return ;
		}
	}

	//更改time和step的text数据

	public void updateTimeOrStepData(){
		// Same formatting as showGameData: 95 seconds shows "01:35".
		myTime.text = new System.TimeSpan (0, 0, calScore.totalTime).ToString().Remove (0, 3);
		myStep.text = (calScore.totalMoveCount).ToString();
	}

	public void updateOneTaskData(string key){

		// A key missing from taskHashNew means that task is finished, so its label shows "0" and
		// its completion mark is ticked.
		taskLabel[key].text = calScore.taskHashNew.Contains(key) ? calScore.taskHashNew[key].ToString() : "0";

		if(!calScore.taskHashNew.Contains(key)){
			showTheTaskEnd(key);
		}
	}

	/// <summary>
	/// Sets up the HUD task icons and the task tips panel and registers each task in taskLabel and
	/// taskList. One to three item tasks each get a slot; a count of 0 means a score target
	/// (isIntegralTask) or a find-target task (isFindTarget). Only keys still present in
	/// taskHashNew are shown.
	/// </summary>
	private void getTaskSprite(){
		if (taskCount == 3) {
			for (int i = 0; i < taskCount; i++) {
				if (calScore.taskHashNew.ContainsKey (calScore.task_key_list [i])) {
					taskAll [i].SetActive (true);

					taskTipsAll [i].SetActive (true);

					// Spreads three tips around the centre: -125 * (i - 1) * (-1)^i gives 125, 0
					// and -125 for i = 0, 1 and 2.
					taskTipsAll[i].transform.localPosition = new Vector3 (-125  * (i - 1) * Mathf.Pow(-1,i), 0 , 0);

					// The HUD icon starts transparent; flyTheTaskToTop fades it in once the tip
					// icon arrives.
					myTaskSprite[i].alpha = 0;

					showTheName(myTaskSprite [i],calScore.task_key_list [i]); 

					showTheName(taskTips [i],calScore.task_key_list [i]);

					myTask [i].text = calScore.taskHashNew [calScore.task_key_list [i]].ToString ();

					taskTip [i].text = calScore.taskHashNew [calScore.task_key_list [i]].ToString ();

					taskLabel.Add(calScore.task_key_list [i], myTask [i]);

					taskList.Add (calScore.task_key_list [i], haveDoneTheTask [i].gameObject);
				}
			}
		} else if (taskCount == 2) {
			for (int i = 0; i < taskCount; i++) {
				if (calScore.taskHashNew.ContainsKey (calScore.task_key_list [i])) {
					taskAll [i].SetActive (true);

					taskTipsAll [i].SetActive(true);

					// Two tips: -80 * (-1)^i gives -80 and 80.
					taskTipsAll[i].transform.localPosition = new Vector3 (-80 * Mathf.Pow(-1,i), 0 , 0);

					showTheName(myTaskSprite [i],calScore.task_key_list [i]); 

					myTaskSprite [i].alpha = 0;

					showTheName(taskTips [i],calScore.task_key_list [i]);
					
					myTask [i].text = calScore.taskHashNew [calScore.task_key_list [i]].ToString ();

					taskTip [i].text = calScore.taskHashNew [calScore.task_key_list [i]].ToString ();

					taskLabel.Add(calScore.task_key_list [i], myTask [i]);

					taskList.Add (calScore.task_key_list [i], haveDoneTheTask [i].gameObject);
				}
			}
		} else if (taskCount == 1) {

			if (calScore.taskHashNew.ContainsKey (calScore.task_key_list [0])) {
				taskAll [0].SetActive (true);

				taskTipsAll [0].SetActive(true);

				showTheName(myTaskSprite [0],calScore.task_key_list [0]); 

				myTaskSprite [0].alpha = 0;

				showTheName(taskTips [0],calScore.task_key_list [0]);

				myTask [0].text = calScore.taskHashNew [calScore.task_key_list [0]].ToString ();

				taskTip [0].text = calScore.taskHashNew [calScore.task_key_list [0]].ToString ();

				taskLabel.Add(calScore.task_key_list [0], myTask [0]);

				taskList.Add (calScore.task_key_list [0], haveDoneTheTask [0].gameObject);
			} 
		} else if (taskCount == 0) {
			if(calScore.isIntegralTask){
				// The score task shows the first star threshold as its target in the HUD and on
				// the tips panel.
				scoreTaskLabel.text = (calScore.integral_123[0]).ToString ();
				
				scoreTaskEndLabel.text = calScore.integral_123[0].ToString();
				
				scoreTaskObjs.SetActive(true);
			
				scoreTaskEndLabel.gameObject.SetActive(true);
			
				// Registered under "jifen" with the fourth completion mark, so
				// showTheTaskEnd("jifen") can tick it.
				taskList.Add("jifen", haveDoneTheTask[3].gameObject);
			}
			if(calScore.isFindTarget){
				taskTipsAll[3].SetActive(true);
			}
		} 
		
		// The task explanation text comes straight from calScore.taskExplain.
		nameOfTaskTips.text = calScore.taskExplain;
	}

	public void showTheName(UISprite spr, string name){
		// Task keys double as sprite names; an unknown name leaves the sprite as it was, and a
		// known one is resized to its pixel size.
		if (spr.atlas.GetSprite (name) != null) {
			spr.spriteName = name;
			spr.MakePixelPerfect ();
		}else{
			return ;
		}
	}

	private void winOrLoseOrigin(){
		// Caches the three stars and their large and small effects by child index, hides the
		// earned stars and moves each effect onto its star.
		for(int i = 0; i < 3; i++){
			stars_Effect[i] = star_Effects.transform.GetChild(i).gameObject;

			stars_Small_Effects[i] = stars_SmallEffect.transform.GetChild(i).gameObject;
		
			starsGameGet[i] = starsObjs.transform.GetChild(i).GetComponent<UISprite>();

			starsGetBacks[i] = starsBackObjs.transform.GetChild(i).GetComponent<UISprite>();
			
			starsGameGet[i].alpha = 0 ;
			
			stars_Effect[i].transform.localPosition = starsGameGet[i].transform.localPosition ;

			stars_Small_Effects[i].transform.localPosition = starsGameGet[i].transform.localPosition ;
		}
		
		// Every result piece starts hidden until winOrLoseShow picks the win or the lose set.
		win.SetActive (false);
		
		winButton.SetActive (false);
		
		lose.SetActive (false);
		
		loseButton.SetActive (false);
	}

	public void winOrLoseShow(bool isWin){

		// A boss stage writes its pass key on a win and shows the boss score; a normal level shows
		// its number as curLevel + 1.
		if (calScore.isBoss) {
			if(isWin){
				keyPassBossNow = GlobelUICtrl.string_BossKey_Pass + calScore.curLevel ;

				mGoDa.setInt (keyPassBossNow, calScore.curLevel);
			}

			curLevel.text = string.Empty;

			// Child 0 of the level label is shown in place of the number and moved to y = -9.
			tempWinObjs = curLevel.transform.GetChild (0).gameObject;

			tempWinObjs.SetActive(true);
			
			tempWinObjs.transform.localPosition = new Vector3(0, -9, 0) ;

			// Saved scores are indexed by level or boss index; an index past the end of the list
			// shows "0".
			if(mGoDa.ScoreInSignleBossLevel.Count > calScore.curLevel){
				lastScore_Text.text = mGoDa.addCommaInString(mGoDa.ScoreInSignleBossLevel[calScore.curLevel]); 
			}else{
				lastScore_Text.text = "0";
			}

		} else {
			curLevel.text = (calScore.curLevel + 1).ToString();

			if(mGoDa.ScoreInSignleLevel.Count > calScore.curLevel){
				lastScore_Text.text = mGoDa.addCommaInString(mGoDa.ScoreInSignleLevel[calScore.curLevel]); 
			}else{
				lastScore_Text.text = "0";
			}
		}

		//在显示的时候先对界面进行淡入淡出显示

		StartCoroutine (callOutObjs_Now (winOrLose, 1, 0.1f, Vector3.zero, Vector3.zero, black_WinOrLose));

		thisTimeScore.text = mGoDa.addCommaInString(calScore.integral);

		if(isWin){
			if(winAndLoseSprite != null){
				winAndLoseSprite.spriteName = "jiesuan_fentiao";
			}

			win.SetActive(true);
			
			winButton.SetActive(true);
			
			// Starts mGoDa's star routine for the earned count, passing the star sprites and their
			// backs.
			StartCoroutine(mGoDa.playGetStarsSound(starsGameGet,calScore.starNumber, starsGetBacks));
			
			// Fewer than 3 stars: that many large effects, then a shake and the sweet burst. With
			// 3 stars the large effects cover only the first two, and after 1 second all three
			// small effects, the shake and the sweets follow.
			if(calScore.starNumber < 3){
				StartCoroutine(showGetStarsEffect(stars_Effect, calScore.starNumber));
			}else{
				StartCoroutine(showGetStarsEffect(stars_Effect, calScore.starNumber - 1));
				StartCoroutine(showGetStarsEffect_Affter(stars_Small_Effects, calScore.starNumber, 1f));
			}


		}else{
			if(winAndLoseSprite != null){
				winAndLoseSprite.spriteName ="jiesuan_fentiao_an";
			}

			lose.SetActive(true);
			
			loseButton.SetActive(true);
		}
	}

	private IEnumerator showGetStarsEffect(GameObject[] objs, int index){
		// Turns on one effect every 0.3 seconds; with 2 stars the first two appear at 0.3 and 0.6
		// seconds.
		for (int i = 0; i < index; i++) {
			yield return new WaitForSeconds(0.3f);
			objs[i].SetActive(true);
		}
		
		// Only results below 3 stars shake the camera here; the 3-star case shakes in
		// showGetStarsEffect_Affter so it happens only once.
		if(calScore.starNumber < 3){
			
			yield return new WaitForSeconds(0.2f);
			
			iTween.ShakePosition(mCamera, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.2f, "islocal", true));
			
			StartCoroutine(playMySweetAnimation());
		} 
	}

	private IEnumerator showGetStarsEffect_Affter(GameObject[] objs, int index, float delay){
		// Lights the small effects one per frame after the delay, then shakes the camera and plays
		// the sweets.
		yield return new WaitForSeconds (delay);
		for (int i = 0; i < index; i++) {
			yield return new WaitForEndOfFrame();
			objs[i].SetActive(true);
		}

		iTween.ShakePosition(mCamera, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.2f, "islocal", true));
		
		StartCoroutine(playMySweetAnimation());
	}

	private void setTheSweetPos(){
		// Records each sweet's place so the animation can return it there; calling this twice
		// would throw on sweetsPos.Add because the indexes repeat.
		int count = winEffect.transform.childCount;

		sweets = new Transform[count];

		for (int i = 0; i < count; i++) {
			sweets[i] = winEffect.transform.GetChild(i);
			sweetsPos.Add(i, sweets[i].localPosition);
		}

		setZero ();
	}

	private void setZero(){
		// Moves every sweet to (0, 50, 0), the start point of the burst.
		for (int i = 0, count = sweets.Length; i < count; i++) {
			sweets[i].localPosition = Vector3.zero + new Vector3(0, 50, 0);
		}
	}

	private IEnumerator playMySweetAnimation(){
		yield return new WaitForSeconds (0f);

		int coount = sweets.Length;

		// Starts one move coroutine per sweet so they all run in parallel.
		for (int i = 0; i < coount; i++) {
			StartCoroutine(moveAndPalyAnimation(sweets[i], i));
		}
	}	

	private IEnumerator moveAndPalyAnimation(Transform mTran, int i){
		// Each sweet waits 0.1 seconds, then iTween moves it in local space from (0, 50, 0) back
		// to its recorded place over 0.5 seconds.
		yield return new WaitForSeconds (0.1f);

		iTween.MoveTo(mTran.gameObject, iTween.Hash("position", sweetsPos[i], "time", 0.5f , "islocal", true) );
		
		yield return null;
	}

	//完成任务 显示一个overDone的图片

	public void showTheTaskEnd(string key){
		// Ticks the completion mark of a finished task; keys never registered in taskList are
		// ignored.
		if(taskList.ContainsKey(key)){
			taskList[key].SetActive(true);
		}else{
			return ;
		}
	}


	/// <summary>
	/// Moves from the result panel to the next level. Levels are counted from 0, and a boss stage
	/// follows every 15 normal levels. calScore.curLevel holds the boss index for a boss and the
	/// level index otherwise. Nothing happens once MaxLevel exceeds CalControl.maxLevel.
	/// </summary>
	public void goNextLevel(){

		if (calScore.MaxLevel <= CalControl.maxLevel) {

			// The map-unlock key is built from MaxLevel first; the boss branch below checks it.
			GlobelUICtrl.bigMapKey = "flyTheLockAwayFromTheBigMap" + calScore.MaxLevel;

			// A MaxLevel that is a multiple of 15 marks a boss boundary.
			if (calScore.MaxLevel % 15 == 0) {

				if (calScore.isBoss) {

					// Boss b sits after normal index (b + 1) * 15; when that equals the last level
					// the game ends. With maxLevel 60, boss 3 gives (3 + 1) * 15 = 60 and ends the
					// game.
					if((calScore.curLevel + 1) * 15 == CalControl.maxLevel){
						endGame();
					}else{

						// Leaving boss b continues at normal index (b + 1) * 15, so boss 0 leads
						// to index 15, shown as level 16; without the stored map-unlock key the
						// map is loaded instead and isEndGameNow is set.
						calScore.curLevel = (calScore.curLevel + 1) * 15;

						if(!mGoDa.hasKey(GlobelUICtrl.bigMapKey)){
							isEndGameNow = true ;

							StartLoading.sl.load("LevelSelectMap");
						}else{
							showPassBossStartGameData();
						}
					}
				    
				} else {
					
					// Integer division turns a level index into a boss index, e.g. 29 / 15 = 1;
					// the boss panel opens only when that boss's key is stored, otherwise the map
					// loads.
					calScore.curLevel = calScore.curLevel / 15 ;
					
					keyBossNow = GlobelUICtrl.string_BossKey + calScore.curLevel;
					
					if(!mGoDa.hasKey(keyBossNow)){
						StartLoading.sl.load("LevelSelectMap");
					}else{
						calScore.isBoss = true ;
					
						chinese.readBossData();
	
						showStartGameData ();
					}
				}
			} else {

				// For MaxLevel 5, 6 or 9 with the matching guide key not yet stored, the player
				// goes back to the map before any other check.
				if((mGoDa.getInt("MaxLevel", 1) == 5 && !mGoDa.hasKey(GuidetNoviceMap.key_firstEnterMap2)) ||
				 (mGoDa.getInt("MaxLevel", 1) == 6 && !mGoDa.hasKey(GuidetNoviceMap.key_firstEnterMap3)) ||
			     (mGoDa.getInt("MaxLevel", 1) == 9 && !mGoDa.hasKey(GuidetNoviceMap.key_level_15))){

					StartLoading.sl.load("LevelSelectMap");

					return ;
				}

				// Coming from a boss, curLevel is converted back to a level index and the
				// map-unlock key is rebuilt from it; a stored key opens the pass-boss start panel.
				if(calScore.isBoss){
				    calScore.curLevel = (calScore.curLevel + 1) * 15;
					GlobelUICtrl.bigMapKey = "flyTheLockAwayFromTheBigMap" + calScore.curLevel;
					if(mGoDa.hasKey(GlobelUICtrl.bigMapKey)){
						showPassBossStartGameData();
						return;
					}
				}

				// Catches the last level before a boss: index 14 gives (14 + 1) % 15 == 0 and 14 /
				// 15 = 0, so boss 0 is checked; index 0 is excluded. curLevel is overwritten with
				// the boss index before the key check.
				if(((calScore.curLevel + 1) % 15 == 0) && (calScore.curLevel != 0)){
					// 在60 45 30 15内的情况下 对boss进行判断
					
					calScore.curLevel = calScore.curLevel / 15 ;
					
					keyBossNow =  GlobelUICtrl.string_BossKey  + calScore.curLevel;
					
					if(mGoDa.hasKey(keyBossNow)){
					    calScore.isBoss = true ;
					
						chinese.readBossData();
						
						showStartGameData ();
					
						return ;
					}
				}
				
				// Plain next level; showStartGameData increments curLevel itself for non-boss
				// levels.
				showStartGameData ();
			}
		} else {
			return;
		}
	}

	public void againThisLevel(){
		// changeEnergy runs first, and the replay starts only with unlimited energy or a positive
		// energy count; otherwise the energy purchase panel opens.
		calScore.calControl.winOrLost.changeEnergy ();
		if (mGoDa.pullIntData (KeyType.ENERGY_INFINITE) != 0 || mGoDa.pullIntData (KeyType.ENERGY) > 0) {
			StartLoading.sl.load ("xiao3");
		} else {
			purchseTheEnegry();
		}
	}

	public void endGame(){
		// Set before the load so other code can tell the level ended this way.
		isEndGameNow = true;
		calScore.calControl.winOrLost.changeEnergy ();
		StartLoading.sl.load ("LevelSelectMap");
	}


	public void stopTheGameOnNewMethod(){
		// Toggles between frozen and running each call, flipping isStop after the state change.
		if(!isStop){
			stopState();
		}else{
			endStopState();
		}
		
		isStop = !isStop;
	}

	public void stopTheGame(){
		// Opens the pause panel and freezes the level 0.12 seconds later through stopState;
		// endStopTheGame resumes at once and then closes the panel.
		StartCoroutine (callOutObjs_Now (stopTabObjs, 1f, 0.1f, Vector3.zero, Vector3.zero, black_StopTab));
		Invoke ("stopState", 0.12f);
	}

	private void stopState(){
		// changeTimeScale(0) and isStart = false together stop the level; endStopState undoes
		// both.
		AboutTimeParameter.changeTimeScale (0);
		calScore.isStart = false;
	}

	public void endStopTheGame(){
		endStopState ();
		StartCoroutine (callOutObjs_Now (stopTabObjs, 0f, 0.05f, black_StopTab));
	}

	private void endStopState(){
		AboutTimeParameter.changeTimeScale (1);
		calScore.isStart = true;
	}

	public void changeTheGameSpeedStates(){
		// Restores the saved speed from "GameTimeScale" (default 1) and marks the matching toggle
		// as the one to start active; only the values 1, 1.5 and 2, which the setters below store,
		// select a toggle.
		Time.timeScale = mGoDa.getFloat ("GameTimeScale", 1f);
		if (Time.timeScale == 1) {
			speedToggle[0].startsActive = true;
		} else if (Time.timeScale == 1.5f) {
			speedToggle[1].startsActive = true;
		} else if (Time.timeScale == 2) {
			speedToggle[2].startsActive = true;
		}
	}

	public void changeTheGameSpeed_0(){
		// Each speed setter applies the scale at once and saves it so the next level starts at the
		// same speed.
		Time.timeScale = 1;
		mGoDa.setFloat ("GameTimeScale", 1f);
	}
	
	public void changeTheGameSpeed_1(){
		Time.timeScale = 1.5f;
		mGoDa.setFloat ("GameTimeScale", 1.5f);
	}
	
	public void changeTheGameSpeed_2(){
		Time.timeScale = 2;
		mGoDa.setFloat ("GameTimeScale", 2f);
	}

	private void changeTheSoundAndMusic(){
		// State 1 means on and 0 off; the toggles start unchecked for on, so a checked toggle
		// means muted.
		mGoDa.getTheMusicAndSoundState ();
		if (mGoDa.MusicState == 1) {
			myMusic.startsActive = false;
		} else {
			myMusic.startsActive = true;
		}
		
		if (mGoDa.SoundState == 1) {
			mySound.startsActive = false;
		} else {
			mySound.startsActive = true;
		}
	}

	private void changeTheMusicState(){
		// Applies both volumes from the 0/1 states, then shows the off sprite and checks the
		// toggle when music is 0.
		calScore.calControl.soundControl.changeBGVolume (mGoDa.MusicState);
		calScore.calControl.soundControl.changeGameVolume (mGoDa.SoundState);
		if (mGoDa.MusicState == 0) {   // 关掉图片
			musicSprite[0].SetActive(false);
			
			musicSprite[1].SetActive(true);
			
			myMusic.value = true;
		} else {                              // 打开图片
			musicSprite[1].SetActive(false);
			
			musicSprite[0].SetActive(true);
			
			myMusic.value = false;
		}
	}

	private void changeTheSoundState(){
		// Sound 0 shows the off sprite, checks the toggle and sets the game volume to 0; anything
		// else restores volume 1.
		if (mGoDa.SoundState == 0) {   // 关掉图片
			soundSprite[0].SetActive(false);
			
			soundSprite[1].SetActive(true);
			
			mySound.value = true;
			
			calScore.calControl.soundControl.changeGameVolume(0);
		} else {                              // 打开图片
			soundSprite[1].SetActive(false);
			
			soundSprite[0].SetActive(true);
			
			mySound.value = false;
			
			calScore.calControl.soundControl.changeGameVolume(1);
		}
	}

	public void changTheMusic(){
		// Flips 0 and 1, refreshes sprite and volume, then saves both states.
		mGoDa.MusicState = (mGoDa.MusicState == 0 ? 1 : 0);
		changeTheMusicState ();
		calScore.calControl.soundControl.changeBGVolume (mGoDa.MusicState);
		mGoDa.setTheMusicAndSoundState ();
	}
	
	public void changTheSound(){
		// Same flip for sound, saved together with the music state.
		mGoDa.SoundState = (mGoDa.SoundState == 0 ? 1 : 0);
		changeTheSoundState ();
		calScore.calControl.soundControl.changeGameVolume (mGoDa.SoundState);
		mGoDa.setTheMusicAndSoundState ();
	}

	// 以下部分使用为6个道具-可以在这个地方通过购买进行解锁
	// 图片部分的显示城市初始化进来以后就进行判断 triggle————————————

	private void getTheUIButtonComp(){
		// Caches the UIButton on each of the five tool colliders; toolsCollider must hold five
		// entries with a UIButton.
		for (int i = 0; i < 5; i++) {
			myToolsBUtton[i] = toolsCollider[i].GetComponent<UIButton>();
		}
	} 

	public void isToolsLocked(){
	}

	//判断道具--可以使用 显示数量

	public void isToolsCanUse(){
		// Refreshes the three money labels and the five tool counts. A tool's plus button shows
		// (alpha 1) only when its count is 0. toolsAddButton is ordered SHUAXIN, CHUIZI, HENGSHU,
		// JIAOHUAN, JEWEL, not in the slot order of strs_ToolsKey.
		myAllMoney_2.text = mGoDa.pullIntData (KeyType.MONEY).ToString ();
		myAllMoney_3.text = mGoDa.pullIntData (KeyType.MONEY).ToString ();
		myAllMoney_4.text = mGoDa.pullIntData (KeyType.MONEY).ToString ();
		daoJu_1.text = mGoDa.pullIntData (KeyType.TOOLS_CHUIZI).ToString ();
		daoJu_2.text = mGoDa.pullIntData (KeyType.TOOLS_SHUAXIN).ToString ();
		daoJu_3.text = mGoDa.pullIntData (KeyType.TOOLS_HENGSHU).ToString ();
		daoJu_4.text = mGoDa.pullIntData (KeyType.TOOLS_JIAOHUAN).ToString ();
		daoJu_5.text = mGoDa.pullIntData (KeyType.TOOLS_JEWEL).ToString ();
		if (mGoDa.pullIntData (KeyType.TOOLS_SHUAXIN) == 0) {
			toolsAddButton[0].alpha = 1;
		} else {
			toolsAddButton[0].alpha = 0;
		}
		if (mGoDa.pullIntData (KeyType.TOOLS_CHUIZI) == 0) {
			toolsAddButton[1].alpha = 1;
		} else {
			toolsAddButton[1].alpha = 0;
		}
		if (mGoDa.pullIntData (KeyType.TOOLS_HENGSHU) == 0) {
			toolsAddButton[2].alpha = 1;
		} else {
			toolsAddButton[2].alpha = 0;
		}
		if (mGoDa.pullIntData (KeyType.TOOLS_JIAOHUAN) == 0) {
			toolsAddButton[3].alpha = 1;
		} else {
			toolsAddButton[3].alpha = 0;
		}
		if (mGoDa.pullIntData (KeyType.TOOLS_JEWEL) == 0) {
			toolsAddButton[4].alpha = 1;
		} else {
			toolsAddButton[4].alpha = 0;
		}
	}

	// 这部分修改自己管理的图片状态-颜色值

	public void changeTheColliderOfTools(int key, bool state, UIButtonColor.State bst){
		// A slot with limit text stays grey and disabled-looking but keeps its collider on, so
		// taps still reach its handler, which shows the limit text. Only unlocked slots (empty
		// text) take the given collider and button state. Reads strs_ToolsKey, so
		// checkTheToolsKeyIsSure must have filled it first.
		if (strs_ToolsKey [key] == string.Empty) {
			myToolsBUtton[key].defaultColor = Color.white;
		} else {
			myToolsBUtton[key].defaultColor = Color.grey;

			toolsCollider [key].enabled = true;

			myToolsBUtton[key].SetState(UIButtonColor.State.Disabled,false);

			return;
	    }
			
		toolsCollider [key].enabled = state;
		myToolsBUtton[key].SetState(bst,state);
	}

	// 道具的几个使用成功后图片显示

	public void changeTheStateOfUseTools(int index, bool state){
		// index is a slot index into myToolsTexture.
		myToolsTexture [index].SetActive (state);
	}

	// 这部分都是对道具的状态进行更改显示

	private void checkTheToolsKeyIsSure(){
		// Fills strs_ToolsKey in slot order from useTools.getToolsLimitExplain; an empty string
		// means the tool may be used in this level.
		strs_ToolsKey [0] = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_CHUIZI);
		strs_ToolsKey [1] = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_HENGSHU);
		strs_ToolsKey [2] = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JIAOHUAN);
		strs_ToolsKey [3] = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_SHUAXIN);
		strs_ToolsKey [4] = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JEWEL);
	}

	// 这部分是 在进入游戏的时候 判断锁的状态用的
	private void checkTheToolsIsOpen(){
		// Refreshes the limit texts, then shows a lock and a disabled button on each slot whose
		// text is not empty.
		checkTheToolsKeyIsSure ();
		//0	清除道具
		//3	刷新道具
		//1	换行列道具
		//2	交换道具
		//4 宝石道具
		for (int i = 0; i < 5; i++) {
			if(strs_ToolsKey[i] == string.Empty){
				myToolsLocks[i].SetActive(false);
				changeTheColliderOfTools(i, true, UIButtonColor.State.Normal);
			}else{
				myToolsLocks[i].SetActive(true);
				changeTheColliderOfTools(i, false, UIButtonColor.State.Disabled);
			}
		}
	}

	// 打开道具  这个是显示的那部分 - 这部分在点击全部道具的showMm 显示后出现

	public void openTheToolsLock(KeyType mTools){
		// Maps a tool key to its slot and plays that slot's unlock; any other key does nothing.
		if(mTools == KeyType.TOOLS_CHUIZI){
			StartCoroutine(openBossButtonAnimation(0));
		}
		if(mTools == KeyType.TOOLS_HENGSHU){
			StartCoroutine(openBossButtonAnimation(1));
		}
		if(mTools == KeyType.TOOLS_JIAOHUAN){
			StartCoroutine(openBossButtonAnimation(2));
		}
		if(mTools == KeyType.TOOLS_SHUAXIN){
			StartCoroutine(openBossButtonAnimation(3));
		}
		if(mTools == KeyType.TOOLS_JEWEL){
			StartCoroutine(openBossButtonAnimation(4));
		}
	}

	private IEnumerator openBossButtonAnimation(int index){
		// Shows the unlock effect, removes the lock, re-reads the limit texts and enables the
		// slot; the single yield only makes this usable as a coroutine.
		myTools_Locks_Effect[index].SetActive (true);
		myToolsLocks [index].SetActive (false);
		checkTheToolsKeyIsSure ();
		changeTheColliderOfTools (index, true, UIButtonColor.State.Normal);
		
		yield return null ;
	}
	//道具点击选择完毕处理
	public void useMyTools_1(){ 
		//0	清除道具
		string info = string.Empty;
		// CHUIZI, slot 0. With no limit text and free input (isStick) it uses one when stocked,
		// otherwise it starts a purchase for shop row 3; either way any running tip animation
		// stops. A limit text is shown in the centre instead.
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_CHUIZI);
		if (info == string.Empty) {
			if(isStick ()){
				if(mGoDa.pullIntData (KeyType.TOOLS_CHUIZI )>0){
					calScore.calControl.useTools.selectMissObs();
				}else{
					payForMyToolsQuickly(3, KeyType.TOOLS_CHUIZI);
				}
				stopTheToolsAnimation();
			}
		} else {
			showTipsOnCenterString(info, 0);
		}
	}

	/// <summary>
	/// SHUAXIN, slot 3: used directly when stocked, otherwise bought through shop row 0.
	/// </summary>
	public void useMyTools_2(){ 
		//3	刷新道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_SHUAXIN);
		if (info == string.Empty) {
			if(isStick()){
				if( mGoDa.pullIntData (KeyType.TOOLS_SHUAXIN )>0){
					calScore.calControl.useTools.selectRefresh();
				}else{
					payForMyToolsQuickly(0, KeyType.TOOLS_SHUAXIN);
				}
				stopTheToolsAnimation();
			}
		} else {
			showTipsOnCenterString(info, 3);
		}
	}

	/// <summary>
	/// HENGSHU, slot 1: used directly when stocked, otherwise bought through shop row 6.
	/// </summary>
	public void useMyTools_3(){
		//1	换行列道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_HENGSHU);
		if (info == string.Empty) {
			if(isStick()){
				if( mGoDa.pullIntData (KeyType.TOOLS_HENGSHU )>0){
					calScore.calControl.useTools.selectHV();
				}else{
					payForMyToolsQuickly(6, KeyType.TOOLS_HENGSHU);
				}
				stopTheToolsAnimation();
			}
		} else {
			showTipsOnCenterString(info, 1);
		}
	}

	/// <summary>
	/// JIAOHUAN, slot 2: used directly when stocked, otherwise bought through shop row 9.
	/// </summary>
	public void useMyTools_4(){ 
		//2	交换道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JIAOHUAN);
		if (info == string.Empty) {
			if(isStick()){
				if( mGoDa.pullIntData (KeyType.TOOLS_JIAOHUAN)>0){
					calScore.calControl.useTools.selectExchangeTools();
				}else{
					payForMyToolsQuickly(9, KeyType.TOOLS_JIAOHUAN);
				}
				stopTheToolsAnimation();
			}
		} else {
			showTipsOnCenterString(info, 2);
		}
	}

	/// <summary>
	/// JEWEL, slot 4: used directly when stocked, otherwise bought through shop row 12.
	/// </summary>
	public void useMyTools_5(){ 
		//4	宝石道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JEWEL);
		if (info == string.Empty) {
			if(isStick()){
				if( mGoDa.pullIntData (KeyType.TOOLS_JEWEL) >0){
					calScore.calControl.useTools.changeJewel();
				}else{
					payForMyToolsQuickly(12, KeyType.TOOLS_JEWEL);
				}
				stopTheToolsAnimation();
			}
		} else {
			showTipsOnCenterString(info, 4);
		}
	}
	//----- 道具按钮信息显示

	public void showToolsInformations_1(){
		//0	清除道具
		string info = string.Empty;
		// Opens the purchase panel for CHUIZI (shop row 3) only when slot 0 has no lock, its
		// collider is on and no guide is leading; a limit text is shown instead when one exists.
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_CHUIZI);
		if (info == string.Empty) {
			if(isStick ()){
				if(!myToolsLocks[0].activeSelf && toolsCollider[0].enabled && !GuidetNovice.isLeading ){
					callPurchShopAndBoxData(3, KeyType.TOOLS_CHUIZI);
				}
			}
		} else {
			showTipsOnCenterString(info, 0);
		}
	}

	/// <summary>
	/// Same checks for SHUAXIN on slot 3, buying from shop row 0.
	/// </summary>
	public void showToolsInformations_2(){
		//3	刷新道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_SHUAXIN);
		if (info == string.Empty) {
			if(isStick ()){
				if(!myToolsLocks[3].activeSelf && toolsCollider[3].enabled && !GuidetNovice.isLeading ){
					callPurchShopAndBoxData(0, KeyType.TOOLS_SHUAXIN);
				}
			}
		} else {
			showTipsOnCenterString(info, 3);
		}
	}
	
	/// <summary>
	/// Same checks for HENGSHU on slot 1, buying from shop row 6.
	/// </summary>
	public void showToolsInformations_3(){
		//1	换行列道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_HENGSHU);
		if (info == string.Empty) {
			if(isStick ()){
				if(!myToolsLocks[1].activeSelf && toolsCollider[1].enabled && !GuidetNovice.isLeading ){
					callPurchShopAndBoxData(6, KeyType.TOOLS_HENGSHU);
				}
			}
		} else {
			showTipsOnCenterString(info, 1);
		}
	}
	
	/// <summary>
	/// Same checks for JIAOHUAN on slot 2, buying from shop row 9.
	/// </summary>
	public void showToolsInformations_4(){
		//2	交换道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JIAOHUAN);
		if (info == string.Empty) {
			if(isStick ()){
				if(!myToolsLocks[2].activeSelf && toolsCollider[2].enabled && !GuidetNovice.isLeading ){
					callPurchShopAndBoxData(9, KeyType.TOOLS_JIAOHUAN);
				}
			}
		} else {
			showTipsOnCenterString(info, 2);
		}
	}

	/// <summary>
	/// Same checks for JEWEL on slot 4, buying from shop row 12.
	/// </summary>
	public void showToolsInformations_5(){
		//4	宝石道具
		string info = string.Empty;
		info = calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JEWEL);
		if (info == string.Empty) {
			if(isStick ()){
				if(!myToolsLocks[4].activeSelf && toolsCollider[4].enabled && !GuidetNovice.isLeading ){
					callPurchShopAndBoxData(12, KeyType.TOOLS_JEWEL);
				}
			}
		} else {
			showTipsOnCenterString(info, 4);
		}
	}

	public bool isStick(){
		// True only while the level runs and neither a link removal nor another tool use is in
		// progress.
		if(calScore.isStart && !calScore.calControl.isLinking_Remove && !calScore.calControl.useTools.isUsingTools){
			return true;
		}else{
			return false;
		}
	}

	private void showTipsOnCenterString(string str, int index){
		// During a guide the text is hidden instead. Otherwise the running hide timer is stopped
		// by name and restarted, so repeated taps keep the text up for a full 30 frames after the
		// last tap.
		if(GuidetNovice.isLeading){
			toolsLockTipsOnCenter.alpha = 0;
			return ;
		}
		StopCoroutine ("endShowTips");
		changeTheColliderOfTools (index, false, UIButtonColor.State.Disabled);
		toolsLockTipsOnCenter.alpha = 1; 
		toolsLockTipsOnCenter.text = str;
		StartCoroutine ("endShowTips");
	}


	private IEnumerator endShowTips(){
		// Hides the centre text after 30 end-of-frame waits; it is started by name so
		// StopCoroutine("endShowTips") can cancel it.
		for (int i = 0; i < 30; i++) {
	    	yield return new WaitForEndOfFrame();
		}
		toolsLockTipsOnCenter.alpha = 0;

	}

	public void useWhichOneChooseOfTools(){
		// Picks a tool to hint at, unless a hint is already playing or the result is decided. Each
		// tool counts only if useTools allows it now, it is stocked and it has no limit text. Each
		// eligible tool raises its slot counter, copies it into its priority entry, and maps that
		// priority to its slot once.
		if (!isTipsOfToolsNow && !calScore.isGetResult ) {
			if (calScore.calControl.useTools.judgeIsCanUseTools (KeyType.TOOLS_SHUAXIN) &&
			    mGoDa.pullIntData (KeyType.TOOLS_SHUAXIN) > 0 &&
				calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_SHUAXIN) == string.Empty) {
				toolsTips [3]++;
				indexNow [0] = toolsTips [3];
				
				if (!indexTex.ContainsKey (0)) {
					indexTex.Add (0, 3);
				}
			}	
			
			if (calScore.calControl.useTools.judgeIsCanUseTools (KeyType.TOOLS_JIAOHUAN) && 
			    mGoDa.pullIntData (KeyType.TOOLS_JIAOHUAN) > 0 &&
				calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JIAOHUAN) == string.Empty) {

				toolsTips [2]++;
				indexNow [1] = toolsTips [2];
				
				if (!indexTex.ContainsKey (1)) {
					indexTex.Add (1, 2);
				}
			}	
			
			if (calScore.calControl.useTools.judgeIsCanUseTools (KeyType.TOOLS_CHUIZI) && 
			    mGoDa.pullIntData (KeyType.TOOLS_CHUIZI) > 0 &&
			    calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_CHUIZI) == string.Empty) {
				toolsTips [0]++;
				indexNow [2] = toolsTips [0];
				
				if (!indexTex.ContainsKey (2)) {
					indexTex.Add (2, 0);
				}
			}	
			
			if (calScore.calControl.useTools.judgeIsCanUseTools (KeyType.TOOLS_HENGSHU) && 
			    mGoDa.pullIntData (KeyType.TOOLS_HENGSHU) > 0 &&
			    calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_HENGSHU) == string.Empty) {

				toolsTips [1]++;
				indexNow [3] = toolsTips [1];
				
				if (!indexTex.ContainsKey (3)) {
					indexTex.Add (3, 1);
				}
			}	

			if (calScore.calControl.useTools.judgeIsCanUseTools (KeyType.TOOLS_JEWEL) && 
			    mGoDa.pullIntData (KeyType.TOOLS_JEWEL) > 0 &&
			    calScore.calControl.useTools.getToolsLimitExplain (KeyType.TOOLS_JEWEL) == string.Empty) {
				
				toolsTips [4]++;
				indexNow [4] = toolsTips [4];
				
				if (!indexTex.ContainsKey (4)) {
					indexTex.Add (4, 4);
				}
			}
			playTheTipsOfTools();
		}
	}

	public int chooseWhichOneNeed(){
		// Returns the slot of the highest eligible priority, or 5 when none is set. With only
		// SHUAXIN (priority 0) and CHUIZI (priority 2) eligible it returns indexTex[2] = 0.
		for (int i = 4; i >= 0; i--) {
			if(indexNow[i]>0){
				return indexTex[i];
			}
		}
		return 5;
	}

	private void playTheTipsOfTools(){
		// The value 5 from chooseWhichOneNeed means no hint.
		tipToolIndex = chooseWhichOneNeed ();

		if (tipToolIndex > 4)
			return;

		// Animates the button's tween target; the eff_qipao component is added on first use and
		// reused after that.
		tipToolButton = myToolsBUtton[tipToolIndex].tweenTarget ;     

		toolsTips[tipToolIndex] = 0;

		eff_qipao eff ;
		if(tipToolButton.GetComponent<eff_qipao>()==null){
			eff = tipToolButton.AddComponent<eff_qipao>();
		}else{
			eff = tipToolButton.GetComponent<eff_qipao>();
		}
		eff.jumpHeight = 50;
		eff.state = eff_qipao.State.Jump;
		eff.CreatNewAnimation ();

		tipToolButton.animation.enabled = true ;

		// Blocks new hints until stopTheTipsOfToolsAnimation clears the flag 5 seconds later.
		isTipsOfToolsNow = true;

		StartCoroutine (stopTheTipsOfToolsAnimation ( 5f));
	}

	private IEnumerator stopTheTipsOfToolsAnimation(float time){
		// Stops the legacy animation, tweens the button back to its local origin over 0.5 seconds
		// and allows new hints.
		yield return new WaitForSeconds (time);
		
		tipToolButton.animation.enabled = false;
		TweenPosition.Begin(tipToolButton, 0.5f, Vector3.zero);
		
		isTipsOfToolsNow = false;
	}

	private void stopTheToolsAnimation(){
		// Cuts a running hint short with no delay when a tool is used or bought.
		if (isTipsOfToolsNow) {
			StartCoroutine (stopTheTipsOfToolsAnimation (0f));
		} else {
			return;
		}
	}

	/*------失败界面存在一个判断免费道具-出现免费规则购买时的处理--------*/
	 
	/*-------失败别留显示方法---------*/
	// 判断在刚刚进入游戏的时候 是给上三次的时候 就开始一次免费+每一天进来对其清0;

	public bool isFreeTimePurch(){
		// A continue is free while the counter key is absent or below 3.
		if(!mGoDa.hasKey(string_ThreeTimesPurch)){
			return true;
		}

		if(mGoDa.getInt(string_ThreeTimesPurch, 0)<3){
			return true;
		}

		return false;
	}


	/// <summary>
	/// Prepares the continue offer on the lose screen. num 0 offers extra time on timed levels and
	/// extra steps otherwise; num 1 offers the boom continue and sets isBoom for continueMyGame.
	/// Mobile type 1 prices come from getPriceOfBuyToolsAndLose, others from
	/// StepAndTimesInformation[timeClick].
	/// </summary>
	public void showPurchesOnLose(int num){

		if (num == 0) {
			isBoom = false;
			if (calScore.isTime) {
				addTimeObjs.SetActive (true);
				addStepObjs.SetActive (false);
				addStepOfBoomObjs.SetActive (false);
				addStepOrTimeDes.text = "+" + mGoDa.StepAndTimesInformation [timeClick].timeDescription;
				addTime = mGoDa.StepAndTimesInformation [timeClick].timeAddNums;
				if(mGoDa.getTheMobileType() == 1){
					timesPrice = mGoDa.getPriceOfBuyToolsAndLose (KeyType.LoseTime); // 失败购买资费接口的取得
				}else{
					timesPrice = mGoDa.StepAndTimesInformation [timeClick].timePrice;
				}
				timeOrStepMoneyLabel.text = timesPrice.ToString ();
			} else {
				addTimeObjs.SetActive (false);
				addStepObjs.SetActive (true);
				addStepOfBoomObjs.SetActive (false);
				addStepOrTimeDes.text = "+" + mGoDa.StepAndTimesInformation [timeClick].stepDescription;
				addStep = mGoDa.StepAndTimesInformation [timeClick].stepAddNums;
				if(mGoDa.getTheMobileType() == 1){
					stepsPrice = mGoDa.getPriceOfBuyToolsAndLose (KeyType.LoseStep);
				}else{
					stepsPrice = mGoDa.StepAndTimesInformation [timeClick].stepPrice;
				}
				timeOrStepMoneyLabel.text = stepsPrice.ToString ();
			}
		} else if (num == 1) {
			isBoom = true;
			addTimeObjs.SetActive (false);
			addStepObjs.SetActive (false);
			addStepOfBoomObjs.SetActive (true);
			// +5 for the first boom continues (while timeOfAddStepOfBoom is 6 or less), +15 after
			// that.
			addStepOrTimeDes.text = "+" + (timeOfAddStepOfBoom <= 6 ? 5 : 15);
			if(mGoDa.getTheMobileType() == 1){
				stepOfBoomPrice = mGoDa.getPriceOfBuyToolsAndLose (KeyType.LoseTime);
			}else{
				stepOfBoomPrice = mGoDa.StepAndTimesInformation[timeClick].stepPrice;
			}
			timeOrStepMoneyLabel.text = stepOfBoomPrice.ToString ();
		} 

		// 一天内的前三天没按判断付钱

		if (isFreeTimePurch ()) {
			timeLastNumbersLabel.gameObject.SetActive (true) ;
			timeLastNumbersLabel.alpha = 1;
			timesPrice = 0;
			stepsPrice = 0;
			stepOfBoomPrice = 0;
			timeOrStepMoneyLabel.text = chinese.TextInfosLanguage [81] ;
			timeLastNumbersLabel.text = (3 - mGoDa.getInt(string_ThreeTimesPurch, 0)).ToString();
			UISprite label_tie = timeLastNumbersLabel.transform.GetChild(0).GetComponent<UISprite> ();
			string test = "zi_tie_" + (3 - mGoDa.getInt(string_ThreeTimesPurch, 0));
			label_tie.spriteName = test;
		} else {
			timeLastNumbersLabel.gameObject.SetActive (false) ;
		}

		purchseBefor.SetActive (true);

		// Uses the same deleta_X * 0.8 scale as the cash panel.
		purchseBefor.transform.localScale = new Vector3 (1, 1, 1) * GlobelUICtrl.deleta_X * 0.8f;

		GuidetNoviceFreeContinue.gnfc.leadContinue ();

	}


	/*--------失败别留显示方法----------*/


	/*---------失败补给界面购买元素后的动画效果显示------*/
	
	//关闭-继续游戏
	
	public void continueMyGame(){

		// Applies the chosen continue with in-game money. Each branch compares its price with the
		// money: if enough, it hides the offer, resumes the level, grants the extra time, steps or
		// boom continue, deducts the price and logs it through UmengStatistics. If not, it opens
		// the not-enough-money panel and sets isContinuePurchse for a later retry. A price of 0
		// from a free continue passes whenever money is not negative.
		GuidetNoviceFreeContinue.gnfc.skip ();

		if (isBoom) {

			if(stepOfBoomPrice <=mGoDa.pullIntData (KeyType.MONEY)){
				
				isContinuePurchse = false ;
				
				purchseBefor.SetActive (false);
				
				calScore.isStart = true ;
				
				calScore.isGetResult = false ;
				
				calScore.isLose = false;
				trueTheCollider();
				//剧情新增路线

				if (calScore.isProZhaDan) {
					calScore.calControl.prozhadan.buyBoomCountContinue();
				}

				// Raises the boom continue count that decides +5 or +15 on the next offer.
				timeOfAddStepOfBoom ++;
				
				mGoDa.changeIntData (KeyType.MONEY, - stepOfBoomPrice);
				
				if(stepOfBoomPrice == 0){
					UmengStatistics.getTools ("步数", 1);
				}else{
					UmengStatistics.lostCoin("失败购买——花费喵币："+ stepOfBoomPrice +"_购买炸弹倒计时时间", stepOfBoomPrice, mGoDa.pullIntData (KeyType.MONEY));
				}
				if (!calScore.isIntegralTask) {
                	calScore.calCondition.checkTask ();
				}

				// Background music after a boom continue: more than 15 seconds left calls
				// playBG_Limit(0, true); 5 or fewer moves plays it with the saved music state,
				// otherwise only the volume is restored.
				if(calScore.totalTime > 15){
					calScore.calControl.soundControl.playBG_Limit(0, true);
				}
				
				if (calScore.totalMoveCount <= 5) {
					calScore.calControl.soundControl.playBG_Limit(mGoDa.getInt ("MusicStateInformation", 1), true);
				} else {
					calScore.calControl.soundControl.changeBGVolume ( mGoDa.getInt ("MusicStateInformation", 1));
				}
				isBoom = false;
			}else{	
				
				callThePurchseMoneyObjs ();
				
				isContinuePurchse = true ;
			}

		} else {

			if (calScore.isTime) {
				if (timesPrice <= mGoDa.pullIntData (KeyType.MONEY)) {
					calScore.calControl.soundControl.changeBGVolume (mGoDa.getInt ("MusicStateInformation", 1));
					
					isContinuePurchse = false;
					
					purchseBefor.SetActive (false);
					
					calScore.isStart = true;
					
					calScore.isGetResult = false;
					
					calScore.isLose = false;
					trueTheCollider();
					//添加路线剧情
					if (calScore.isProZhaDan) {
						calScore.calControl.prozhadan.buyBoomCountContinue();
					}
					// Adds the time stored by showPurchesOnLose to the level clock.
					calScore.totalTime += addTime;
					
					mGoDa.changeIntData (KeyType.MONEY, - timesPrice);
					
					if (timesPrice == 0) {
						UmengStatistics.getTools ("时间", 1);
					} else {
						UmengStatistics.lostCoin ("失败购买——花费喵币："+ timesPrice +"_购买时间", timesPrice, mGoDa.pullIntData (KeyType.MONEY));
					}
					if (!calScore.isIntegralTask) {
						calScore.calCondition.checkTask ();
					}
					if (calScore.totalTime > 15) {
						calScore.calControl.soundControl.playBG_Limit (0, true);
					}
				} else {	
					
					callThePurchseMoneyObjs ();
					
					isContinuePurchse = true;
				}
			} else {
				if (stepsPrice <= mGoDa.pullIntData (KeyType.MONEY)) {
					
					calScore.calControl.soundControl.playBG_Limit (mGoDa.getInt ("MusicStateInformation", 1), true);
					
					purchseBefor.SetActive (false);
					
					isContinuePurchse = false;
					
					calScore.isStart = true;
					
					calScore.isGetResult = false;
					
					calScore.isLose = false;
					trueTheCollider();
					
					// Adds the steps stored by showPurchesOnLose to the move count.
					calScore.totalMoveCount += addStep;
					//剧情添加路线
					if (calScore.isProZhaDan) {
						calScore.calControl.prozhadan.buyBoomCountContinue();
					}
					mGoDa.changeIntData (KeyType.MONEY, - stepsPrice);
					
					if (stepsPrice == 0) {
						UmengStatistics.getTools ("时间", 1);
					} else {
						UmengStatistics.lostCoin ("失败购买——花费喵币："+ stepsPrice +"_购买步数", stepsPrice, mGoDa.pullIntData (KeyType.MONEY));
					}
					if (!calScore.isIntegralTask) {
						calScore.calCondition.checkTask ();
					}
					// Exactly 5 moves left starts the calCondition animation; more than 5 calls
					// playBG_Limit(0, true).
					if (calScore.totalMoveCount == 5) {
						calScore.calCondition.animS.startAnimation(true, 1, 1, 2);
					} else if (calScore.totalMoveCount > 5) {
						calScore.calControl.soundControl.playBG_Limit (0, true);
					}
				} else {
					
					callThePurchseMoneyObjs ();
					
					isContinuePurchse = true;
				}
			}
		}

		/*
		 * 点击继续在循环中对一天免费进行循环++后返回扣钱
		 * 
		 * */

		if (isFreeTimePurch ()) {
			// Every continue taken while free uses one free slot: with 2 used the counter becomes
			// 3, the label reads 0, isFreeTimePurch turns false and the label switches to the time
			// price.
			int temps = mGoDa.getInt (string_ThreeTimesPurch, 0);
			temps = temps + 1;
			mGoDa.setInt (string_ThreeTimesPurch, temps);
			timeOrStepMoneyLabel.text = chinese.TextInfosLanguage [81];
			timeLastNumbersLabel.text = (3 - mGoDa.getInt(string_ThreeTimesPurch, 0)).ToString();
			UISprite label_tie = timeLastNumbersLabel.transform.GetChild(0).GetComponent<UISprite> ();
			string test = "zi_tie_" + (3 - mGoDa.getInt(string_ThreeTimesPurch, 0));
			label_tie.spriteName = test;
			if(!isFreeTimePurch()){
				timeLastNumbersLabel.gameObject.SetActive (false) ;
				timeOrStepMoneyLabel.text = string.Empty + mGoDa.StepAndTimesInformation [timeClick].timePrice;
			}
		} else {
			timeLastNumbersLabel.gameObject.SetActive (false) ;
		}

		// Refreshes time, steps and money after any branch, including the not-enough-money one.
		myTime.text = new System.TimeSpan (0, 0, calScore.totalTime).ToString().Remove (0, 3);
		
		myStep.text = (calScore.totalMoveCount).ToString();

		myAllMoney_4.text = mGoDa.pullIntData (KeyType.MONEY).ToString();
	}

	//显示付费乜有钱的提示时的动画
	//这个地方是 联网的部分 与 单机无关

	private void showWitchLosePurchse(){

		// Mobile type 1 shows the pay-interface confirm buttons (index 1) on the lose and tool
		// panels; other types show index 0.
		if(mGoDa.getTheMobileType() == 1){
			sureButtonOnLosePurch[1].SetActive(true);

			sureButtonOnToolsPurch[1].SetActive(true);

			sureButtonOnLosePurch[0].SetActive(false);

			sureButtonOnToolsPurch[0].SetActive(false);

		}else{
			sureButtonOnLosePurch[0].SetActive(true);
			
			sureButtonOnToolsPurch[0].SetActive(true);
			
			sureButtonOnLosePurch[1].SetActive(false);
			
			sureButtonOnToolsPurch[1].SetActive(false);

		}
	}

	/// <summary>
	/// Mobile type 1 goes through the pay interface; other types spend in-game money.
	/// </summary>
	public void PayForLoseGetContinue(){
		if(mGoDa.getTheMobileType()==1){
			payForAfterLosing ();
		}else{
			continueMyGame();
		}
	}

	// 付费接口购买 购买的面前还对一天3次进行judge

	public void payForAfterLosing(){
		
		// Free continues still go through continueMyGame, which uses up a free slot. Paid ones
		// request payment with a code from setThePayCodeOfTools (LoseStep for boom and step
		// offers, LoseTime for timed levels), or call noPayNow when PayType is PAY_NOPAY.
		Debug.Log ("QQQQQQQQQQQQQQQQQQQ++++++++++++++++++++++++++++");

		GuidetNoviceFreeContinue.gnfc.skip ();

		if (isFreeTimePurch ()) {

			continueMyGame ();

		}else{
			
			timeLastNumbersLabel.gameObject.SetActive (false) ;

			if (mGoDa.PayType != PAYTYPE.PAY_NOPAY) { 
				if (isBoom) {
					
					ShareSDK.MMPayCash (mGoDa.setThePayCodeOfTools (KeyType.LoseStep, 1));
				} else if (calScore.isTime) {
					ShareSDK.MMPayCash (mGoDa.setThePayCodeOfTools (KeyType.LoseTime, 1));
				} else {
					ShareSDK.MMPayCash (mGoDa.setThePayCodeOfTools (KeyType.LoseStep, 1));
				}
			} else {
				mGoDa.noPayNow();
			}
		}
	}

	/// <summary>
	/// Same resume steps as continueMyGame for a paid continue, without checking or deducting
	/// money, without logging and without touching the free counter.
	/// </summary>
	public void continueAfterPayForMyGame(){

		if (isBoom) {
				
			purchseBefor.SetActive(false);
				
			calScore.isStart = true ;
				
			calScore.isGetResult = false ;
				
			calScore.isLose = false;
			trueTheCollider();
			//剧情添加路线
			if (calScore.isProZhaDan) {
				calScore.calControl.prozhadan.buyBoomCountContinue();
			}
			timeOfAddStepOfBoom ++;
				
			if (!calScore.isIntegralTask) {
				calScore.calCondition.checkTask ();
			}
				
			if(calScore.totalTime > 15){
				calScore.calControl.soundControl.playBG_Limit(0, true);
			}
				
			if (calScore.totalMoveCount <= 5) {
				calScore.calControl.soundControl.playBG_Limit(mGoDa.getInt ("MusicStateInformation", 1), true);
			} else {
				calScore.calControl.soundControl.changeBGVolume ( mGoDa.getInt ("MusicStateInformation", 1));
			}
			isBoom = false;

		} else {
			if (calScore.isTime) {
				
				calScore.calControl.soundControl.changeBGVolume (mGoDa.getInt ("MusicStateInformation", 1));
					
				purchseBefor.SetActive (false);
					
				calScore.isStart = true;
					
				calScore.isGetResult = false;
					
				calScore.isLose = false;
				trueTheCollider();
				//添加路线剧情
				if (calScore.isProZhaDan) {
					calScore.calControl.prozhadan.buyBoomCountContinue();
				}
				calScore.totalTime += addTime;
				
				if (!calScore.isIntegralTask) {
					calScore.calCondition.checkTask ();
				}
				if (calScore.totalTime > 15) {
					calScore.calControl.soundControl.playBG_Limit (0, true);
				}
			} else {
					
				calScore.calControl.soundControl.playBG_Limit (mGoDa.getInt ("MusicStateInformation", 1), true);
				
				purchseBefor.SetActive (false);
				
				isContinuePurchse = false;
				
				calScore.isStart = true;
				
				calScore.isGetResult = false;
				
				calScore.isLose = false;
				trueTheCollider();
				
				calScore.totalMoveCount += addStep;
				//剧情添加路线
				if (calScore.isProZhaDan) {
					calScore.calControl.prozhadan.buyBoomCountContinue();
				}
				
				if (!calScore.isIntegralTask) {
					calScore.calCondition.checkTask ();
				}
				if (calScore.totalMoveCount == 5) {
					calScore.calCondition.animS.startAnimation(true, 1, 1, 2);
				} else if (calScore.totalMoveCount > 5) {
					calScore.calControl.soundControl.playBG_Limit (0, true);
				}
			}		
		}
		
		myTime.text = new System.TimeSpan(0, 0, calScore.totalTime).ToString().Remove(0, 3);
		
		myStep.text = (calScore.totalMoveCount).ToString();
	}

	/*---------失败---*/

	//在购买的时候调用判断 这个地方是进行当前喵币的判断
	public void continueMyGameAfterPurchseTheCash(){
		// Retries the lose-screen continue only when one was waiting for money and
		// isCloseCashTabsOwn is set; the money check uses timesPrice.
		if (isContinuePurchse && isCloseCashTabsOwn) {
			if (timesPrice <= mGoDa.pullIntData (KeyType.MONEY)) {
				continueMyGame();
			}else{
				return;
			}
		}else{
			return;
		}
	}

	//关闭-失败 - 调用失败 -显示失败图片
	 
	public void loseTheGame(){
		// Hides the offer and starts winOrLost's "loseGame" coroutine by name.
		purchseBefor.SetActive (false);
		calScore.calControl.winOrLost.StartCoroutine ("loseGame");
	}

	//---------------------------
	private void laterSetData(){
		// Opens the not-enough-money panel with the short scale-in tween.
		StartCoroutine(callOutObjs_Now(notEnoughMoneyObjs, 1, 0.1f, black_TipsNotEnoughMoney));
	}

	//**************************几个数据显示界面的出现与隐藏----**********去商城购买的几种情况***begin------

	public void callThePurchseMoneyObjs(){
		// Shared entry for every purchase that lacks money.
		laterSetData ();
	}

	
	/// <summary>
	/// Opens the cash list so the player can get more money.
	/// </summary>
	public void showTheCashObjsForGetMoney(){
		setDataOfTheCashList ();
	}
	
	/// <summary>
	/// Closes the not-enough-money panel with a scale-out tween.
	/// </summary>
	public void closeTheNotEnoughMoneyObjs(){
		StartCoroutine (callOutObjs_Now (notEnoughMoneyObjs, 0f, 0.1f, black_TipsNotEnoughMoney));
	}

	//************************几个数据显示界面的出现与隐藏----**********去商城购买的几种情况***end------
	
	//**************************资费介绍界面***begin--------------------------------------------------

	public void setDataOfTheCashList(){
		// Shows the cash list; its items are filled once, guarded by isRepositionCash, which
		// setDataOfCashInGameSence already sets.
		cashObjs.SetActive (true);
		
		if (!isRepositionCash) {
			setDataOfTheCashLists();
			
			isRepositionCash = true;
		} else {
			return;
		}
	}
	
	private void setDataOfTheCashLists(){
		// Child i of the cash grid gets the whole DataOfCash list; the grid needs at least
		// DataOfCash.Count children or GetChild throws.
		SetTheShopDataInItems[] setDataItemsScript = new SetTheShopDataInItems[mGoDa.DataOfCash.Count];
		
		for (int i = 0; i < mGoDa.DataOfCash.Count; i++) {

			setDataItemsScript[i] = myCashGrid.GetChild(i).GetComponent<SetTheShopDataInItems> ();
			
			setDataItemsScript[i].setItemsData(mGoDa.DataOfCash);
		}
	}
	
	/// <summary>
	/// Closing the cash list retries, in order, the lose continue, the tool purchase and the energy
	/// purchase; each retry checks its own flag, so only the pending one runs.
	/// </summary>
	public void closeTheCashObjs(){
		cashObjs.SetActive (false);
		
		continueMyGameAfterPurchseTheCash();
		
		continueTheGameAtterToolsPurchseNoenoughMoney();

		continuePurchseEnegryAffterCash ();

		isCloseCashTabsOwn = false ;
	}

	//**************************资费介绍界面***end-----------------------------------

	//*****************************体力-------begin****************

	public void purchseTheEnegry(){

		// Resets the time scale to 1 before opening, in case the level was frozen. isEnegryPur
		// sends closeTheGetObjs down the energy path.
		AboutTimeParameter.changeTimeScale (1);

		isEnegryPur = true;

		enegryNums_0.text = mGoDa.pullIntData (KeyType.ENERGY).ToString();

		// Row 1 of PurchseEnegryInformation is the pack with a fixed energy amount, row 2 the
		// unlimited one.
		enegryNums_1.text = (mGoDa.PurchseEnegryInformation [1].addNums).ToString();

		enegryPrice_0.text = (mGoDa.PurchseEnegryInformation [1].price).ToString();

		enegryPrice_1.text = (mGoDa.PurchseEnegryInformation [2].price).ToString();

		nameEnegryForEver.text = chinese.TextInfosLanguage [55];

		nameEnegryLimit.text = chinese.TextInfosLanguage [56];

		StartCoroutine(callOutObjs_Now (enegryObjs, 1f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));

		isEnegryEnough ();
	}

	/// <summary>
	/// Drops the first three characters of the given time, so an "hh:mm:ss" string becomes "mm:ss".
	/// </summary>
	public void showTheTimeToAddEnegry(string time){
		enegryLabel_Description.text = time.Remove(0, 3);
		enegryLabel_Description.alignment = NGUIText.Alignment.Left;
		mylabelChild.gameObject.SetActive (true);
		mylabelChild.text = chinese.TextInfosLanguage[17];
	}

	public void purchseEnegry_1(){

		// Spends row 1's price and adds its energy, then runs
		// DontDestroyObj.ddo.toCheckInternetTime, logs and shows the reward. Without enough money
		// the not-enough-money panel opens and the purchase waits for a retry.
		if (mGoDa.pullIntData (KeyType.MONEY) >= mGoDa.PurchseEnegryInformation [1].price) {
			mGoDa.changeIntData (KeyType.MONEY, - mGoDa.PurchseEnegryInformation [1].price);
			mGoDa.changeIntData (KeyType.ENERGY, mGoDa.PurchseEnegryInformation [1].addNums);
			
			DontDestroyObj.ddo.toCheckInternetTime ();
			
			UmengStatistics.buyTools (UmengStatistics.tools_TiLi_5, 1, mGoDa.PurchseEnegryInformation[1].price);
			
			UmengStatistics.lostCoin ("游戏区购买五个体力，花费喵币：" + mGoDa.PurchseEnegryInformation [1].price, mGoDa.PurchseEnegryInformation [1].price, mGoDa.pullIntData (KeyType.MONEY));

			showTheGetOfEnegry (0);
		}else{
			callThePurchseMoneyObjs ();

			purchseEnegry_1_Lose = true;
		}
	}
	
	public void purchseEnegry_2(){

		// Spends row 2's price and sets ENERGY_INFINITE to 1, which againThisLevel and startGame
		// treat as enough energy. DontDestroyObj.ddo.checkTime(false) is called only when ddo
		// exists.
		if (mGoDa.pullIntData (KeyType.MONEY) >= mGoDa.PurchseEnegryInformation [2].price) {
			mGoDa.changeIntData (KeyType.MONEY, - mGoDa.PurchseEnegryInformation [2].price);

			UmengStatistics.buyTools(UmengStatistics.tools_TiLi_Ever, 1, mGoDa.PurchseEnegryInformation[2].price);
			
			UmengStatistics.lostCoin ("游戏区购买无限体力，花费喵币：" + mGoDa.PurchseEnegryInformation [2].price, mGoDa.PurchseEnegryInformation [2].price, mGoDa.pullIntData (KeyType.MONEY));

			getEnoughEnegry ();

			showTheGetOfEnegry (1);

			mGoDa.setInData (KeyType.ENERGY_INFINITE, 1);

			if (DontDestroyObj.ddo != null) {
				DontDestroyObj.ddo.checkTime(false);
			}
		}else{
			callThePurchseMoneyObjs ();

			purchseEnegry_2_Lose = true;
		}
	}

	private void continuePurchseEnegryAffterCash(){
		// Each pending energy purchase is retried once and its flag cleared, whether or not the
		// retry succeeds.
		if (purchseEnegry_1_Lose) {
			purchseEnegry_1();
			purchseEnegry_1_Lose = false ;
		}

		if (purchseEnegry_2_Lose) {
			purchseEnegry_2();
			purchseEnegry_2_Lose = false ;
		}

	}
	/// <summary>
	/// Shows the energy panel in its full-energy form: count hidden, text 54, timer label hidden.
	/// </summary>
	public void getEnoughEnegry(){
		StartCoroutine(callOutObjs_Now (enegryObjs, 1f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));

		enegryNums_0.alpha = 0;

		enegryLabel_Description.text = chinese.TextInfosLanguage[54];

		enegryLabel_Description.transform.localPosition = new Vector3(-50, 85, 0);

		mylabelChild.gameObject.SetActive (false);
	}

	/// <summary>
	/// Closes the energy panel and shows the count again.
	/// </summary>
	public void closeTheEnoughEnegry(){
		StartCoroutine(callOutObjs_Now (enegryObjs, 0f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));
		enegryNums_0.alpha = 1;
	}

	// 在点击界面的时候 就给判断

	private void isEnegryEnough(){

		// Without unlimited energy, a count at or above mGoDa.getDefualtData(KeyType.ENERGY) shows
		// the full text, and a lower count shows the timer label. Unlimited energy always shows
		// the full form.
		if (mGoDa.pullIntData (KeyType.ENERGY_INFINITE) == 0) {
			if (mGoDa.pullIntData (KeyType.ENERGY) >= mGoDa.getDefualtData
				(KeyType.ENERGY)) {
				enegryLabel_Description.alpha = 1;
				
				enegryLabel_Description.text = chinese.TextInfosLanguage[54];

				enegryLabel_Description.transform.localPosition = new Vector3(-50, 85, 0);

				mylabelChild.gameObject.SetActive (false);
			}else{
				enegryLabel_Description.alpha = 1;
			
				mylabelChild.gameObject.SetActive (true);
			}
		} else {
			getEnoughEnegry ();
		}
	}

	/// <summary>
	/// Closes the energy panel and clears isEnegryPur so the next reward panel is treated as a tool
	/// reward.
	/// </summary>
	public void closeTheEnegryObjs(){
		StartCoroutine(callOutObjs_Now (enegryObjs, 0f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));
		isEnegryPur = false;
	}

	//获取的体力的显示界面
	
	private void showTheGetOfEnegry(int index){
		// Index 0 shows the energy pack reward with text 55; any other index shows the unlimited
		// reward with no text.
		getObjs.SetActive (true);

		myGetRewards.alpha = 0;
		
		if (index == 0) {
			enegryFive.SetActive(true);
			
			labelSuccse.text = chinese.TextInfosLanguage[55];
		} else {
			enegryEnough.SetActive(true);
			
			labelSuccse.text = string.Empty;
		}
	}
	
	/// <summary>
	/// After the energy reward is dismissed the panel closes and startGame tries to enter the level
	/// again.
	/// </summary>
	private void closeTheGetEnegryObjs(){
	
		getObjs.SetActive (false);

		enegryFive.SetActive(false);
		
		enegryEnough.SetActive(false);

		closeTheEnegryObjs ();

		startGame ();
	}
	//*****************************体力-------end****************

	//************************商城和补给界面***begin-------------

	//点击道具UI的入口
	
	private void callPurchShopAndBoxData(int tool, KeyType key){
		// Opens the purchase panel, remembers the key for the count buttons and the payment, and
		// freezes the level 0.12 seconds later.
		showPurchseToolsObjs (tool, key);
		toolsKey = key; 

		Invoke ("stopState", 0.12f);
	}
	

	/// <summary>
	/// Opens the shop tab; its items are filled on the first call, and later calls only restart
	/// each item's animation.
	/// </summary>
	public void setDataOfTheShopList(){

		shopToggle.startsActive = true;

		boxToggle.startsActive = false;

		shopToggle.activeSprite.alpha = 1;

		boxToggle.activeSprite.alpha = 0;

		shopAllObjs.SetActive (true);

		shopObjs.SetActive (true);

		boxObjs.SetActive (false);

		if (!isRepositionShop) {
			setDataOfTheShopLists();
			
			isRepositionShop = true;
		} else {
			for(int i = 0, len = mGoDa.myAnimationShop.Count; i < len; i++){

				mGoDa.myAnimationShop[i].CreatNewAnimation();
			} 
			return;
		}
		
	}
	
	/// <summary>
	/// Switches to the shop tab inside the open panel and restarts its item animations.
	/// </summary>
	public void setDataOfTheShopList_InShopLayer(){

		 shopObjs.SetActive (true);

		 boxObjs.SetActive (false);

		for(int i = 0, len = mGoDa.myAnimationShop.Count; i < len; i++){
			
			mGoDa.myAnimationShop[i].CreatNewAnimation();
		} 
	}
	
	/// <summary>
	/// Opens the supply tab; its items are filled once, then only re-animated.
	/// </summary>
	public void setDataOfTheBoxList(){

		boxToggle.startsActive = true;

		shopAllObjs.SetActive (true);
		boxObjs.SetActive (true);

		shopObjs.SetActive (false);
		
		if (!isRepositionBox) {
			setDataOfTheBoxLists();
			isRepositionBox = true;
		} else {
			for(int i = 0, len = mGoDa.myAnimationBox.Count; i < len; i++){
				
				mGoDa.myAnimationBox[i].CreatNewAnimation();
			} 
			return;
		}
	}
	
	//数据的赋值

	private void setDataOfTheShopLists(){
		// Row i of DataOfShop fills child i; changeTheItemsName gets the grid's child count and
		// the row count first.
		countShopRealNeed = mGoDa.DataOfShop.Count;
		mGoDa.changeTheItemsName (itemsListShopGrid.childCount, itemsListShopGrid, countShopRealNeed);
		SetTheShopDataInItems[] setDataItemsScript = new SetTheShopDataInItems[countShopRealNeed];
		
		for (int i = 0; i < countShopRealNeed; i++) {
			
			setDataItemsScript[i] = itemsListShopGrid.GetChild(i).GetComponent<SetTheShopDataInItems> ();
			
			setDataItemsScript[i].setItemsData(mGoDa.DataOfShop);
		}
	}
	
	/// <summary>
	/// Same filling for the supply grid from DataOfBox.
	/// </summary>
	private void setDataOfTheBoxLists(){
		countBoxRealNeed = mGoDa.DataOfBox.Count;
		mGoDa.changeTheItemsName (itemsListBoxGrid.childCount, itemsListBoxGrid, countBoxRealNeed);
		SetTheShopDataInItems[] setDataItemsScript = new SetTheShopDataInItems[countBoxRealNeed];
		
		for (int i = 0; i < countBoxRealNeed; i++) {
			
			setDataItemsScript[i] = itemsListBoxGrid.GetChild(i).GetComponent<SetTheShopDataInItems> ();
			
			setDataItemsScript[i].setItemsData(mGoDa.DataOfBox);
		}
	}
	
	/// <summary>
	/// Resets both tabs to their default active state for the next opening and resumes the level.
	/// </summary>
	public void closeTheShopAllObjs(){
		
		shopAllObjs.SetActive (false);

		boxObjs.SetActive (true);

		shopObjs.SetActive (true);

		shopToggle.startsActive = true;

		boxToggle.startsActive = false;

		endStopState ();
	}

	//-----------------------------购买道具--页面时的操作-----------

	//呼叫控制购买的页面
	
	private void showPurchseToolsObjs(int index, KeyType key){

		// Starts the count at 1 and sets the unit price: mobile type 1 asks
		// getPriceOfBuyToolsAndLose for the key, other types parse DataOfShop[index].pricesNow as
		// an int, which throws FormatException on a non-number.
		numbersOfToolBuy = 1;

		if(mGoDa.getTheMobileType() == 1){
			singlePrice = mGoDa.getPriceOfBuyToolsAndLose (key); // 这个地方是工具购买的资费接口的取得 买上限次数
		}else{
			singlePrice = int.Parse(mGoDa.DataOfShop [index].pricesNow);

			myAllMoney_3.text = mGoDa.pullIntData (KeyType.MONEY).ToString ();

			myAllMoney_4.text = mGoDa.pullIntData (KeyType.MONEY).ToString ();
		}

		goodsOfToolsDescription.text = mGoDa.DataOfShop [index].toolsOfPurchseDescriptions ;

		goodsOfTooolsPurchse.spriteName = mGoDa.DataOfShop [index].spriteName;

		mGoDa.changeTheSpriteSize (goodsOfTooolsPurchse, 1, 90);

		showPriceNeeds ();

		StartCoroutine(callOutObjs_Now (purchseToolsObjs, 1, 0.08f, Vector3.zero, Vector3.zero, black_ToolsPurchse));
	}
	
	//加价格

	public void addNumsOfToolsNeed(){
		// Mobile type 1 caps the count at getNumbersOfThisMax(toolsKey); other types have no upper
		// bound.
		if(mGoDa.getTheMobileType() == 1){
			if (numbersOfToolBuy < mGoDa.getNumbersOfThisMax (toolsKey)) {
				numbersOfToolBuy ++;
				showPriceNeeds();
			}else{
				return ;
			}
		}else{
			numbersOfToolBuy ++;
			showPriceNeeds ();
		}
	}
	
	//减价格

	public void cutDownNumsOfToolsNeed(){
		// The count never drops below 1.
		if (numbersOfToolBuy > 1) {
			numbersOfToolBuy --;

			showPriceNeeds();

		}else{
			return ;
		}
	}
	
	private void showPriceNeeds(){
		// Total price is count times unit price: 3 items at 12 give 36.
		moneyNeed = numbersOfToolBuy * singlePrice;
		if(mGoDa.getTheMobileType() == 1){
			priceOfToos.fontSize = 48;
		}else{
			priceOfToos.fontSize = 36;
		}
		priceOfToos.text = moneyNeed.ToString ();

		numsNeedToBuy.text = numbersOfToolBuy.ToString ();

	}
	
	//购买所需数量的道具
	//对联网的处理

	private void payForMyToolsQuickly(int index, KeyType key){
		// Tool buttons with no stock: mobile type 1 pays straight away for one item, other types
		// open the purchase panel for the given shop row.
		if (mGoDa.getTheMobileType () == 1) {
			if (mGoDa.PayType == PAYTYPE.PAY_NOPAY) {
				mGoDa.noPayNow();
			} else {
				ShareSDK.MMPayCash (mGoDa.setThePayCodeOfTools (key, 1));
			}
		}else{
			callPurchShopAndBoxData(index, key);
		}
	}

	/// <summary>
	/// The purchase panel's confirm button: mobile type 1 pays for the chosen count through the pay
	/// interface, other types spend in-game money.
	/// </summary>
	public void payForMyToolsNow(){
		if (mGoDa.getTheMobileType () == 1) {
			if (mGoDa.PayType == PAYTYPE.PAY_NOPAY) {
				mGoDa.noPayNow();
			} else {
				ShareSDK.MMPayCash (mGoDa.setThePayCodeOfTools (toolsKey, numbersOfToolBuy));
			}
		}else{
			sureToPayForTheTools();
		}
	}

	public void sureToPayForTheTools(){

		// With enough money it deducts the total, adds the tools under toolsKey, logs and shows
		// the reward. Otherwise it opens the not-enough-money panel and sets isToolsNoEnoughMoney
		// so closeTheCashObjs can retry.
		if (numbersOfToolBuy > 0) {

			if(mGoDa.pullIntData (KeyType.MONEY) >= moneyNeed){

				mGoDa.changeIntData (KeyType.MONEY, -moneyNeed);

				mGoDa.changeIntData (toolsKey, numbersOfToolBuy);

				UmengStatistics.lostCoin("游戏过程中——购买道具" + mGoDa.setTheKeyOfTools(toolsKey) + "花费喵币："+ moneyNeed, moneyNeed, mGoDa.pullIntData (KeyType.MONEY));

				UmengStatistics.buyTools(mGoDa.setTheKeyOfTools(toolsKey), numbersOfToolBuy, moneyNeed);

				getToolsPurchseObjs(toolsKey, numbersOfToolBuy);
			}else{

				callThePurchseMoneyObjs();

				isToolsNoEnoughMoney = true;
			}
		}else{
			return ;
		}
	}

	//点击充值喵币对预期的道具购买方式继续进行判断
	
	private void continueTheGameAtterToolsPurchseNoenoughMoney(){
		// Retries the waiting tool purchase after the cash list closes, only if the money now
		// covers moneyNeed, then closes the purchase panel and clears the flag.
		if(isToolsNoEnoughMoney){
			
			if(mGoDa.pullIntData (KeyType.MONEY) >= moneyNeed){

				sureToPayForTheTools();
	
				StartCoroutine(callOutObjs_Now (purchseToolsObjs, 0f, 0.05f, black_ToolsPurchse));

				isToolsNoEnoughMoney = false;
			}else{
				return;
			}
		}else{
			return ;
		}
	}

	//关闭--增加的停止效果key也需要关闭--关闭也是为了能够取消上今天久存放的道具
  
	public void closeTheToolsPurchse(){
		// Resumes the level, then closes the purchase panel with the short tween.
		endStopState ();
		StartCoroutine (callOutObjs_Now (purchseToolsObjs, 0f, 0.05f, black_ToolsPurchse));
	}
	 //获取道具的显示界面

	public void getToolsPurchseObjs(KeyType key, int numAdd){

		// Shows the reward as "x" plus the count. getIndexOfToolsInCSV picks the DataOfShop
		// sprite, and a negative index falls back to the purchase panel's sprite. The tool counts
		// are refreshed afterwards.
		getObjs.SetActive (true);
		
		labelSuccse.text = "x" + numAdd;

		myGetRewards.alpha = 1;
		
		if(mGoDa.getIndexOfToolsInCSV (key) >= 0){
			myGetRewards.spriteName = mGoDa.DataOfShop[mGoDa.getIndexOfToolsInCSV (key)].spriteName;
			
		}else{
			 myGetRewards.spriteName = goodsOfTooolsPurchse.spriteName;
		}
		
		mGoDa.changeTheSpriteSize (myGetRewards, 0, 100);

		isToolsCanUse();
	}

	/// <summary>
	/// Hides the reward, then closes the purchase panel, which also resumes the level.
	/// </summary>
	private void closeTheToolsGetObjs(){

		getObjs.SetActive (false);

		closeTheToolsPurchse();
	}

	// 是否表现的是喵币道具还是体力

	public void closeTheGetObjs(){
		// Routes the shared reward panel's close to the energy or the tool path by isEnegryPur.
		if (isEnegryPur) {
			closeTheGetEnegryObjs ();
		} else {
			closeTheToolsGetObjs ();
		}
	}
	
	//************************商城和补给界面***end-------------
	
	//--------------------下一关的界面处理-----------begin-----------------------------------

	 //如果是boss的下一关 会播放界面左右移动的动画 点击然后-->调出的是下一关界面

	// 这部分涉及到boss 判断

	public void showStartGameData(){

		 // Opens the start panel for the next stage and closes the result panel. A boss stage
		 // keeps curLevel as the boss index and shows the boss marker; a normal level increments
		 // curLevel here, which backTheStarAlpha undoes when the panel is closed.
		 if (calScore.isBoss) {

		  	bossObjs = task_GoNextGameObjs.transform.FindChild ("BossLevelObjs").gameObject;

			bossObjs.SetActive (true);

			myLevel.text = string.Empty;

			if (mGoDa.ScoreInSignleBossLevel.Count > calScore.curLevel) {
				// "#,###" groups thousands, so 12345 prints as "12,345", while a stored 0 prints
				// as an empty string.
				myLastScore.text = mGoDa.ScoreInSignleBossLevel [calScore.curLevel].ToString ("#,###"); 
			} else {
				myLastScore.text = "0";
			}

		} else {

			calScore.curLevel ++;

			myLevel.text = (calScore.curLevel + 1).ToString ();

			if (mGoDa.ScoreInSignleLevel.Count > calScore.curLevel) {
				myLastScore.text = mGoDa.ScoreInSignleLevel [calScore.curLevel].ToString ("#,###"); 
			} else {
				myLastScore.text = "0";
			}

		}

		// The next stage's tasks must be set before their count and icons are read.
		calScore.setTasks ();
		
		nextTaskCount = calScore.task_key_list.Count;
		
		getNextTaskSprite ();
		
		StartCoroutine(callOutObjs_Now (goStartGameTab, 1f, 0.1f, Vector3.zero, Vector3.zero, black_GoToNextGame));

		//当前的winOrlose消失

		StartCoroutine(callOutObjs_Now (winOrLose, 0f, 0.1f, Vector3.zero, Vector3.zero, black_WinOrLose));
		
		setTheStars ();
	}

	/// <summary>
	/// Leaves a boss stage for the normal level already stored in curLevel by goNextLevel, switches
	/// back to normal data and opens the start panel without incrementing.
	/// </summary>
	public void showPassBossStartGameData(){
		//干掉boss ----->前进到正常的一关

		calScore.isBoss = false ;

		chinese.readNoramlData ();

		myLevel.text = (calScore.curLevel + 1).ToString();

		calScore.setTasks ();

		nextTaskCount = calScore.task_key_list.Count;

		if (mGoDa.ScoreInSignleLevel.Count > calScore.curLevel) {
			myLastScore.text = mGoDa.ScoreInSignleLevel [calScore.curLevel].ToString ("#,###"); 
		} else {
			myLastScore.text = "0";
		}

		getNextTaskSprite ();

		StartCoroutine(callOutObjs_Now (goStartGameTab, 1f, 0.1f, Vector3.zero, Vector3.zero, black_GoToNextGame));
		
		//当前的winOrlose消失

		StartCoroutine(callOutObjs_Now (winOrLose, 0f, 0.1f, Vector3.zero, Vector3.zero, black_WinOrLose));
		
		setTheStars ();
	}
	
	/// <summary>
	/// Fills the task icons of the start panel. Three tasks use slots 0 to 2, two tasks use slots 1
	/// and 2, one task uses slot 0, and slot 3 marks a find-target task.
	/// </summary>
	private void getNextTaskSprite(){
		if (nextTaskCount == 3) {
			for (int i = 0; i < nextTaskCount; i++) {
				if (calScore.taskHashNew.ContainsKey (calScore.task_key_list [i])) {
					
					myTaskObjs[i].SetActive(true);

					if(calScore.isBoss){
						// Three tasks: -130 * (i - 1) * (-1)^i gives 130, 0 and -130; a boss
						// shifts the step to 105 and adds 50, giving 155, 50 and -55.
						myTaskObjs[i].transform.localPosition = new Vector3 (-105  * (i - 1) * Mathf.Pow(-1,i) + 50, 0 , 0);
					}else{
						myTaskObjs[i].transform.localPosition = new Vector3 (-130  * (i - 1) * Mathf.Pow(-1,i), 0 , 0);
					}
					
					showTheName(myNextTaskSprite[i],calScore.task_key_list [i]); 
					
					myTaskTipsLabel [i].text = calScore.taskHashNew [calScore.task_key_list [i]].ToString ();
					
				}
			}
		} else if (nextTaskCount == 2) {
			for (int i = 0; i < nextTaskCount; i++) {
				if (calScore.taskHashNew.ContainsKey (calScore.task_key_list [i])) {
					
					myTaskObjs[i+1].SetActive(true);

					if(calScore.isBoss){
						// Two tasks: -80 and 80 normally, or -10 and 110 on a boss (-60 * (-1)^i +
						// 50).
						myTaskObjs[i +1 ].transform.localPosition = new Vector3 (-60 * Mathf.Pow(-1,i) + 50, 0 , 0);
					}else{
						myTaskObjs[i +1 ].transform.localPosition = new Vector3 (-80 * Mathf.Pow(-1,i), 0 , 0);
					}
					
					showTheName(myNextTaskSprite[i+1],calScore.task_key_list [i]); 
					
					myTaskTipsLabel [i + 1].text = calScore.taskHashNew [calScore.task_key_list [i]].ToString ();
				}
			}
		} else if (nextTaskCount == 1) {
			myTaskObjs[0].SetActive(true);
			
			showTheName(myNextTaskSprite[0],calScore.task_key_list [0]); 
			
			myTaskTipsLabel [0].text = calScore.taskHashNew [calScore.task_key_list [0]].ToString ();
		} else if (nextTaskCount == 0) {
			
			if(calScore.isIntegralTask){
				nextScoreTaskLabel.text = calScore.integral_123 [0].ToString();
				nextScoreTaskLabel.gameObject.SetActive(true);
			}
			if (calScore.isFindTarget) {
				myTaskObjs [3].SetActive (true);
			}
		} 
	}	

	//此时的stars还没有发生变化
	private void setTheStars(){
		// Lights the stars already earned on this stage from the saved lists; a stage without an
		// entry shows all three as empty. A saved value above 3 would index past the star arrays.
		if (calScore.isBoss) {
            if (calScore.curLevel < mGoDa.StarsInSignleBossLevel.Count) {
				int starsNeed = mGoDa.StarsInSignleBossLevel [calScore.curLevel];

				for (int i = 0; i < starsNeed; i++) {
					myStarsSprite [i].alpha = 1;
					myStarsBackGround [i].alpha = 0;
				}
			} else {
				for (int i = 0; i < 3; i++) {
					myStarsSprite [i].alpha = 0;
					myStarsBackGround [i].alpha = 1;
				}
			}
		} else {
             if (calScore.curLevel < mGoDa.StarsInSignleLevel.Count) {
				int starsNeed = mGoDa.StarsInSignleLevel [calScore.curLevel];
				
				for (int i = 0; i < starsNeed; i++) {
					myStarsSprite [i].alpha = 1;
					myStarsBackGround [i].alpha = 0;
				}
			} else {
				for (int i = 0; i < 3; i++) {
					myStarsSprite [i].alpha = 0;
					myStarsBackGround [i].alpha = 1;
				}
			}
		}
	}

	/// <summary>
	/// Resets the start panel's stars and task icons, closes it, and for a normal level decrements
	/// curLevel to undo the increment in showStartGameData.
	/// </summary>
	public void backTheStarAlpha(){
		for (int i = 0; i < 3; i++) {
			myTaskObjs[i].SetActive(false);
			myStarsSprite[i].alpha = 0;
			myStarsBackGround[i].alpha = 1;
		} 
		myTaskObjs [3].SetActive (false);
		
		StartCoroutine(callOutObjs_Now (goStartGameTab, 0f, 0.1f, Vector3.zero, Vector3.zero, black_GoToNextGame));

		nextScoreTaskLabel.gameObject.SetActive(false);
		isGoUIState = false;
		if (!calScore.isBoss)
			calScore.curLevel --;
	}
	
	//--------------------下一关的界面处理-----------end-----------------------------------
	
	public void startGame(){
		// Enters the level only with unlimited energy or a positive count; otherwise the energy
		// purchase panel opens.
		if (mGoDa.pullIntData (KeyType.ENERGY_INFINITE) != 0 || mGoDa.pullIntData (KeyType.ENERGY) > 0) {
		  	StartCoroutine (goBigEnegryNow ());
		} else {
			purchseTheEnegry();
		}
	}

	private IEnumerator goBigEnegryNow(){
		// Shows the energy sprite for 0.3 seconds plus a frame before asking StartLoading to load
		// "xiao3".
		goGameenegry.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		yield return new WaitForEndOfFrame ();
		StartLoading.sl.load("xiao3");
	}

	#region Mobile类型判断数据

	private void setMyRoot(){
		// On a non-mobile player the panel scale factor is fixed at 1.
		if (!mGoDa.isMobilePlayer()) {
			GlobelUICtrl.deleta_X = 1;
		}
	}
	#endregion
	
	//显示 名字的提示

	public void showLabelTips(string str){

		// Stops the running hide timer by name and restarts it, so each new tip stays up for the
		// full delay.
		StopCoroutine ("endShowGameObjectsTips");
		showTipsLabel.gameObject.SetActive (true);
		showTipsLabel.text = str;
		StartCoroutine ("endShowGameObjectsTips");
	}

	private IEnumerator endShowGameObjectsTips(){
		// Hides the tip label after 50 end-of-frame waits and one more yield.
		for (int i = 0; i < 50; i++) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(0);
		showTipsLabel.gameObject.SetActive (false);
	}
	
	private void shareWithFriends(){

		// Forwards to the ShareCtrl component on the same GameObject.
		GetComponent<ShareCtrl> ().shareNow ();
	}

	//KTPlay的分享----------10085------10086------

	public void sendMaxScoreToKTPLAY()
	{
		// Reports the same total score to the two leaderboard IDs, and only while the player is
		// logged in.
		if (KTAccountManager.IsLoggedIn()) {
			
			KTPlayLeaderboard.ReportScore(mGoDa.getAllTheScore(), "10085", this, new KTPlayLeaderboard.Callback(onLeaderboard));

			KTPlayLeaderboard.ReportScore(mGoDa.getAllTheScore(), "10086", this, new KTPlayLeaderboard.Callback(onLeaderboard));

		}
	}

	private void onLeaderboard(string param) {
		// Logs the result of a report; any other event type is ignored.
		KTPlayLeaderboard.KTLeaderboardCallbackParams callbackParam = new KTPlayLeaderboard.KTLeaderboardCallbackParams(param);
		switch (callbackParam.leaderboardEventResult) {
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.KTPlayLeaderboardEventReportScore:
			Debug.Log("KTPlayParams.KTPlayLeaderboardEventReportScore::::");
			break;
			
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.KTPlayLeaderboardEventCallbackErrorType:
			KTError error = callbackParam.playError; 
			Debug.Log("KTPlayParams.OnKTPlayError::::   code:"+ error.code + "    description:" + error.description);
			break;
		}
	}
}
