/*
 * Drives the world-map scene's interface: it registers itself with the shared GlobeData_UI
 * instance in Awake, builds and unlocks the big-map and small-level buttons from the stored
 * MaxLevel, and opens and closes the shop, cash, energy, daily sign-in, star reward, week task,
 * rank and gift panels. Most panels add one to mGoDa.CameraStopNums when they open, and their
 * close path takes one back off through resetTheCtrlOfCamera, so the counter only returns to its
 * earlier value when opens and closes stay paired. Money, energy and tool counts are read and
 * written through mGoDa's pullIntData and changeIntData, and showTheUIData repaints the labels
 * after each change. Much of the work is timed with coroutines, Invoke and iTween or NGUI tweens,
 * so many effects land a frame or a fraction of a second after the call that starts them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
/// <summary>
/// Start fetches a ConnectServer component from this same object's transform.
/// </summary>
public class GlobelUICtrl : MonoBehaviour
{

	public UIRoot myRoot;
	public UILabel myAllMoney;
	public UILabel myMaxScore;
	public UILabel myAllMoney_2;
	public UILabel myAllStar;
	public UILabel myAllEnegry;
	public UILabel myAllEnegry_2;
	public UILabel mylabelChild;
	public UILabel enegryDescription;
	public UILabel enegryPrice_0;
	public UILabel enegryPrice_1;
	public UILabel enegryPrice_Enough;
	public UILabel enegryZTime;
	public UILabel enegryAdd;
	public UILabel starsRewardDescription;
	public UILabel nameOfLinkFriends;
	public UILabel nameOfRank;
	public UILabel nameOfStarsRewars;
	public UILabel nameOfEveryReward;
	public UILabel nameOfWeekTask;
	public UILabel nameStarsGet;
	public UILabel nameStarsGetDes;
	public UILabel numbersStarsRewardAdd;
	public UILabel nameOfGetRewardButton;
	public UILabel starsRewardTips;
	public UILabel nameEnegryForEver;
	public UILabel nameEnegryLimit;
	public UILabel nameOfNextLevel_0;
	public UILabel nameOfNextLevel_1;
	public UILabel nameOfLabelEveryDayDescription;
	public UILabel nameOfGetEveryReard;
	/// <summary>
	/// Set only in Start, from this transform; it is null before then, so closeTheEveryDayNow
	/// checks it before use.
	/// </summary>
	ConnectServer connectSer;
	/// <summary>
	/// Holds a prefab reference until setTheCover replaces it with a live instance under this
	/// object, and showCoverOnAllForNoClick then toggles that instance to block clicks.
	/// </summary>
	public Transform cover_OnAllUINotClick;
	public Transform itemsListShopGrid;
	public Transform itemsListBoxGrid;
	public Transform itemsListCashGrid;
	public Transform itemListWeekGrid;
	public Transform cashAnimation;
	public Transform whiteTipOfButton;
	public Transform itemsOfRank;
	public Transform WorldOfRank;
	public Transform levelBack_CatStepOfMap;
	/// <summary>
	/// playButtonAnimation starts an endless scale loop for each entry, two seconds apart.
	/// </summary>
	public Transform[] animationClipsOfButton;
	/// <summary>
	/// Indices 0, 3 and 4 have fixed roles in this class: 0 is shown by the sign-in check and
	/// clicked in code to open the daily panel, 3 and 4 are shown together and flown in by
	/// flyToTheOrigin, and noShowWeekTaskForever hides 4 alone.
	/// </summary>
	public Transform[] buttonsObjs;
	public Transform[] bottomList;
	public GameObject newPlayerGiftObj;
	public GameObject shopButtonObjs;
	public GameObject shopAllObjs;
	public GameObject cashObjs;
	public GameObject shopObjs;
	public GameObject boxObjs;
	public GameObject enegryObjs;
	public GameObject enoughEnegryObjs;
	public GameObject enoughEnegryObjsInPurch;
	public GameObject getStarsRewardObjs;

	public GameObject weekTaskObjs;


	public GameObject backGroundOfEveryDay;
	public GameObject shopSlectSprite;
	public GameObject boxSlectSprite;
	public GameObject rankObjs;

	public GameObject firstCashTips;
	public GameObject topLists;
	public GameObject leftLists;
	public GameObject rightLists;
	public GameObject textureOfFirstCash;
	public GameObject notEnoughMoneyObjs;


	public UISprite black_EveryDay;
	public UISprite black_WeekTask;
	public UISprite black_Cash;
	public UISprite black_Enegry;
	public UISprite black_StarsReward;
	public UISprite black_FirstCash;
	public UISprite black_GoToName;
	public UISprite black_TipsNotEnoughMoney;

	public UISprite goGameenegry;

	UITable shopGrid;
	UITable boxGrid;
	UITable cashGrid;

	/// <summary>
	/// Child counts of the three item grids, read once in setDataOfPurchse.
	/// </summary>
	int countShop;
	int countBox;
	int countCash;
	/// <summary>
	/// Entry counts of the mGoDa shop, box and cash data. The setDataOf...Lists loops read this
	/// many children, so each grid needs at least this many children after changeTheItemsName has
	/// run.
	/// </summary>
	int countShopRealNeed;
	int countBoxRealNeed;
	int countCashRealNeeds;
	
	/// <summary>
	/// Set after the first fill of each list. Later opens only restart the item animations and do
	/// not refill the items.
	/// </summary>
	bool isRepositionShop = false;
	bool isRepositionBox = false;
	bool isRepositionCash = false;

	/// <summary>
	/// Indexed by each child's name parsed as an integer, and filled in showTheNextBigLevelMap.
	/// </summary>
	UITexture[] myCatSteps;
	public Texture catStepTexture;
	/// <summary>
	/// Static, so it keeps its value across scene loads in the same process. isCheckEnegryNow runs
	/// the expiry check only while it is false.
	/// </summary>
	public static bool isEnegryForEver = false;
	/// <summary>
	/// Makes canShowOtherFirstCash run its loop at most once for each instance.
	/// </summary>
	bool isFirstYet = false;
	/// <summary>
	/// True while the first-cash panel opened at start is up. Closing the cash panel then also
	/// closes the first-cash panel.
	/// </summary>
	bool isfirstCashState = false;
	bool isShowEvery;
	/// <summary>
	/// Horizontal layout values set in setButtonPos: posDel_0 is the inset from the right edge and
	/// posDel the step between buttons.
	/// </summary>
	float posDel_0;
	float posDel;


	/// <summary>
	/// Registers this GameObject and component in mGoDa, loads the text table and clears mGoDa's
	/// dictionary, then hides the small-level button, scales the layout, lowers the camera counter
	/// once, spawns the new-player gift if it has not been claimed, and starts the button layout.
	/// Buttons stay disabled until Start's one-second Invoke of canClick.
	/// </summary>
	void Awake()
	{
		GlobeData_UI.isStarOutAll=false;
		ctrlTheButton(false);
		mGoDa.GloUICtrl=this.gameObject;
		mGoDa.UICtrl=this;	
		chinese.inIt();
		mGoDa.clearMyDictionary();
		setTheSmallLevelState(false);

		setMyRoot();
		// resetCtrl lowers CameraStopNums by one and never takes it below zero, so a count left
		// above zero drops by one here and a count of zero stays zero.
		resetCtrl();
		// Shows the gift only on a first run, and adds its own camera stop then. closeTips
		// releases that stop.
		setTheGigt();
		StartCoroutine(setButtonPos());

	}
	/// <summary>
	/// Paints the labels, builds the big map, and sizes the shop grids. At start it shows either
	/// the first-cash panel or the daily sign-in panel; when the first-cash panel is shown, the
	/// daily panel follows it once closeFirstCashTable runs.
	/// </summary>
	void Start()
	{
		showTheUIData();
	
		// Sets normal time flow for this scene, whatever scale earlier code left in place.
		Time.timeScale=1f;
		showTheNextBigLevelMap();
		setDataOfPurchse();
		canShowTheTextureOfFirstCashTips();
		StartCoroutine(waitCanClickTheMap());

		if(mGoDa.IsOpenFirstCash)
		{
			StartCoroutine(showFirstCashTable());
		}
		else
			showEveryDayInTheFontOfStart();
		   
		isCheckEnegryNow();
		isEnegryEnough();
		showTheNameOfButton();
		changeTheSoundAndMusic();
		// This is the only place connectSer is set, and it comes after the calls above, so any
		// earlier use would see null.
		connectSer=transform.GetComponent<ConnectServer>();
		// playAnimation schedules itself again every 10 s, so this one call starts an endless
		// loop.
		Invoke("playAnimation",1f);
		StartCoroutine(playButtonAnimation());
		Invoke("canClick",1f);
		canShowTheTipsOfStarsReward();
		// The KTPlay callbacks are registered only on mobile players. Both events go to onKTPlay.
		if(mGoDa.isMobilePlayer())
		{
			KTPlay.SetDidDispatchRewardsCallback(this,onKTPlay);
			KTPlay.SetActivityStatusChangedCallback(this,onKTPlay);
		}
	}

	void Update()
	{
		if(!mGoDa.isMobilePlayer() && Input.GetKeyDown(KeyCode.A))
		{
			PlayerPrefs.DeleteAll();
			mGoDa.deleteKey("MaxLevel");
		}
	}
	
	/// <summary>
	/// Invoked one second after Start. It re-enables every button in myButtonAllOfUI.
	/// </summary>
	void canClick()
	{
		ctrlTheButton(true);
	}

	/// <summary>
	/// Plays cashAnimation's default clip and invokes itself again after 10 s, so the clip repeats
	/// for as long as this object lives.
	/// </summary>
	void playAnimation()
	{
		cashAnimation.animation.Play();
		Invoke("playAnimation",10f);
	}

	/// <summary>
	/// Starts one endless loop for each entry of animationClipsOfButton. The first starts after 1 s
	/// and each next one 2 s later, so with three entries the loops begin at 1 s, 3 s and 5 s.
	/// </summary>
	IEnumerator playButtonAnimation()
	{
		yield return new WaitForSeconds(1f);
		int count=animationClipsOfButton.Length;
		for(int i=0;i<count;i++)
		{
			StartCoroutine(playMyAnimation(animationClipsOfButton[i]));
			yield return new WaitForSeconds(2f);
		}
	}

	/// <summary>
	/// Calls mGoDa.addAnimation on the transform and starts itself again every 10 s. It has no stop
	/// condition, so it runs until its coroutines are stopped or the object goes away.
	/// </summary>
	IEnumerator playMyAnimation(Transform mtran)
	{
		
		mGoDa.addAnimation(mtran,new Vector3(1,1,1),10f,20f);
		yield return new WaitForSeconds(10f);
		StartCoroutine(playMyAnimation(mtran));
	}

	/// <summary>
	/// The texture is shown exactly when mGoDa.IsFirstCash is true.
	/// </summary>
	public void canShowTheTextureOfFirstCashTips()
	{
		if(mGoDa.IsFirstCash)
		{
			textureOfFirstCash.SetActive(true);
		}
		else
			textureOfFirstCash.SetActive(false);
	}

	/// <summary>
	/// Asks each registered cash item to update its first-cash tip, once per controller instance.
	/// Later calls do nothing because isFirstYet stays true.
	/// </summary>
	public void canShowOtherFirstCash()
	{
		if(!isFirstYet)
		{
			if(mGoDa.mySetCashDataLists.Count > 0)
			{
				for(int i=0;i<mGoDa.mySetCashDataLists.Count;i++)
				{
					mGoDa.mySetCashDataLists[i].canShowTheFirstCashTips();
				}
			}
			isFirstYet=true;
		}
	}
	/// <summary>
	/// Waits 0.2 s, then pops the first-cash panel up to scale 1 while turning it on Z from -700 to
	/// 360. It adds one camera stop, which closeFirstCashTable releases.
	/// </summary>
	IEnumerator showFirstCashTable()
	{
		yield return new  WaitForSeconds(0.2f);
		StartCoroutine(callOutObjs_Now(firstCashTips,1f,0.3f,new Vector3(0,0,-700),new Vector3(0,0,360),black_FirstCash));
		mGoDa.CameraStopNums+=1;
		isfirstCashState=true;
	}

	/// <summary>
	/// Shrinks the panel and schedules the camera-stop release. It clears IsOpenFirstCash so the
	/// panel is not shown again, and 0.02 s later opens the daily sign-in that Start skipped while
	/// this panel was pending.
	/// </summary>
	public void closeFirstCashTable()
	{
		StartCoroutine(callOutObjs_Now(firstCashTips,0f,0.3f,  Vector3.zero,new Vector3(0,0,720),black_FirstCash));
		resetTheCtrlOfCamera();
		mGoDa.IsOpenFirstCash=false;
		Invoke("showEveryDayInTheFontOfStart",0.02f);
	}

	/// <summary>
	/// Waits to the end of the first frame. It then shows buttons 3 and 4 only when the
	/// week-task-off key is absent and the map-2 entry key is present, shows button 0 according to
	/// the sign-in check, and lays the buttons out from right to left.
	/// </summary>
	IEnumerator setButtonPos()
	{
		posDel_0=70f;
		posDel=100f;
		yield return new WaitForEndOfFrame();
		if(!mGoDa.hasKey(GlobelUICtrl.string_NoWeeKTaskNow))
		{
			if(mGoDa.hasKey(GuidetNoviceMap.key_firstEnterMap2))
			{
				buttonsObjs[4].gameObject.SetActive(true);
				buttonsObjs[3].gameObject.SetActive(true);
			}
			else
			{
				buttonsObjs[4].gameObject.SetActive(false);
				buttonsObjs[3].gameObject.SetActive(false);
			}
		}
		else
		{
			buttonsObjs[4].gameObject.SetActive(false);
			buttonsObjs[3].gameObject.SetActive(false);
		}

		isShowEvery=GuidetNoviceMap.gNM.judgeIsOpenSign();
		buttonsObjs[0].gameObject.SetActive(isShowEvery);

		// The loop stops at count-2, so the last entry of buttonsObjs keeps its editor position.
		// With the daily button shown, button 0 goes to x = -70-300 = -370 and buttons 1, 2 and 3
		// go to -70, -170 and -270. Without it, button 0 is left alone and the others take the
		// same slots.
		int count=buttonsObjs.Length;

		for(int i=0;i<count-1;i++)
		{
			if(isShowEvery)
			{
				if(i==0)
				{
					buttonsObjs[i].localPosition=new Vector3(-posDel_0-posDel*3,70,0);
				}

				else
					buttonsObjs[i].localPosition=new Vector3(-posDel_0-posDel*(i-1),70,0);
			}
			else
			{
				if(i<count && i>0)
				{
					buttonsObjs[i].localPosition=new Vector3(-posDel_0-posDel*(i-1),70,0);
				}
			}


		}
		yield return null;
		
	}

	/// <summary>
	/// Entry point for Invoke and Start; it only wraps callEveryDayNow.
	/// </summary>
	void showEveryDayInTheFontOfStart()
	{
		StartCoroutine(callEveryDayNow());
	}

	/// <summary>
	/// Opens the daily panel automatically only when the network is reachable, GuidetNoviceMap
	/// allows the sign-in, and MenuUICtrl.isShowEveryDay is set. After 0.28 s it clears that flag,
	/// so the panel opens once each time the flag is set. The other map buttons are blocked
	/// meanwhile.
	/// </summary>
	IEnumerator callEveryDayNow()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			yield return null;
		}
		else if(GuidetNoviceMap.gNM.judgeIsOpenSign() && MenuUICtrl.isShowEveryDay)
		{
			canClickTheOtherMapButton(false);
			yield return new WaitForEndOfFrame();
			// Runs button 0's OnClickSetTargetPos handler as if it were tapped, then opens the
			// panel.
			buttonsObjs[0].GetComponent<OnClickSetTargetPos>().OnClick();
			callTheEveryDayReward();
			yield return new WaitForSeconds(0.28f);
			MenuUICtrl.isShowEveryDay=false;
			canClickTheOtherMapButton(true);
		}
		else
			yield return null;
	}

	/// <summary>
	/// Stored-key names. Only the presence of the first key matters: once it is stored, the week
	/// task stays hidden.
	/// </summary>
	public static string string_NoWeeKTaskNow="NOForEver_SevenTask";
	/// <summary>
	/// Key under which addMyUsedDayOfEnoughEnegry counts the days of purchased infinite energy.
	/// </summary>
	public static string string_daysOfNumbersUseEnoughEnegryFromPurchse="daysOfNumbersUseEnoughEnegryFromPurchse";

	/// <summary>
	/// Does nothing once the week task has been switched off for good.
	/// </summary>
	public void callSevenDayTaskButton()
	{
		if(!mGoDa.hasKey(string_NoWeeKTaskNow))
		{
			StartCoroutine(flyToTheOrigin());
		}
	}

	/// <summary>
	/// Saves the camera position and size, then moves buttons 3 and 4 to the guide object's world
	/// position. After two frames it tweens each back to the local position it had before, taking
	/// 0.5 s and 0.7 s.
	/// </summary>
	IEnumerator flyToTheOrigin()
	{
		lastCameraPos=mCamera.transform.localPosition;
		lastCameraSize= mCamera.orthographicSize;

		Vector3 mWeekTaskButtonPos=buttonsObjs[4].localPosition;
		buttonsObjs[4].gameObject.SetActive(true);
		buttonsObjs[4].position=GuidetNoviceMap.gNM.guidetG.transform.position;

		Vector3 mStarButtonPos=buttonsObjs[3].localPosition;
		buttonsObjs[3].gameObject.SetActive(true);
		buttonsObjs[3].position=GuidetNoviceMap.gNM.guidetG.transform.position;

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		iTween.MoveTo(buttonsObjs[4].gameObject,iTween.Hash("position",mWeekTaskButtonPos,"time",0.5f,"islocal",true));
		iTween.MoveTo(buttonsObjs[3].gameObject,iTween.Hash("position",mStarButtonPos,"time",0.7f,"islocal",true));

	}

	/// <summary>
	/// Adds 1000 money and repaints the labels.
	/// </summary>
	public void addAllData()
	{
		mGoDa.changeIntData(KeyType.MONEY,1000);
		showTheUIData();
	}

	/// <summary>
	/// When scale is exactly 1, the object is activated first and stays active. For any other scale
	/// it waits a frame, runs the mGoDa animation, and deactivates the object after half the time;
	/// for example, time 0.3 hides it after 0.15 s. The shadow sprite is passed on to the mGoDa
	/// animation.
	/// </summary>
	IEnumerator callOutObjs_Now(GameObject obj,float scale,float time, Vector3 rotationFrom,Vector3 rotationTo,UISprite mSprite)//添加UISPrite，黑色阴影
	{
		if(scale == 1)
			obj.SetActive(true);
		else
			yield return null;
		StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj,scale, time,  rotationFrom,rotationTo,mSprite));
		yield return new WaitForSeconds(time*0.5f);
		if(scale == 1)
		{
			yield return null;
		}
		else
		{
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// Works like the overload above but passes no rotation values.
	/// </summary>
	IEnumerator callOutObjs_Now(GameObject obj,float scale,float time,UISprite mSprite)//添加UISPrite，黑色阴影
	{
		if(scale == 1)
			obj.SetActive(true);
		else
			yield return null;
		StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj,scale, time,mSprite));
		yield return new WaitForSeconds(time*0.5f);
		if(scale == 1)
		{
			yield return null;
		}
		else
		{
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the button captions from the text table by fixed index. The sign-in caption switches
	/// between two entries according to mGoDa.isToday().
	/// </summary>
	public void showTheNameOfButton()
	{
		nameOfEveryReward.text=chinese.TextInfosLanguage[25];
		nameOfLinkFriends.text=chinese.TextInfosLanguage[27];
		nameOfRank.text=chinese.TextInfosLanguage[26];
		nameOfStarsRewars.text=chinese.TextInfosLanguage[28];

		nameOfNextLevel_0.text=chinese.TextInfosLanguage[21];
		nameOfNextLevel_1.text=chinese.TextInfosLanguage[66];

		if(!mGoDa.isToday())
		{
			nameOfGetEveryReard.text=chinese.TextInfosLanguage[52];
		}
		else
		{
			nameOfGetEveryReard.text=chinese.TextInfosLanguage[80];
		}
	}
	
	
	/// <summary>
	/// These field initializers take the singletons when the component object is built, before
	/// Awake runs.
	/// </summary>
	CalScore mCaSC= CalScore.GetInstance;
	GlobeData_UI mGoDa=GlobeData_UI.GetInstance;
	/// <summary>
	/// Number of small levels per big map. It is passed to the ring layout and used to work out
	/// curLevel, while several checks below use the literal 15 next to it.
	/// </summary>
	public int myMaxOwnLevelNum=15;
	/// <summary>
	/// Radius passed to mGoDa's circle coordinate helpers in setTheLevelCirleShadow.
	/// </summary>
	public int myCircleRaduis=9;
	/// <summary>
	/// Repaints money, energy (also shown as current/default) and the star total from mGoDa, then
	/// refreshes the energy panel through isEnegryEnough. It runs after each currency change in
	/// this class.
	/// </summary>
	public void showTheUIData()
	{
		myAllMoney.text=mGoDa.pullIntData(KeyType.MONEY).ToString();
		myAllMoney_2.text=mGoDa.pullIntData(KeyType.MONEY).ToString();

		myAllEnegry.text=mGoDa.pullIntData(KeyType.ENERGY).ToString();
		myAllEnegry_2.text=mGoDa.pullIntData(KeyType.ENERGY).ToString()+"/"+mGoDa.getDefualtData(KeyType.ENERGY);


		myAllStar.text=mGoDa.getAllTheStars().ToString();
		isEnegryEnough();
	}

	/// <summary>
	/// The TextInfosLanguage indices used throughout this class are rows of this table, which also
	/// loads the level and boss data.
	/// </summary>
	CSVDataInfo chinese=CSVDataInfo.GetInstance;

	public void backToUpLevel()
	{
		StartLoading.sl.load("StartMenu");
	}
	/// <summary>
	/// 设置商店的物品个数
	/// </summary>
	void setDataOfPurchse()
	{
		// Reads how many item children each grid has and how many entries mGoDa holds for it, then
		// lets mGoDa.changeTheItemsName adjust each grid. The setDataOf...Lists methods read the
		// counts stored here, so this must run first.
		countShop=itemsListShopGrid.childCount;
		countBox=itemsListBoxGrid.childCount;
		countCash=itemsListCashGrid.childCount;

		countShopRealNeed=mGoDa.DataOfShop.Count;
		countBoxRealNeed=mGoDa.DataOfBox.Count;
		countCashRealNeeds=mGoDa.DataOfCash.Count;


		shopGrid= itemsListShopGrid.GetComponent<UITable>();
		boxGrid= itemsListBoxGrid.GetComponent<UITable>();
		cashGrid=itemsListCashGrid.GetComponent<UITable>();

		mGoDa.changeTheItemsName(countShop,itemsListShopGrid,countShopRealNeed);
		mGoDa.changeTheItemsName(countBox,itemsListBoxGrid,countBoxRealNeed);
		mGoDa.changeTheItemsName(countCash,itemsListCashGrid,countCashRealNeeds);
	}

	/// <summary>
	/// Resets the price display of every registered shop item.
	/// </summary>
	public void cancleTheGuideOfShopPurchse()
	{
		if(mGoDa.mySetShopDataLists.Count > 0)
		{
			for(int i=0;i<mGoDa.mySetShopDataLists.Count;i++)
			{
				mGoDa.mySetShopDataLists[i].resetTheShopNumPriceShow();
			}
		}
	}

	/// <summary>
	/// 调节某物的排版
	/// </summary>
	public void setDataOfTheShopList()
	{
		// Opens the shop tab: it selects the shop sprite, moves the white marker and adds a camera
		// stop. The first call fills the items from mGoDa.DataOfShop; later calls only restart
		// each item's animation.
		GuidetNoviceMap.gNM.breakOut();
		shopSlectSprite.SetActive(true);
		boxSlectSprite.SetActive(false);
		shopAllObjs.SetActive(true);
		shopObjs.SetActive(true);
		boxObjs.SetActive(false);
		setTheWhitetipPos();

		mGoDa.CameraStopNums+=1;

		if(!isRepositionShop)
		{
			setDataOfTheShopLists();
			isRepositionShop=true;
		}
		else
		{
			for(int i=0;i<mGoDa.myAnimationShop.Count;i++)
			{
				mGoDa.myAnimationShop[i].CreatNewAnimation();
			}
			return;
		}
	}

	/// <summary>
	/// Switches to the shop tab inside an open shop layer. It adds no camera stop and only restarts
	/// the item animations, so the items keep the data they were filled with before.
	/// </summary>
	public void setDataOfTheShopList_InShopLayer()
	{
		
		shopSlectSprite.SetActive(true);
		boxSlectSprite.SetActive(false);
		shopObjs.SetActive(true);
		boxObjs.SetActive(false);
		setTheWhitetipPos();

		for(int i=0;i<mGoDa.myAnimationShop.Count;i++)
		{
			mGoDa.myAnimationShop[i].CreatNewAnimation();
		}
	}

	/// <summary>
	/// Pops up the not-enough-money tip over 0.1 s.
	/// </summary>
	public void callThePurchseMoneyObjs()
	{
		StartCoroutine(callOutObjs_Now(notEnoughMoneyObjs,1,0.1f,black_TipsNotEnoughMoney));
	}

	public void showTheCashObjsForGetMoney()//为了在关卡中赠送钱，或者在其他地方赠送钱
	{
		setDataOfTheCashList();
	}
	public void closeTheNotEnoughMoneyObjs()
	{
		StartCoroutine(callOutObjs_Now(notEnoughMoneyObjs,0,0.1f,black_TipsNotEnoughMoney));
	}
	
	/// <summary>
	/// Opens the cash panel. When reached through the start-game energy path (isGoUIState true) it
	/// adds no camera stop, which matches setPosOfCamera skipping the restore in that path.
	/// </summary>
	public void setDataOfTheCashList()//购买钻石协议
	{
		GuidetNoviceMap.gNM.breakOut();
		StartCoroutine(callOutObjs_Now(cashObjs,1f,0.3f,new Vector3(0,0,300),Vector3.zero,black_Cash));

		if(!isGoUIState)
			mGoDa.CameraStopNums+=1;
		if(!isRepositionCash)
		{
			setDataOfTheCashLists();
			isRepositionCash=true;
		}
		else
		{
			for(int i=0;i<mGoDa.myAnimationCash.Count;i++)
			{
				mGoDa.myAnimationCash[i].CreatNewAnimation();
			}
			return;
		}
	}
	/// <summary>
	/// Opens the box tab with a camera stop. The first call fills the items from mGoDa.DataOfBox.
	/// </summary>
	public void setDataOfTheBoxList()
	{
		shopSlectSprite.SetActive(false);
		boxSlectSprite.SetActive(true);
		shopAllObjs.SetActive(true);
		boxObjs.SetActive(true);
		shopObjs.SetActive(false);
		setTheWhitetipPos();

		mGoDa.CameraStopNums+=1;
		if(!isRepositionBox)
		{
			setDataOfTheBoxLists();
			isRepositionBox=true;
		}
		else
		{
			for(int i=0;i<mGoDa.myAnimationBox.Count;i++)
			{
				mGoDa.myAnimationBox[i].CreatNewAnimation();
			}
			return;
		}
	}
	
	/// <summary>
	/// Same as setDataOfTheBoxList, but it adds no camera stop.
	/// </summary>
	public void setDataOfTheBoxList_2()
	{
		shopSlectSprite.SetActive(false);
		boxSlectSprite.SetActive(true);
		shopAllObjs.SetActive(true);
		boxObjs.SetActive(true);
		shopObjs.SetActive(false);
		setTheWhitetipPos();
		if(!isRepositionBox)
		{
			setDataOfTheBoxLists();
			isRepositionBox=true;
		}
		else
		{
			for(int i=0;i<mGoDa.myAnimationBox.Count;i++)
			{
				mGoDa.myAnimationBox[i].CreatNewAnimation();
			}
			return;
		}
	}

	/// <summary>
	/// Puts the marker at x=100 when shopObjs is active and at x=-100 otherwise.
	/// </summary>
	void setTheWhitetipPos()
	{
		whiteTipOfButton.localPosition=shopObjs.activeSelf? new Vector3(100,-120,0):new Vector3(-100,-120,0);
	}
	/// <summary>
	/// Binds the first countShopRealNeed grid children to the shop data. Each of those children
	/// must carry SetTheShopDataInItems.
	/// </summary>
	void setDataOfTheShopLists()
	{

		SetTheShopDataInItems[]  st=new SetTheShopDataInItems[countShopRealNeed];
		for(int i =0;i<countShopRealNeed;i++)
		{
			st[i]=itemsListShopGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
			st[i].setItemsData(mGoDa.DataOfShop);
		}
	}

	/// <summary>
	/// Same binding for the cash grid, using countCashRealNeeds children.
	/// </summary>
	void setDataOfTheCashLists()
	{
		SetTheShopDataInItems[]  st=new SetTheShopDataInItems[countCashRealNeeds];
		for(int i =0;i<countCashRealNeeds;i++)
		{
			st[i]=itemsListCashGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
			st[i].setItemsData(mGoDa.DataOfCash);
		}
	}


	/// <summary>
	/// Same binding for the box grid, using countBoxRealNeed children.
	/// </summary>
	void setDataOfTheBoxLists()
	{

		SetTheShopDataInItems[]  st=new SetTheShopDataInItems[countBoxRealNeed];
		for(int i =0;i<countBoxRealNeed;i++)
		{
			st[i]=itemsListBoxGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
			st[i].setItemsData(mGoDa.DataOfBox);
		}
	}

	/// <summary>
	/// Closes the cash panel and restores the camera, except in the start-game energy path. If the
	/// first-cash panel was opened at start, it closes that too, which then opens the daily
	/// sign-in.
	/// </summary>
	public void closeTheCashObjs()
	{
		StartCoroutine(callOutObjs_Now(cashObjs,0f,0.3f,Vector3.zero,new Vector3(0,0,300),black_Cash));
		setPosOfCamera();
		if(isfirstCashState)
		{
			closeFirstCashTable();
			isfirstCashState=false;
		}
	}


	/// <summary>
	/// Closes the cash panel only while the start panel is up and the player's money now covers the
	/// price of energy entry 1.
	/// </summary>
	public void closeMyCashObjs()
	{
		if(isGOStartState)
		{
			if(mGoDa.pullIntData(KeyType.MONEY) >= mGoDa.PurchseEnegryInformation[1].price)
				StartCoroutine(callOutObjs_Now(cashObjs,0f,0.3f,Vector3.zero,new Vector3(0,0,300),black_Cash));
		}
	}

	/// <summary>
	/// Hides the shop layer and leaves both lists active with the shop tab selected for the next
	/// open.
	/// </summary>
	public void closeTheShopAllObjs()
	{
		shopAllObjs.SetActive(false);
		boxObjs.SetActive(true);
		shopObjs.SetActive(true);
		shopSlectSprite.SetActive(true);
		boxSlectSprite.SetActive(false);
	}
	
	/// <summary>
	/// Saves the camera position and size for setPosOfCamera.
	/// </summary>
	public void getPosOfCamera()
	{
		lastCameraPos=mCamera.transform.localPosition;
		lastCameraSize= mCamera.orthographicSize;
	}
	/// <summary>
	/// Restores the camera saved by getPosOfCamera and schedules one camera-stop release. It skips
	/// all of this in the start-game energy path, where no stop was added.
	/// </summary>
	public void setPosOfCamera()
	{
		if(!isGoUIState)
		{
			mGoDa.myCameraCtrl.resetTheCameraSize(lastCameraSize,100);
			mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos,2f);
			resetTheCtrlOfCamera();
		}
	}
	#region 体力以及通道状态
	/// <summary>
	/// Opens the energy panel from its own button. It adds a camera stop and saves the camera so
	/// closeTheEnegryObjs can return it.
	/// </summary>
	public void purchseMyEnegry()
	{
		GuidetNoviceMap.gNM.breakOut();
		StartCoroutine(callOutObjs_Now(enegryObjs,1f,0.3f,new Vector3(0,0,300),Vector3.zero,black_Enegry));
		mGoDa.CameraStopNums+=1;
		getPosOfCamera();
		showEnegryPriceInformation();
	}

	/// <summary>
	/// Set by purchseMyEnegry_OtherMethod and cleared by closeTheEnegryObjs. While it is true,
	/// setPosOfCamera and setDataOfTheCashList skip the camera bookkeeping.
	/// </summary>
	bool isGoUIState=false;//判断是否在进入UI出来后使用次通道
	/// <summary>
	/// Opens the energy panel from startGame when the player has no energy. It neither adds a
	/// camera stop nor saves the camera.
	/// </summary>
	void purchseMyEnegry_OtherMethod()
	{
		isGoUIState=true;
		StartCoroutine(callOutObjs_Now(enegryObjs,1f,0.3f,new Vector3(0,0,300),Vector3.zero,black_Enegry));
		showEnegryPriceInformation();
	}

	/// <summary>
	/// setPosOfCamera runs before isGoUIState is cleared, so it still sees the flag from the
	/// start-game path.
	/// </summary>
	public void closeTheEnegryObjs()
	{
		StartCoroutine(callOutObjs_Now(enegryObjs,0f,0.3f,Vector3.zero,new Vector3(0,0,300),black_Enegry));
		setPosOfCamera();
		isGoUIState=false;
	}
	#endregion

	#region 相机的设置

	/// <summary>
	/// The decrement lands 0.2 s after the call, while the 0.3 s close animations are still
	/// playing.
	/// </summary>
	public void resetTheCtrlOfCamera()
	{
		Invoke("resetCtrl",0.2f);
	}
	/// <summary>
	/// Lowers CameraStopNums by one and clamps it at zero: 2 becomes 1, and 0 stays 0.
	/// </summary>
	void resetCtrl()
	{
		if(mGoDa.CameraStopNums>0)
		{
			mGoDa.CameraStopNums-=1;
		}
		else
			mGoDa.CameraStopNums=0;
	}

	#endregion

	public UIButton smallLevel;
	public GameObject allLevel;
	public Transform levelButtonPar;
	UITable myTable;
	/// <summary>
	/// Set once the small-level buttons have been renamed. showTheNextBigLevelMap sets it, so the
	/// first branch of showMyOwnCircleLevel runs only if that has not happened.
	/// </summary>
	bool isClick=false;
	/// <summary>
	/// Camera state saved before a panel opens or a map zooms in. setPosOfCamera,
	/// cameraBackToOriginPos and backTheCameraState restore it.
	/// </summary>
	Vector3 lastCameraPos;
	float lastCameraSize;
	public UIButton[] bigLevelMap;
	public GameObject[] levelLock;
	/// <summary>
	/// Index of the current big map, worked out from MaxLevel / myMaxOwnLevelNum.
	/// </summary>
	int curLevel;
	public static bool isFirstTimePlay;
	/// <summary>
	/// Stored-key names built from the boss key prefixes plus a map index.
	/// </summary>
	string keyBossNow;
	string keyPassBossNow;
	public Camera mCamera;
	[HideInInspector]
	public Vector3 heroPos;

	/// <summary>
	/// Scales the small-level parent by screen width over 534; a screen 1068 pixels wide doubles
	/// it.
	/// </summary>
	void setTheCircleRaduis()
	{
		levelButtonPar.localScale *=(Screen.width/534f);
	}

	/// <summary>
	/// Replaces the prefab reference with a live instance under this object. It must run only once,
	/// because a second call would clone the instance.
	/// </summary>
	void setTheCover()
	{
		cover_OnAllUINotClick=Instantiate(cover_OnAllUINotClick) as Transform;
		cover_OnAllUINotClick.parent=transform;
		cover_OnAllUINotClick.localPosition=Vector3.zero;
		cover_OnAllUINotClick.localScale=Vector3.one;
		showCoverOnAllForNoClick(true);
	}

	void showCoverOnAllForNoClick(bool isShow)
	{
		if(cover_OnAllUINotClick!=null)
		{
			cover_OnAllUINotClick.gameObject.SetActive(isShow);
		}
	}

	/// <summary>
	///  
	///  每个大关卡的初始化
	/// </summary>
	void showTheNextBigLevelMap()
	{
		// Builds the big map from the stored MaxLevel. It collects the step textures, renames the
		// small-level buttons, ties the shop button to tutorial progress, and unlocks every big
		// map below curLevel. For curLevel itself it chooses between opening the boss, flying the
		// lock away, or a plain unlock. A full-screen cover blocks clicks while this runs and is
		// lifted at the end, unless a pending lock animation leaves it to sendHeroPosition or
		// showNextLevelStartTable.
		setTheCover();


		int count=levelBack_CatStepOfMap.childCount;
		myCatSteps=new UITexture[count];
		for(int i=0;i<count;i++)
		{
			// Child names must be the integers 0 to count-1: int.Parse throws on any other name,
			// and a larger number falls outside the array.
			int myIndex= int.Parse(levelBack_CatStepOfMap.GetChild(i).name);
			myCatSteps[myIndex]=levelBack_CatStepOfMap.GetChild(i).GetComponent<UITexture>();
		}

		mGoDa.changeTheItemsName(1,levelButtonPar,myMaxOwnLevelNum);
		isClick=true;

		// mGoDa.getInt returns 0 when MaxLevel was never stored, which unlocks only the first big
		// map.
		mCaSC.MaxLevel=mGoDa.getInt("MaxLevel",0);
		if(!mGoDa.hasKey(GuidetNoviceMap.key_level_15))
		{
			// Until the level-15 tutorial key exists, the shop button stays hidden, except at
			// MaxLevel 9, where the shop tutorial starts.
			shopButtonObjs.SetActive(false);
			if(mCaSC.MaxLevel == 9)
			{
				shopButtonObjs.SetActive(true);
				GuidetNoviceMap.gNM.leadShop();
			}
		}
		else
		{
			shopButtonObjs.SetActive(true);
		}
		// MaxLevel/myMaxOwnLevelNum is integer division done before rounding, so it floors:
		// MaxLevel 29 gives 1 and MaxLevel 30 gives 2.
		curLevel=Mathf.RoundToInt(mCaSC.MaxLevel/myMaxOwnLevelNum);

		// Key recording whether the boss of the previous big map has been passed. For curLevel 0
		// the name ends in -1.
		keyPassBossNow=string_BossKey_Pass+(curLevel-1);
		if(curLevel <1)
		{
			bigLevelMap[0].collider.enabled=true;
			bigLevelMap[0].SetState(UIButtonColor.State.Normal,true);
			levelLock[0].SetActive(false);
		}
		else
		{
			// Maps below curLevel are unlocked outright, and the step texture before each of them
			// is drawn. The map at curLevel is handled on its own.
			for(int i=0;i<=curLevel;i++)
			{
				if(i<curLevel)
				{


					bigLevelMap[i].collider.enabled=true;
					bigLevelMap[i].SetState(UIButtonColor.State.Normal,true);
					levelLock[i].SetActive(false);

					if(i>0)
						myCatSteps[i-1].mainTexture=catStepTexture;
				}
				else
				{
					// Beyond CalControl.maxLevel the method returns here, leaving the cover shown
					// and skipping the camera setup below.
					if(mCaSC.MaxLevel <=CalControl.maxLevel)
					{


						// The previous boss is not passed. If its unlock key is also missing and
						// MaxLevel is a multiple of 15, the previous map's button is clicked in
						// code.
						if(!mGoDa.hasKey(keyPassBossNow))
						{
							keyBossNow=string_BossKey+(curLevel-1);
							if(!mGoDa.hasKey(keyBossNow))
							{
								if(mCaSC.MaxLevel % 15 == 0)
									EventDelegate.Execute( mGoDa.myMapButton[curLevel-1].GetComponent<UIButton>().onClick);
							}
						}
						else
						{
							// The previous boss is passed and MaxLevel is a multiple of 15: the
							// new map is unlocked. The lock flies away only once, because
							// afterwards the stored per-level key makes later visits just hide it.
							if(mCaSC.MaxLevel % 15 == 0)
							{

								if(mCaSC.MaxLevel<CalControl.maxLevel)
								{
									bigLevelMap[i].collider.enabled=true;
									bigLevelMap[i].SetState(UIButtonColor.State.Normal,true);
									// Overwrites the static bigMapKey with a per-level name such
									// as flyTheLockAwayFromTheBigMap30. The check further down and
									// flyTheLockAwayFromTheBigMap read and store that same name.
									bigMapKey="flyTheLockAwayFromTheBigMap"+mCaSC.MaxLevel;
									if(!mGoDa.hasKey(bigMapKey))
									{
										StartCoroutine(flyTheLockAwayFromTheBigMap(levelLock[curLevel].transform));
									}
									else
									{
										levelLock[i].SetActive(false);

										if(i>0)
											myCatSteps[i-1].mainTexture=catStepTexture;
									}

								}

							}
							else
							{
								// The boss is passed but MaxLevel is inside a map, so the current
								// map is simply unlocked.
								if(mCaSC.MaxLevel <=CalControl.maxLevel)
								{
									bigLevelMap[i].collider.enabled=true;
									bigLevelMap[i].SetState(UIButtonColor.State.Normal,true);
								}
								levelLock[i].SetActive(false);
								if(i>0)
									myCatSteps[i-1].mainTexture=catStepTexture;
							}
						}
					}

					else
						return;
				}

			}

		}

		showCoverOnAllForNoClick(false	);

		if(mCaSC.MaxLevel <=CalControl.maxLevel)
		{

			// The hero starts at the stored HEROLastPos or, when none is stored, 90 units above
			// the current map's position.
			heroPos=mGoDa.getVector3("HEROLastPos",mGoDa.LevelPos[curLevel]+offsetOfHero);
			mGoDa.myCameraCtrl.targetFollow.localPosition=heroPos;
			mGoDa.myCameraCtrl.followMyTarget();

			if(!mGoDa.hasKey(keyPassBossNow))
			{

			}
			else
			{
				// Right after a boss at a map boundary: if the lock has not flown yet, the cover
				// is kept and sendHeroPosition runs after 1 s. At the very last level, the end
				// panel is shown once.
				if(mCaSC.MaxLevel %15 == 0)
				{
					if(!mGoDa.hasKey(bigMapKey))
					{
						if(mCaSC.MaxLevel<CalControl.maxLevel)
						{
							showCoverOnAllForNoClick(true);
							Invoke("sendHeroPosition",1f);
						}
					}

					if(!mGoDa.hasKey(string_HadThrowTheGame) && mCaSC.MaxLevel == CalControl.maxLevel)
					{

						StartCoroutine(showTheTabOfThrowGame());

					}
				}
			}
		}
	}

	public static string bigMapKey="flyTheLockAwayFromTheBigMap";

	/// <summary>
	/// Waits 0.5 s, then tweens each lock child 300 units sideways, alternating right and left, one
	/// child per frame, with later children moving and fading more slowly. Child 0 moves in 0.5 s
	/// and fades in 0.6 s, child 1 in 1 s and 1.2 s, and child 4 in 1.5 s and 1.8 s. Afterwards it
	/// draws the step texture before curLevel and stores bigMapKey so this happens once for each
	/// boundary.
	/// </summary>
	IEnumerator flyTheLockAwayFromTheBigMap(Transform objsPar)
	{
		yield return new WaitForSeconds(0.5f);

		int count=objsPar.childCount;
		for(int i=0;i<count;i++)
		{
			yield return new WaitForEndOfFrame();
			TweenPosition.Begin(objsPar.GetChild(i).gameObject,0.5f*Mathf.Sqrt(i)+0.5f,objsPar.GetChild(i).localPosition+new Vector3(Mathf.Pow(-1,i)*300f,0,0));
			TweenAlpha.Begin(objsPar.GetChild(i).gameObject,0.6f*Mathf.Sqrt(i)+0.6f,0f);
		}
		yield return new WaitForSeconds(0.5f);
		myCatSteps[curLevel-1].mainTexture=catStepTexture;
		mGoDa.setString(bigMapKey,bigMapKey);
	}

	/// <summary>
	/// Blocks the other map buttons for the first 0.5 s of the scene.
	/// </summary>
	IEnumerator waitCanClickTheMap()
	{
		canClickTheOtherMapButton(false);
		yield return new WaitForSeconds(0.5f);
		canClickTheOtherMapButton(true);
	}
	
	string mykey;
	string levelButtonName;
	/// <summary>
	/// 防止一开始显示的大关卡是第一个
	/// 就是过关时候
	/// </summary>
	/// <returns>The next level start table.</returns>
	IEnumerator showNextLevelStartTable()
	{
		// After 1 s, only when MaxLevel is a multiple of 15 and only the first time for that
		// MaxLevel, it clicks the current map's button. 0.3 s later it clicks the levelButtonPar
		// child whose name is MaxLevel as text, then records the visit. The cover is lifted in
		// every case.
		yield return new WaitForSeconds(1);

		if(mCaSC.MaxLevel %15 == 0)
		{
			mykey="FirstToThisBigMap"+mCaSC.MaxLevel.ToString();
			if(!mGoDa.hasKey(mykey))
			{
				EventDelegate.Execute(mGoDa.myMapButton[curLevel].GetComponent<UIButton>().onClick);
				yield return new WaitForSeconds(0.3f);
				levelButtonName=mCaSC.MaxLevel.ToString();
				EventDelegate.Execute(levelButtonPar.FindChild(levelButtonName).GetComponent<UIButton>().onClick);
				mGoDa.setString(mykey,mCaSC.MaxLevel.ToString());
			}
		}
		showCoverOnAllForNoClick(false);
		yield return null;
	}

	/// <summary>
	/// 显示每个大关卡进去后，包含十五个小关卡
	/// 是小关卡的初始化
	/// </summary>
	public void showMyOwnCircleLevel()
	{
		// Opens the small levels of mGoDa.CurrentMap. It locks the UI and the other maps, saves
		// the camera, disables that map's own button, moves the level parent onto the map, and
		// closes the start panel, then spreads the level buttons out through changeTheLevelNames.
		canNotClickTheButton();
		canClickTheOtherMapButton(false);
		lastCameraPos=mCamera.transform.localPosition;
		lastCameraSize= mCamera.orthographicSize;
		bigLevelMap[mGoDa.CurrentMap].collider.enabled=false;
		bigLevelMap[mGoDa.CurrentMap].SetState(UIButtonColor.State.Normal,true);
		levelButtonPar.localPosition=mGoDa.LevelPos[mGoDa.CurrentMap];
		backTheStarAlpha();
		smallLevel.enabled=false;
		TweenAlpha.Begin(smallLevel.gameObject,0.3f,1);
		if(!isClick)
		{
			mGoDa.changeTheItemsName(1,levelButtonPar,myMaxOwnLevelNum);
			changeTheLevelNames();
			isClick=true;
		}
		else
			changeTheLevelNames();

	}


	/// <summary>
	/// Blocks or restores every map button except CurrentMap by setting its collider size to zero
	/// or back to its mGoDa.myMapColliderBounds entry. The two lists must line up by index.
	/// </summary>
	void canClickTheOtherMapButton(bool isShow)
	{
		for(int i=0;i<mGoDa.myMapButton.Count;i++)
		{

			if(i!=mGoDa.CurrentMap)
			{
				if(!isShow)
				{
					mGoDa.myMapButton[i].size=Vector3.zero;
				}
				else
					mGoDa.myMapButton[i].size=mGoDa.myMapColliderBounds[i];
			}
		}
	}

	/// <summary>
	/// 用来返回到大地图
	/// </summary>
	public void falseTheLevel()
	{
		// Pulls the small-level buttons back to the parent's origin over 0.4 s and reopens the
		// other maps. 0.2 s later cameraBackToOriginPos returns the camera and hides the level
		// ring.
		GuidetNoviceMap.gNM.breakOut();

		int count=levelButtonPar.childCount;
		for(int i=0;i<count;i++)
		{
			iTween.MoveTo(levelButtonPar.GetChild(i).gameObject,iTween.Hash("position",Vector3.zero,"time",0.4f,"islocal",true));
		}
		canClickTheOtherMapButton(true);
		Invoke("cameraBackToOriginPos",0.2f);
	}

	/// <summary>
	/// true fades the button in over 0.5 s and enables it; false fades it out and disables it.
	/// </summary>
	void setTheSmallLevelState(bool istrue)
	{
		TweenAlpha.Begin(smallLevel.gameObject,0.5f,istrue?1:0f);
		smallLevel.enabled=istrue? true:false;
		smallLevel.SetState(UIButtonColor.State.Normal,istrue);
	}

	/// <summary>
	/// Moves the camera back to the position saved when the map was opened and restores its size.
	/// resetTheOrigin then finishes the teardown over the next frames.
	/// </summary>
	void cameraBackToOriginPos()
	{
		mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos,5f);
		mGoDa.myCameraCtrl.resetTheCameraSize(lastCameraSize,20f);
		StartCoroutine(resetTheOrigin());
	}

	/// <summary>
	/// Hides the ring, re-enables the map button, and releases the camera stop added by
	/// setTheLevelCirleShadow. It then re-enables the UI buttons, shows the follow target again and
	/// places the boss button.
	/// </summary>
	IEnumerator resetTheOrigin()
	{
		yield return new WaitForEndOfFrame();
		levelButtonPar.gameObject.SetActive(false);
		setTheSmallLevelState(false);
		yield return new WaitForEndOfFrame();
		bigLevelMap[mGoDa.CurrentMap].collider.enabled=true;
		bigLevelMap[mGoDa.CurrentMap].SetState(UIButtonColor.State.Normal,true);
		resetCtrl();
		canClickTheButton();
		mGoDa.myCameraCtrl.targetFollow.gameObject.SetActive(true);
		isSetBossPos();
	}


	/// <summary>
	/// Stores the map position raised by 90 as HEROLastPos, which showTheNextBigLevelMap reads on
	/// the next load. It then tweens the follow target (1 s) and the camera (0.5 s) to the map.
	/// </summary>
	void changeTheLevelNames()
	{

		mGoDa.setVector3("HEROLastPos",mGoDa.LevelPos[mGoDa.CurrentMap]+offsetOfHero);

		iTween.MoveTo(mGoDa.myCameraCtrl.targetFollow.gameObject,mGoDa.LevelPos[mGoDa.CurrentMap]+offsetOfHero,1);
		iTween.MoveTo(mGoDa.myCameraCtrl.gameObject,mGoDa.LevelPos[mGoDa.CurrentMap],0.5f);

		StartCoroutine("setTheLevelCirleShadow");
	}
	
	/// <summary>
	/// Adds a camera stop, which resetTheOrigin releases, and hides the follow target. It renames
	/// the children 0 to count-1 and tweens each to a point from mGoDa's circle helpers, scaled by
	/// 10 with Y flipped. The children split at count/2: with 15 children, 0 to 6 get steps -7 to
	/// -1 and 7 to 14 get steps 0 to 7. The button becomes clickable after 0.5 s.
	/// </summary>
	IEnumerator setTheLevelCirleShadow()
	{
		mGoDa.CameraStopNums+=1;

		mGoDa.myCameraCtrl.targetFollow.gameObject.SetActive(false);

		levelButtonPar.gameObject.SetActive(true);
		int count=levelButtonPar.childCount;
		for(int i=0;i<count;i++)
		{
			levelButtonPar.GetChild(i).name=i.ToString();
			levelButtonPar.GetChild(i).GetComponent<GoToLevel>().changeMyLevelNames();
			if(i<count/2)
				iTween.MoveTo(levelButtonPar.GetChild(i).gameObject,iTween.Hash("position",10*new Vector3(mGoDa.getMyAxisX(myMaxOwnLevelNum,-(count/2-i),myCircleRaduis),-mGoDa.getMyAxisY(myMaxOwnLevelNum,-(count/2-i),myCircleRaduis),0),"time",0.5f,"islocal",true));
			else
				iTween.MoveTo(levelButtonPar.GetChild(i).gameObject,iTween.Hash("position",10*new Vector3(mGoDa.getMyAxisX(myMaxOwnLevelNum,i-count/2,myCircleRaduis),-mGoDa.getMyAxisY(myMaxOwnLevelNum,i-count/2,myCircleRaduis),0),"time",0.5f,"islocal",true));
		}
		mGoDa.myCameraCtrl.focusToMyTarget(30f);
		callBoosOutOrNot();
		yield return new WaitForSeconds(0.5f);
		smallLevel.enabled=true;
		smallLevel.SetState(UIButtonColor.State.Normal,true);

	}

	/// <summary>
	/// Offset of the hero marker above a map's position.
	/// </summary>
	Vector3 offsetOfHero=new Vector3(0,90,0);
	/// <summary>
	/// For curLevel above 0, it tweens the follow target to the map offset by (-50,50) and saves
	/// the map as the return position. It then either lifts the cover or, when coming back from a
	/// finished game below the last level, runs showNextLevelStartTable, which lifts it. At
	/// curLevel 0 it snaps the camera to a fixed point. In both cases it then returns the camera to
	/// the saved state.
	/// </summary>
	public void sendHeroPosition()
	{
		if(curLevel>0)
		{

			iTween.MoveTo( mGoDa.myCameraCtrl.targetFollow.gameObject,iTween.Hash("position",mGoDa.LevelPos[curLevel]+new Vector3(-50,50,0),"time",1f,"local",true));

			lastCameraPos=mGoDa.LevelPos[curLevel];//修改位置

			if(!GameUICtrl.isEndGameNow)
			{
				showCoverOnAllForNoClick(false);
			}
			else
			{
				if(mCaSC.MaxLevel<CalControl.maxLevel)
				{
					StartCoroutine(showNextLevelStartTable());
				}
				else
					showCoverOnAllForNoClick(false);
			}
		}
		else
		{
			mGoDa.myCameraCtrl.transform.localPosition=new Vector3(-25f,61f,0);
			lastCameraPos=mCamera.transform.localPosition;
			showCoverOnAllForNoClick(false);
		}
		lastCameraSize= mCamera.orthographicSize;
		backTheCameraState();
	}

	/// <summary>
	/// Skips the restore while lastCameraSize is 0, the float default before any size has been
	/// saved.
	/// </summary>
	void backTheCameraState()
	{
		if(lastCameraSize !=0)
		{


			mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos,2f);
			mGoDa.myCameraCtrl.resetTheCameraSize(lastCameraSize,120);
		}
	}

	public GameObject throwTheGame;
	public static string string_HadThrowTheGame="HadThrowTheGame";

	/// <summary>
	/// Replaces the prefab field with a live instance under this object's parent, shows it after 1
	/// s, and stores the key that keeps it from showing again.
	/// </summary>
	IEnumerator showTheTabOfThrowGame()
	{
		throwTheGame=Instantiate(throwTheGame) as GameObject;
		throwTheGame.transform.parent=transform.parent;
		throwTheGame.transform.localScale=Vector3.one;
		throwTheGame.transform.localPosition=Vector3.zero;
		yield return new WaitForSeconds(1);
		throwTheGame.SetActive(true);
		mGoDa.setString(string_HadThrowTheGame,string_HadThrowTheGame);
	}

	public GameObject goStartGameTab;
	public UILabel myLevel;
	public UILabel scoreTaskLabel;
	int taskCount;

	/// <summary>
	/// Entries 0 to 2 are the task slots. myTaskObjs has a fourth slot, used for the find-target
	/// task.
	/// </summary>
	public UISprite[] myTaskSprite=new UISprite[3];
	public UILabel[] myTaskTipsLabel=new UILabel[3];
	public GameObject[] myTaskObjs=new GameObject[4];
	public UISprite[] myStarsSprite=new UISprite[3];
	public UISprite[] myStarsBackSprite=new UISprite[3];

	/// <summary>
	/// Uses the map index as the boss level index, reads the boss data, and opens the start panel.
	/// </summary>
	public void showBossLevel()
	{

		mCaSC.curLevel=mGoDa.CurrentMap;
		chinese.readBossData();
		mCaSC.isBoss=true;
		showGameReadayFor();
		
	}

	/// <summary>
	/// Reads the normal level data and opens the start panel for mCaSC.curLevel as it is currently
	/// set.
	/// </summary>
	public void showStartGameData()
	{
		chinese.readNoramlData();
		mCaSC.isBoss=false;
		showGameReadayFor();
	}

	public GameObject bosObjs;
	bool isGOStartState=false;
	/// <summary>
	/// Builds the start panel. It sets the tasks and shows the best score with commas, or 0 when
	/// the score list is shorter than the level index. Normal levels show the level number index+1,
	/// and bosses show the boss marker. It then lays out the tasks, pops the panel up over 0.2 s
	/// and fills the stars. isGOStartState marks the panel as open for closeTips and
	/// closeMyCashObjs.
	/// </summary>
	public void showGameReadayFor()
	{
		goGameenegry.gameObject.SetActive(false);
		mCaSC.setTasks();
		taskCount=mCaSC.task_key_list.Count;//设置任务数量

		if(mCaSC.isBoss)
		{

			if(mGoDa.ScoreInSignleBossLevel.Count>mCaSC.curLevel)//有ｓｃｏｒｅ记录
			{
				myMaxScore.text=mGoDa.addCommaInString(mGoDa.ScoreInSignleBossLevel[mCaSC.curLevel]);
			}
			else
			{
				//没有小关没过过
				myMaxScore.text="0";
			}
			myLevel.text=string.Empty;
		
			bosObjs.gameObject.SetActive(true);
		}
		else
		{

			if(mGoDa.ScoreInSignleLevel.Count>mCaSC.curLevel)//有ｓｃｏｒｅ记录
			{
				myMaxScore.text=mGoDa.addCommaInString(mGoDa.ScoreInSignleLevel[mCaSC.curLevel]);
			}
			else
			{
				//没有小关没过过
				myMaxScore.text="0";
			}
			myLevel.text=(mCaSC.curLevel+1).ToString();
			bosObjs.gameObject.SetActive(false);
		}


		getTaskSprite();
		StartCoroutine(callOutObjs_Now(goStartGameTab,1f,0.2f,Vector3.zero,Vector3.zero,black_GoToName));
		mGoDa.playSound(mGoDa.callTipsClip);
		isGOStartState=true;
		setTheStars();
	}

	/// <summary>
	/// 设置任务栏的位置以及具体的显示
	/// </summary>
	void getTaskSprite()
	{
		// Places up to three task slots and fills their icons and target text. Three normal tasks
		// sit at x = 130, 0 and -130; three boss tasks at 155, 50 and -55. Two tasks sit at -80
		// and 80, or at -10 and 110 for a boss. With no listed tasks, only the score label or the
		// find-target slot can appear.
		if(taskCount == 3)
		{
			for(int i=0;i<taskCount;i++)
			{
				// A key with no entry in taskHashNew leaves its slot hidden.
				if(mCaSC.taskHashNew.ContainsKey(mCaSC.task_key_list[i]))
				{
					myTaskObjs[i].SetActive(true);
					if(mCaSC.isBoss)
					{
						myTaskObjs[i].transform.localPosition=new Vector3(-105*(i-1)*Mathf.Pow(-1,i)+50,0,0);
					}
					else
						myTaskObjs[i].transform.localPosition=new Vector3(-130*(i-1)*Mathf.Pow(-1,i),0,0);
					showTheName(myTaskSprite[i],mCaSC.task_key_list[i]);
					myTaskTipsLabel[i].text=mCaSC.taskHashNew[mCaSC.task_key_list[i]].ToString();
				}
			}
		}
		else if(taskCount == 2)
		{
			for(int i=0;i<taskCount;i++)
			{
				if(mCaSC.taskHashNew.ContainsKey(mCaSC.task_key_list[i]))
				{
					myTaskObjs[i].SetActive(true);
					if(mCaSC.isBoss)
					{
						myTaskObjs[i].transform.localPosition=new Vector3(-60*Mathf.Pow(-1,i)+50,0,0);
					}
					else
						myTaskObjs[i].transform.localPosition=new Vector3(-80*Mathf.Pow(-1,i),0,0);
					showTheName(myTaskSprite[i],mCaSC.task_key_list[i]);
					myTaskTipsLabel[i].text=mCaSC.taskHashNew[mCaSC.task_key_list[i]].ToString();
				}
			}
		}
		else if(taskCount ==  1)
		{
			myTaskObjs[0].SetActive(true);
			myTaskObjs[0].transform.localPosition=new Vector3(0,0,0);
			showTheName(myTaskSprite[0],mCaSC.task_key_list[0]);
			myTaskTipsLabel[0].text=mCaSC.taskHashNew[mCaSC.task_key_list[0]].ToString();
		}
		else if(taskCount ==0)
		{
			if(mCaSC.isIntegralTask)
			{
				scoreTaskLabel.text=mCaSC.integral_123[0].ToString();
				scoreTaskLabel.gameObject.SetActive(true);
			}

			if(mCaSC.isFindTarget)
			{
				myTaskObjs[3].SetActive(true);
			}
		}
	}

	/// <summary>
	/// 设置星星数量
	/// </summary>
	void setTheStars()
	{
		// Lights the stored star count for the level and dims the rest; with no record, all three
		// are dimmed. Only the lit slots are written, so the other slots keep their current alpha,
		// which backTheStarAlpha resets when isStarOutAll is false.
		if(mCaSC.isBoss)
		{
			if(mCaSC.curLevel < mGoDa.StarsInSignleBossLevel.Count)//有过关星记录
			{

				int StaresNums=mGoDa.StarsInSignleBossLevel[mCaSC.curLevel];
				for(int i=0;i < StaresNums;i++)
				{
					myStarsSprite[i].alpha=1;
					myStarsBackSprite[i].alpha=0;
				}
			}
			else
			{
				//没有小关没过过
				for(int i=0;i < 3;i++)
				{
					myStarsSprite[i].alpha=0;
					myStarsBackSprite[i].alpha=1;
				}
			}
		}
		else
		{
			if(mCaSC.curLevel < mGoDa.StarsInSignleLevel.Count)//有过关星记录
			{

				int StaresNums=mGoDa.StarsInSignleLevel[mCaSC.curLevel];
				for(int i=0;i < StaresNums;i++)
				{
					myStarsSprite[i].alpha=1;
					myStarsBackSprite[i].alpha=0;
				}
			}
			else
			{
				//没有小关没过过
				for(int i=0;i < 3;i++)
				{
					myStarsSprite[i].alpha=0;
					myStarsBackSprite[i].alpha=1;
				}
			}
		}

	}

	/// <summary>
	/// Changes the sprite only if the atlas has that name; otherwise the old sprite stays.
	/// </summary>
	public void showTheName(UISprite spr,string name)
	{
		if(spr.atlas.GetSprite(name) !=null)
		{
			spr.spriteName=name;
			spr.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Unless GlobeData_UI.isStarOutAll is set, it hides all four task slots, dims the stars,
	/// closes the start panel over 0.1 s and clears isGOStartState.
	/// </summary>
	public void backTheStarAlpha()
	{
		if(!GlobeData_UI.isStarOutAll)
		{

			for(int i = 0;i<3;i++)
			{
				myTaskObjs[i].SetActive(false);
				myStarsSprite[i].alpha=0f;
				myStarsBackSprite[i].alpha=1f;
			}
			myTaskObjs[3].SetActive(false);
			StartCoroutine(callOutObjs_Now(goStartGameTab,0f,0.1f,Vector3.zero,Vector3.zero,black_GoToName));
			mGoDa.playSound(mGoDa.callTipsClip);
			scoreTaskLabel.gameObject.SetActive(false);
			isGOStartState=false;
		}
	}
	
	/// <summary>
	/// Starts the level when infinite energy is set or at least one energy point is left. Otherwise
	/// it opens the energy panel through the start-game path.
	/// </summary>
	public void startGame()
	{
		if(mGoDa.pullIntData(KeyType.ENERGY_INFINITE) !=0 || (mGoDa.pullIntData(KeyType.ENERGY) >0))
		{
			StartCoroutine(goBigEnegryNow());
		}
		else
		{
			purchseMyEnegry_OtherMethod();

		}
	}

	/// <summary>
	/// Shows the energy indicator, waits 0.3 s and a frame, then loads the level scene.
	/// </summary>
	IEnumerator goBigEnegryNow()
	{
		goGameenegry.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		yield return new WaitForEndOfFrame();
		StartLoading.sl.load("xiao3");
	}

	public UIButton bossButton;
	public GameObject myBossLock;
	public GameObject lockAnimation;
	/// <summary>
	/// Prefixes that take a map index. For example, BossLevelIs2 marks that map's boss as unlocked
	/// and BossLevelIsPassNow2 marks it as passed.
	/// </summary>
	public static string string_BossKey="BossLevelIs";
	public static string string_BossKey_Pass="BossLevelIsPassNow";
	/// <summary>
	/// After 0.5 s it plays the lock animation for 0.2 s, enables the boss button, and stores
	/// keyBossNow so later visits open the button directly.
	/// </summary>
	IEnumerator openBossButtonAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		lockAnimation.SetActive(true);
		bossButton.collider.enabled=true;
		bossButton.SetState(UIButtonColor.State.Normal,true);
		mGoDa.setInt(keyBossNow,1);
		myBossLock.SetActive(!bossButton.collider.enabled);
		yield return new WaitForSeconds(0.2f);
		lockAnimation.SetActive(false);
		yield return null;
	}
	
	void callBoosOutOrNot()
	{

		isSetBossPos();
		isShowBossLevelButton();
	}

	/// <summary>
	/// Keeps the boss button at the ring's position, visible only while the ring is active.
	/// </summary>
	void isSetBossPos()
	{
		bossButton.transform.localPosition=levelButtonPar.localPosition;
		bossButton.gameObject.SetActive(levelButtonPar.gameObject.activeSelf);
	}

	/// <summary>
	/// The boss button is open when its key is stored. Without the key, reaching exactly the last
	/// level of this map, MaxLevel = (CurrentMap+1)*15 (for example 30 for map 1), plays the
	/// unlock; otherwise the button stays disabled and locked.
	/// </summary>
	void isShowBossLevelButton()
	{
		keyBossNow=string_BossKey+mGoDa.CurrentMap;
		if(!mGoDa.hasKey(keyBossNow))
		{
			if(mCaSC.MaxLevel == (mGoDa.CurrentMap+1)*15 && mCaSC.MaxLevel >0)
			{
				StartCoroutine(openBossButtonAnimation());
			}
			else
			{
				bossButton.collider.enabled=false;
				bossButton.SetState(UIButtonColor.State.Disabled,false);
				myBossLock.SetActive(!bossButton.collider.enabled);
			}
		}
		else
		{
			bossButton.collider.enabled=true;
			bossButton.SetState(UIButtonColor.State.Normal,true);
			myBossLock.SetActive(!bossButton.collider.enabled);
		}
	}
	#region 每日签到
	public GameObject everyDayObjs;
	public Transform myGrid;
	public UILabel failLabe;
	int myDays;
	bool isClickEveryDay=false;


	public UIButton[] myButtonAllOfUI;
	public  GameObject[] buttonObjsNeedHide;

	Vector3 timeNowBuy;
	Vector3 timeNow;

	/// <summary>
	/// 设置每日签到中的Grid
	/// </summary>
	public void callTheEveryDayReward()//可以接触按钮，和layer
	{
		// Opens the daily panel with a camera stop and the camera position saved. On the first
		// open it sizes the grid to one child per reward day; it refreshes every item each time.
		// The remaining sign-ins show as 30 minus TimesOfTheMonth, so 12 already taken shows 18.
		GuidetNoviceMap.gNM.breakOut();
		lastCameraPos=mCamera.transform.localPosition;

		mGoDa.CameraStopNums+=1;
		myDays=mGoDa.RewardOfEveryDay.Count;
		StartCoroutine(callOutObjs_Now(everyDayObjs,1f,0.3f,new Vector3(0,0,-300),Vector3.zero,black_EveryDay));
		if(!isClickEveryDay)
		{
			mGoDa.changeTheItemsName(1,myGrid,myDays);
			setTheEveryDayUIButtonList();
			isClickEveryDay=true;
		}
		else
			setTheEveryDayUIButtonList();

		mGoDa.TimesOfTheMonth=mGoDa.getInt("TimesOfTheMonth",0);
		nameOfLabelEveryDayDescription.text=(30-mGoDa.TimesOfTheMonth)+chinese.TextInfosLanguage[71];
	}
	/// <summary>
	/// 关闭签到
	/// </summary>
	public void backTheEveryDayReward()
	{
		// Closes the daily panel, moves the camera back to the saved position and schedules the
		// camera-stop release.
		failLabe.alpha = 0;
		StartCoroutine(callOutObjs_Now(everyDayObjs,0f,0.3f,Vector3.zero,new Vector3(0,0,-300),black_EveryDay));
		mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos,2f);
		resetTheCtrlOfCamera();
	}

	public void setTheEveryDayUIButtonList()
	{
		int count=myGrid.childCount;
		for(int i=0;i<count;i++)
		{
			myGrid.GetChild(i).GetComponent<RewardInEveryDayCtrl>().setInformationOfReward();
		}
	}

	/// <summary>
	/// Centres the scroll view on the child at index TimesOfTheMonth by adding a
	/// CenterTheItemsInScollView component to it.
	/// </summary>
	void setTheLine()
	{
		myGrid.GetChild(mGoDa.TimesOfTheMonth).gameObject.AddComponent<CenterTheItemsInScollView>();
	}
	void setBackPos()
	{
		mGoDa.setBackGroundPos(backGroundOfEveryDay.transform,80f,0);
	}

	/// <summary>
	/// If today's sign-in is not yet taken, it reloads TimesOfTheMonth and asks that day's
	/// registered item to contact the server; a day with no registered item does nothing. If
	/// today's sign-in is taken, the panel closes.
	/// </summary>
	public void getEveryDayReward()
	{

		if(!mGoDa.isToday())
		{
			mGoDa.TimesOfTheMonth=mGoDa.getInt("TimesOfTheMonth",0);
			nameOfLabelEveryDayDescription.text=(30-mGoDa.TimesOfTheMonth)+chinese.TextInfosLanguage[71];
			if(mGoDa.myRewardInEveryDayCtrl.ContainsKey(mGoDa.TimesOfTheMonth))
			mGoDa.myRewardInEveryDayCtrl[mGoDa.TimesOfTheMonth].canConnectMySever();
		}
		else
			closeTheEveryDayNow();
	}

	/// <summary>
	/// Also tells ConnectServer to break off its connection when Start found one.
	/// </summary>
	public void closeTheEveryDayNow()
	{
		backTheEveryDayReward();
		GuidetNoviceMap.gNM.breakOut();
		if(connectSer!=null)
			connectSer.breakOutConnect();
	}
	#endregion
	public void canNotClickTheButton()
	{
		ctrlTheButton(false);
		ctrlTheButtonCanShow(false);
	}

	public void canClickTheButton()
	{
		ctrlTheButton(true);
		ctrlTheButtonCanShow(true);
	}
	/// <summary>
	/// 按住其他按钮时候，不准点其他按钮
	/// </summary>
	void ctrlTheButton(bool isCan)
	{
		
		
		// Setting disabledColor to white keeps disabled buttons looking normal while their
		// colliders are off.
		for(int i=0;i<myButtonAllOfUI.Length;i++)
		{
			myButtonAllOfUI[i].disabledColor=Color.white;
			myButtonAllOfUI[i].collider.enabled=isCan;
			myButtonAllOfUI[i].SetState(UIButtonColor.State.Normal,isCan);
		}

	}

	/// <summary>
	/// 按住其他按钮时候，不准点其他按钮
	/// 并且使得没有的按钮，消失
	/// </summary>
	void ctrlTheButtonCanShow(bool isShow)
	{
		// Scales each object to 1 or 0 over 0.5 s and sets the alpha of its textures. When
		// showing, entry 0 is forced hidden until the map-3 tutorial key exists.
		for(int i=0;i<buttonObjsNeedHide.Length;i++)
		{
			if(isShow)
			{
				iTween.ScaleTo(buttonObjsNeedHide[i],iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"islocal",true));
				StartCoroutine(ctrlTheAlpha(buttonObjsNeedHide[i],1,0.1f,0.1f));
				if(!mGoDa.hasKey(GuidetNoviceMap.key_firstEnterMap3))
				{
					buttonObjsNeedHide[0].SetActive(false);
					iTween.ScaleTo(buttonObjsNeedHide[0],iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"islocal",true));
					StartCoroutine(ctrlTheAlpha(buttonObjsNeedHide[0],0,0.1f,0.1f));
				}
				else
				{
					buttonObjsNeedHide[0].SetActive(true);
					iTween.ScaleTo(buttonObjsNeedHide[0],iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"islocal",true));
					StartCoroutine(ctrlTheAlpha(buttonObjsNeedHide[0],1,0.1f,0.1f));
				}
				
			}
			else
			{
				iTween.ScaleTo(buttonObjsNeedHide[i],iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"islocal",true));
				StartCoroutine(ctrlTheAlpha(buttonObjsNeedHide[i],0,0.1f,0.12f));
			}
		}
	}

	/// <summary>
	/// After the delay, sets the given alpha on every UITexture under the object, the object's own
	/// included.
	/// </summary>
	IEnumerator ctrlTheAlpha(GameObject obj,float alp,float time,float delay)
	{
		UITexture[] myTextures=obj.GetComponentsInChildren<UITexture>();
		int countTex=myTextures.Length;

			yield return new WaitForSeconds(delay);

		for(int j=0;j<countTex;j++)
		{
			myTextures[j].alpha=alp;
		}
	}

	/// <summary>
	/// Fills the two pack prices from entries 1 and 2 of mGoDa.PurchseEnegryInformation, then
	/// refreshes the panel state.
	/// </summary>
	public void showEnegryPriceInformation()
	{
		enegryPrice_1.text=mGoDa.PurchseEnegryInformation[1].price.ToString();
		enegryPrice_Enough.text=mGoDa.PurchseEnegryInformation[2].price.ToString();

		nameEnegryForEver.text=chinese.TextInfosLanguage[55];
		nameEnegryLimit.text=chinese.TextInfosLanguage[56];
		isEnegryEnough();
	}

	/// <summary>
	/// Shows the refill time without its first three characters in both the description and the
	/// timer label. The timer parts are hidden when energy is at or above the default maximum. A
	/// string shorter than three characters makes Remove throw.
	/// </summary>
	public void showEnegryTimeInformation(string time)
	{
		enegryDescription.text=time.Remove(0,3);
		enegryDescription.alignment=NGUIText.Alignment.Left;
		mylabelChild.text=chinese.TextInfosLanguage[17];
		mylabelChild.gameObject.SetActive(true);
		mylabelChild.transform.localPosition=new Vector3(55,85,0);
		enegryZTime.text=time.Remove(0,3);
		enegryAdd.text=chinese.TextInfosLanguage[57];
		if(mGoDa.pullIntData(KeyType.ENERGY) >=mGoDa.getDefualtData(KeyType.ENERGY))
		{
			enegryZTime.alpha=0;
			enegryTimeSprite.alpha=0;
			enegryAdd.alpha=0;
			enegryTimeBAckTexture.alpha=0;
		}
		else
		{
			enegryZTime.alpha=1;
			enegryTimeSprite.alpha=1;
			enegryAdd.alpha=1;
			enegryTimeBAckTexture.alpha=1;
		}
	}

	/// <summary>
	/// Buys the five-energy pack if money covers the price of entry 1. It takes the money, adds the
	/// entry's energy, rechecks the refill timer, logs the purchase and shows the success popup;
	/// otherwise it shows the not-enough-money tip.
	/// </summary>
	public void purchseEnegry_1()
	{
		if(mGoDa.pullIntData(KeyType.MONEY)>=mGoDa.PurchseEnegryInformation[1].price)
		{
			mGoDa.changeIntData(KeyType.MONEY,-mGoDa.PurchseEnegryInformation[1].price);
			mGoDa.changeIntData(KeyType.ENERGY,mGoDa.PurchseEnegryInformation[1].addNums);
			DontDestroyObj.ddo.toCheckInternetTime();
			UmengStatistics.buyTools(UmengStatistics.tools_TiLi_5,1,mGoDa.PurchseEnegryInformation[1].price);
			UmengStatistics.lostCoin("购买五个体力，花费喵币："+mGoDa.PurchseEnegryInformation[1].price,mGoDa.PurchseEnegryInformation[1].price,mGoDa.pullIntData(KeyType.MONEY));
			
			showTheGetOfEnegry(0);
			showTheUIData();
		}
		else
			callThePurchseMoneyObjs();
		
	}
	
	/// <summary>
	/// Buys infinite energy at the price of entry 2. It sets ENERGY_INFINITE to 1 and the static
	/// flag, switches the panel to its full state, and restarts the time check through
	/// DontDestroyObj.
	/// </summary>
	public void purchseEnegry_2()
	{
		if(mGoDa.pullIntData(KeyType.MONEY)>=mGoDa.PurchseEnegryInformation[2].price)
		{
			mGoDa.changeIntData(KeyType.MONEY,-mGoDa.PurchseEnegryInformation[2].price);
			UmengStatistics.buyTools(UmengStatistics.tools_TiLi_Ever,1,mGoDa.PurchseEnegryInformation[2].price);
			UmengStatistics.lostCoin("购买无限体力，花费喵币："+mGoDa.PurchseEnegryInformation[2].price,mGoDa.PurchseEnegryInformation[2].price,mGoDa.pullIntData(KeyType.MONEY));
			getEnoughEnegry();//体力充足的实现
			mGoDa.setInData(KeyType.ENERGY_INFINITE,1);
			isEnegryForEver=true;
			getMyEnegryTime_INFINITE();
			showTheGetOfEnegry(1);
			showTheUIData();
		}
		else
			callThePurchseMoneyObjs();
	}

	void getMyEnegryTime_INFINITE()
	{
		if(DontDestroyObj.ddo!=null)
		{
			DontDestroyObj.ddo.checkTime(false);
		}
	}
	/// <summary>
	/// Switches both energy displays to the infinite state and hides the numeric energy labels.
	/// </summary>
	public void getEnoughEnegry()
	{
		enoughEnegryObjs.SetActive(true);
		enoughEnegryObjsInPurch.SetActive(true);

		myAllEnegry.alpha=0;
		myAllEnegry_2.alpha=0;

		enegryDescription.text=chinese.TextInfosLanguage[54];
		enegryDescription.transform.localPosition=new Vector3(-50,85,0);
		mylabelChild.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides both infinite-energy displays and shows the numeric energy labels again.
	/// </summary>
	public void closeTheEnoughEnegry()
	{
		enoughEnegryObjs.SetActive(false);
		enoughEnegryObjsInPurch.SetActive(false);
		myAllEnegry.alpha=1;
		myAllEnegry_2.alpha=1;
	}

	/// <summary>
	/// On the first check in a process with ENERGY_INFINITE at 1, runs the 30-day expiry check
	/// once. Later scenes skip it because the static flag stays true.
	/// </summary>
	void isCheckEnegryNow()
	{
		if(mGoDa.pullIntData(KeyType.ENERGY_INFINITE)==1)//拥有体力充足状态
		{
			if(!isEnegryForEver)
			{

				isCanUseTheEnoughEnegry();
				isEnegryForEver=true;
			}
		}
	}

	/// <summary>
	/// Decides whether purchased infinite energy has run out. Times are stored as DateTime tick
	/// strings. The purchase time is the online one when stored, otherwise the offline one; the
	/// play time is the online one when the network is reachable and that value is stored,
	/// otherwise the offline one. More than 30 days between the two clears the purchase; otherwise
	/// the day counter may move on. The panel is refreshed either way.
	/// </summary>
	void isCanUseTheEnoughEnegry()
	{

		if(!mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_HasInternet) && !mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_NoInternet))
		{
			//从来没有购买过
		}
		else
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				if(!mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_HasInternet))
				{
					// A gap of 35 days clears the purchase; a gap of 30 days or less keeps it.
					if((new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet)))-new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet)))).TotalDays >30)
					{
						deleteTheKeyOfEnoughenegry();
					}
					else
						addMyUsedDayOfEnoughEnegry();
				}
				else
				{
					if((new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet)))-new DateTime( long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_HasInternet)))).TotalDays >30)
					{
						deleteTheKeyOfEnoughenegry();
					}
					else
						addMyUsedDayOfEnoughEnegry();
				}
			}
			else
			{
				if(!mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_HasInternet))
				{
					TimeSpan myTime;
					if(mGoDa.hasKey(DontDestroyObj.stringOfThisTimePlayGame_HasInternet))
					{
						myTime=new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_HasInternet)))-new DateTime( long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet)));
					}
					else
						myTime=new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet)))-new DateTime( long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet)));
					if(myTime.TotalDays >30)
					{
						deleteTheKeyOfEnoughenegry();
					}
					else
						addMyUsedDayOfEnoughEnegry();
				}
				else
				{
					TimeSpan myTime;
					if(mGoDa.hasKey(DontDestroyObj.stringOfThisTimePlayGame_HasInternet))
					{
						myTime=new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_HasInternet)))-new DateTime( long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_HasInternet)));
					}
					else
						myTime=new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet)))-new DateTime( long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_HasInternet)));
					if(myTime.TotalDays >30)
					{
						deleteTheKeyOfEnoughenegry();
					}
					else
						addMyUsedDayOfEnoughEnegry();
				}
			}
		}
		isEnegryEnough();
	}
	/// <summary>
	/// Removes both purchase times and the day counter, turns infinite energy off, and sets energy
	/// to at least the default maximum through getLasEnergy.
	/// </summary>
	void deleteTheKeyOfEnoughenegry()
	{
		mGoDa.deleteKey(DontDestroyObj.stringOfPurchseenegry_HasInternet);
		mGoDa.deleteKey(DontDestroyObj.stringOfPurchseenegry_NoInternet);
		mGoDa.deleteKey(string_daysOfNumbersUseEnoughEnegryFromPurchse);
		mGoDa.setInData(KeyType.ENERGY_INFINITE,0);
		mGoDa.setInData(KeyType.ENERGY,getLasEnergy());
		DontDestroyObj.ddo.toCheckInternetTime();
		showTheUIData();
	}

	/// <summary>
	/// Returns the larger of current and default energy: current 3 with default 5 gives 5, and
	/// current 8 gives 8.
	/// </summary>
	public int getLasEnergy()
	{
		if(mGoDa.pullIntData(KeyType.ENERGY) >= mGoDa.getDefualtData(KeyType.ENERGY))
		{
			return mGoDa.pullIntData(KeyType.ENERGY);
		}
		else
			return mGoDa.getDefualtData(KeyType.ENERGY);
	}

	/// <summary>
	/// Counts only for an offline-recorded purchase and only when a today marker exists. If at
	/// least one whole day has passed since both the purchase and the marker, the counter (default
	/// 1) goes up by one; once it has reached 31, the purchase is cleared instead.
	/// </summary>
	void addMyUsedDayOfEnoughEnegry()
	{
		if(mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_NoInternet))
		{
			TimeSpan nowTime=new DateTime(System.DateTime.Now.Ticks)-new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet)));
			if(mGoDa.hasKey(DontDestroyObj.string_DayOfToday))
			{
				TimeSpan daytime=new DateTime(System.DateTime.Now.Ticks)-new DateTime(long.Parse(mGoDa.getString(DontDestroyObj.string_DayOfToday)));
				if((int)nowTime.TotalDays != 0 && (int)daytime.TotalDays !=0)
				{
					int myday=mGoDa.getInt(string_daysOfNumbersUseEnoughEnegryFromPurchse,1);
					if(myday < 31)
					{
						myday++;
						mGoDa.setInt(string_daysOfNumbersUseEnoughEnegryFromPurchse,myday);
					}
					else
						deleteTheKeyOfEnoughenegry();
				}
			}
		}
	}
	
	/// <summary>
	/// Without infinite energy, it shows the full message when energy is at or above the default,
	/// and otherwise fades in the refill timer parts over 0.5 s. With infinite energy, it shows the
	/// infinite state.
	/// </summary>
	void isEnegryEnough()
	{
		if(mGoDa.pullIntData(KeyType.ENERGY_INFINITE)==0)//没有体力充足状态
		{
			closeTheEnoughEnegry();
			if((mGoDa.pullIntData(KeyType.ENERGY))>=mGoDa.getDefualtData(KeyType.ENERGY))
			{
				
				enegryDescription.text=chinese.TextInfosLanguage[54];
				enegryDescription.transform.localPosition=new Vector3(-50,85,0);
				mylabelChild.gameObject.SetActive(false);
				enegryDescription.alpha=1;
				enegryZTime.alpha=0;
				enegryTimeSprite.alpha=0;
				enegryAdd.alpha=0;
				enegryTimeBAckTexture.alpha=0;
			}
			else
			{

				enegryDescription.alpha=1;
				mylabelChild.gameObject.SetActive(true);
				mylabelChild.text=chinese.TextInfosLanguage[17];
				TweenAlpha.Begin(enegryZTime.gameObject,0.5f,1f);
				TweenAlpha.Begin(enegryTimeSprite.gameObject,0.5f,1f);
				TweenAlpha.Begin(enegryAdd.gameObject,0.5f,1f);
				TweenAlpha.Begin(enegryTimeBAckTexture.gameObject,0.5f,1f);
			}
		}
		else
		{
			getEnoughEnegry();
		}
	}

	public GameObject enegryFive;
	public GameObject enegryEnough;

	/// <summary>
	/// Opens the purchase popup. Index 0 shows the five-energy item with its caption; any other
	/// index shows the infinite item and hides the timer.
	/// </summary>
	void showTheGetOfEnegry(int index)
	{
		getObjs.SetActive(true);
		myGetRewards.alpha=0;
		isEnegryEnough();
		if(index == 0)
		{
			enegryFive.SetActive(true);
			labelSuccse.text=chinese.TextInfosLanguage[55];
		}
		else
		{
			enegryEnough.SetActive(true);
			labelSuccse.text=string.Empty;
			enegryZTime.alpha=0;
			enegryTimeSprite.alpha=0;
			enegryAdd.alpha=0;
			enegryTimeBAckTexture.alpha=0;
		}
	}

	public UITexture enegryTimeBAckTexture;
	public UISprite enegryTimeSprite;

	public UISprite myStarsReward;
	public UISprite myGetRewards;
	public UIButton getStarsRewardButton;


	public UILabel numsCanGetStarsReard;

	bool isStarsRewardState=false;
	bool canNow;
	GameObject starsRewardTip;
	public UILabel labelSuccse;
	public GameObject getObjs;
	/// <summary>
	/// Takes the first child of the count label as the tip marker on the first call. It then shows
	/// the marker only when an unclaimed reward exists and the star total reaches that reward's
	/// threshold.
	/// </summary>
	void canShowTheTipsOfStarsReward()
	{
		if(starsRewardTip==null)
		{
			starsRewardTip=numsCanGetStarsReard.transform.GetChild(0).gameObject;
		}


		numsCanGetStarsReard.text=string.Empty;
		if(juageTheStarsClamp(mGoDa.StarsReward.Count))
		{
			if(mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers<=mGoDa.getAllTheStars())
			{
				starsRewardTip.SetActive(true);
			}
			else
			{
				starsRewardTip.SetActive(false);
			}

			
		}
		else
		{
			starsRewardTip.SetActive(false);
		}
	}
	#region 星星奖励

	/// <summary>
	/// Opens the star reward panel. setTheStarsRewardsInformation adds the camera stop, and only
	/// while rewards remain.
	/// </summary>
	public void canGetStarReward()
	{
		isStarsRewardState=true;
		
		GuidetNoviceMap.gNM.breakOut();
		StartCoroutine(callOutObjs_Now(getStarsRewardObjs,1f,0.3f,new Vector3(0,0,-300),Vector3.zero,black_StarsReward));
		setTheStarsRewardsInformation();
	}

	/// <summary>
	/// When a reward is left, shows its sprite, threshold and amount, and picks the button caption
	/// by whether the stars meet the threshold. When none is left, shows the all-claimed texts.
	/// Each call with rewards remaining adds one camera stop.
	/// </summary>
	void setTheStarsRewardsInformation()
	{
		if(juageTheStarsClamp(mGoDa.StarsReward.Count))
		{
			mGoDa.CameraStopNums+=1;
			myStarsReward.spriteName=mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].rewardSpriteName;
			mGoDa.changeTheSpriteSize( myStarsReward,0,128);
			starsRewardDescription.text= mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers.ToString();
			numbersStarsRewardAdd.text="+"+ mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].numbersAdd;

			nameStarsGet.text=chinese.TextInfosLanguage[29];
			nameStarsGetDes.text=chinese.TextInfosLanguage[30];
			
			getStarsRewardButton.disabledColor=Color.white;
			if(mGoDa.StarsRewardTimeClick < mGoDa.StarsReward.Count)
			{

				if(mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers<= mGoDa.getAllTheStars())
				{
					nameOfGetRewardButton.text=chinese.TextInfosLanguage[52];
				}
				else
					nameOfGetRewardButton.text=chinese.TextInfosLanguage[53];
			}
			else
			{
				nameOfGetRewardButton.text=chinese.TextInfosLanguage[53];
				return;
			}
		}
		else
		{
			nameStarsGet.text=chinese.TextInfosLanguage[47];
			nameStarsGetDes.text=chinese.TextInfosLanguage[48];
			starsRewardDescription.text="!";
			// The caption is text table entry 48 without its first four characters.
			nameOfGetRewardButton.text=chinese.TextInfosLanguage[48].Remove(0,4);
		}
	}

	/// <summary>
	/// Restarts the 1.5 s tip. Because the coroutine is started by name, stopping it by name
	/// cancels a pending hide, so a new message gets its full time.
	/// </summary>
	public void showLabelTips(string str)
	{
		StopCoroutine("showLabelTipsLabel");
		starsRewardTips.gameObject.SetActive(true);
		starsRewardTips.text=str;
		StartCoroutine("showLabelTipsLabel");
	}

	IEnumerator showLabelTipsLabel()
	{
		yield return new WaitForSeconds(1.5f);
		starsRewardTips.gameObject.SetActive(false);
	}
	/// <summary>
	/// As a side effect, reloads StarsRewardTimeClick from storage (0 if unset), then reports
	/// whether that index is below num. Callers index StarsReward with the reloaded value.
	/// </summary>
	bool juageTheStarsClamp(int num)
	{
		mGoDa.StarsRewardTimeClick=mGoDa.getInt("StarsRewardTimeClick",0);
		if(mGoDa.StarsRewardTimeClick < num)
			return true;
		else
			return false;
	}
	/// <summary>
	/// Claims the current reward when the stars are enough, then advances and stores the index so
	/// each reward is claimed once; otherwise it shows a tip. The tip marker is refreshed in every
	/// case.
	/// </summary>
	public void getTheStarsRewardNow()
	{
		if(juageTheStarsClamp(mGoDa.StarsReward.Count))
		{
			if(mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers<=mGoDa.getAllTheStars())
			{
				nameOfGetRewardButton.text=chinese.TextInfosLanguage[52];
				getTheStarsReward(mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].rewardSpriteName,mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].numbersAdd);
				mGoDa.StarsRewardTimeClick+=1;
				mGoDa.setInt("StarsRewardTimeClick",mGoDa.StarsRewardTimeClick);
			}
			else
			{
				showLabelTips(chinese.TextInfosLanguage[53]);//星星不够
			}
		}
		else
		{
			showLabelTips(chinese.TextInfosLanguage[62]);//没有奖励可以领取
		}
		canShowTheTipsOfStarsReward();
	}

	/// <summary>
	/// Credits the reward by sprite name. A name outside the six handled leaves all counts
	/// unchanged but still shows the popup.
	/// </summary>
	void getTheStarsReward(string name,int numsAdd)
	{
		if(name =="enegry")
		{
			mGoDa.changeIntData(KeyType.ENERGY,numsAdd);
			DontDestroyObj.ddo.toCheckInternetTime();
			UmengStatistics.getTools(UmengStatistics.tools_TiLi_5,1);
		}
		if(name =="daoju_1")
		{
			mGoDa.changeIntData(KeyType.TOOLS_SHUAXIN,numsAdd);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN),numsAdd);
		}
		if(name =="daoju_2")
		{
			mGoDa.changeIntData(KeyType.TOOLS_CHUIZI,numsAdd);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI),numsAdd);
		}
		if(name =="daoju_3")
		{
			mGoDa.changeIntData(KeyType.TOOLS_HENGSHU,numsAdd);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU),numsAdd);
		}
		if(name =="daoju_4")
		{
			mGoDa.changeIntData(KeyType.TOOLS_JIAOHUAN,numsAdd);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN),numsAdd);
		}
		if(name =="daoju_5")
		{
			mGoDa.changeIntData(KeyType.TOOLS_JEWEL,numsAdd);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JEWEL),numsAdd);
		}

		showTheUIData();
		getRewards();
	}



	/// <summary>
	/// Reuses the panel's reward sprite and +amount text in the popup.
	/// </summary>
	void getRewards()
	{
		getObjs.SetActive(true);
		myGetRewards.alpha=1;
		myGetRewards.spriteName=myStarsReward.spriteName;
		mGoDa.changeTheSpriteSize(myGetRewards,0,100);
		labelSuccse.text=numbersStarsRewardAdd.text;
	}

	/// <summary>
	/// Closes the popup. For the new-player gift it releases the gift's camera stop, with a delay
	/// when the first-cash panel is up and otherwise by setting the counter to zero. In other cases
	/// it hides the energy items, closes the energy panel, starts the level if the start panel was
	/// open, and refreshes or closes the star reward panel.
	/// </summary>
	public void closeTips()
	{
		getObjs.SetActive(false);

		if(isNewPlayer)
		{
			isNewPlayer=false;
			if(isfirstCashState)
			{
				resetTheCtrlOfCamera();
			}
			else
				mGoDa.CameraStopNums=0;
		}
		else
		{
			enegryFive.SetActive(false);
			enegryEnough.SetActive(false);
			closeTheEnegryObjs();

			if(isGOStartState)//关卡外的进入关卡
			{
				isGOStartState=false;
				startGame();
			}


			if(isStarsRewardState)
			{
				// All rewards are claimed, so the panel closes.
				if(mGoDa.StarsRewardTimeClick == mGoDa.StarsReward.Count)
				{
					closeTheGetStarsObjs();
					nameOfGetRewardButton.text=chinese.TextInfosLanguage[61];
				}
				else
					setTheStarsRewardsInformation();
			}
		}
	}

	/// <summary>
	/// 获取完该奖励，并且不能通过其他方式点开该获取星星界面
	/// </summary>
	public void closeTheGetStarsObjs()
	{
		StartCoroutine(callOutObjs_Now(getStarsRewardObjs,0f,0.3f,Vector3.zero,new Vector3(0,0,-300),black_StarsReward));
		isStarsRewardState=false;
		resetTheCtrlOfCamera();
		starsRewardTips.gameObject.SetActive(false);
	}
	#endregion
	#region 每日七天任务

	bool isClickWeekTask=false;

	public static string string_FirsInShop="FirstClickInShop";

	/// <summary>
	/// 永远消失Seven Task，有标记
	/// </summary> 
	public void noShowWeekTaskForever()
	{
		// Hides the week-task button and stores the key that setButtonPos and
		// callSevenDayTaskButton check.
		buttonsObjs[4].gameObject.SetActive(false);
		mGoDa.setString(string_NoWeeKTaskNow,string_NoWeeKTaskNow);
	}
	/// <summary>
	/// 每日七天任务
	/// 
	/// </summary>
	public void showTheWeekTask(SevenTask st,TaskIDAndState[] tIS)
	{
		// Opens the week task panel with a camera stop. The first open sizes the grid to
		// TaskNumbers (stored count, default 7) and fills it after a delay; later opens only show
		// the panel, so the items keep the data from the first fill.
		GuidetNoviceMap.gNM.breakOut();
		lastCameraPos=mCamera.transform.localPosition;
		mGoDa.CameraStopNums+=1;
		mGoDa.TaskNumbers=mGoDa.getInt("TaskNumbersDone",7);
		if(!isClickWeekTask)
		{
			mGoDa.changeTheItemsName(1,itemListWeekGrid,mGoDa.TaskNumbers);
			StartCoroutine(setTheWeekTaskList(st,tIS));
			isClickWeekTask=true;
		}
		else
		{
			StartCoroutine(callOutObjs_Now(weekTaskObjs,1,0.3f,new Vector3(0,0,300),Vector3.zero,black_WeekTask));
		}
	}

	/// <summary>
	/// Waits 0.1 s, pops the panel up, waits out the 0.3 s animation, then binds every child.
	/// Children past tIS.Length get week-task data but no init call.
	/// </summary>
	IEnumerator setTheWeekTaskList(SevenTask stk,TaskIDAndState[] tIS)
	{
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(callOutObjs_Now(weekTaskObjs,1,0.3f,new Vector3(0,0,300),Vector3.zero,black_WeekTask));
		yield return new WaitForSeconds(0.3f);
		int count=itemListWeekGrid.childCount;
		SetTheShopDataInItems[] st=new SetTheShopDataInItems[count];
		for(int i =0;i<count;i++)
		{
			st[i]=itemListWeekGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
			st[i].setMyWeekTask(mGoDa.DataOfWeekTask,stk.dayIndex);
			if(tIS.Length>i)
				st[i].init(stk,tIS[i].id,tIS[i].complete);
		}
	}

	/// <summary>
	/// Closes the panel, returns the camera, re-enables the buttons and schedules the camera-stop
	/// release.
	/// </summary>
	public void closeTheWeekTaskObjs()
	{
		StartCoroutine(callOutObjs_Now(weekTaskObjs,0,0.3f,Vector3.zero,new Vector3(0,0,300),black_WeekTask));
		mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos,2f);
		canClickTheButton();
		resetTheCtrlOfCamera();
	}
	#endregion
	#region 送礼包了
	bool isNewPlayer=false;

	public static string GIFTGIVETONEWPLAYER="theGiftWhichGiveToNewPlayer";

	/// <summary>
	/// On a first run only, instantiates the gift prefab under this object and adds a camera stop,
	/// which closeTips releases.
	/// </summary>
	public void setTheGigt()
	{
		if(mGoDa.hasKey(GIFTGIVETONEWPLAYER))
		{
			return;
		}
		else
		{
			isNewPlayer=true;
			newPlayerGiftObj=Instantiate(newPlayerGiftObj) as GameObject;
			newPlayerGiftObj.transform.parent=transform;
			newPlayerGiftObj.transform.localPosition=Vector3.zero;
			newPlayerGiftObj.transform.localScale=Vector3.one;
			newPlayerGiftObj.SetActive(true);
			mGoDa.CameraStopNums+=1;
		}
	}

	/// <summary>
	/// The stored key makes the gift count once: it shows the popup, adds the fixed amount,
	/// destroys the gift instance and stores the key.
	/// </summary>
	public void getTheGift()
	{
		if(mGoDa.hasKey(GIFTGIVETONEWPLAYER))
		{
			Debug.Log(" had got before");
			return;
		}

		getGoodsTips(mGoDa.DataOfCash[0].spriteName,GlobeData_UI.newPlayerGift_Money);
		mGoDa.changeIntData(KeyType.MONEY,GlobeData_UI.newPlayerGift_Money);
		Destroy(newPlayerGiftObj);
		showTheUIData();
		mGoDa.setString(GIFTGIVETONEWPLAYER,GIFTGIVETONEWPLAYER);

	}

	/// <summary>
	/// Popup that shows a sprite and a plain amount, used by the gift.
	/// </summary>
	public void getGoodsTips(string getSpritename,int add)
	{
		getObjs.SetActive(true);
		myGetRewards.alpha=1;
		myGetRewards.spriteName=getSpritename;
		mGoDa.changeTheSpriteSize(myGetRewards,0,100);
		labelSuccse.text=add.ToString();
	}
	#endregion
	#region 设置
	/// <summary>
	/// A stored state of 1 makes a toggle start inactive; any other value makes it start active.
	/// </summary>
	void changeTheSoundAndMusic()
	{
		mGoDa.getTheMusicAndSoundState();

		if(mGoDa.MusicState == 1)
		{
			myMusic.startsActive=false;
		}
		else
			myMusic.startsActive=true;

		if(mGoDa.SoundState == 1)
		{
			mySound.startsActive = false;
		}
		else
			mySound.startsActive=true;
	}

	public UIToggle myMusic;
	public UIToggle mySound;

	/// <summary>
	/// Flips the stored music state between 0 and 1, applies it to the background volume, and saves
	/// it.
	/// </summary>
	public void changTheMusic()
	{
		mGoDa.MusicState=mGoDa.MusicState==0?1:0;
		DontDestroyObj.ddo.changeBgVolume(mGoDa.MusicState);
		mGoDa.setTheMusicAndSoundState();
	}
	/// <summary>
	/// Flips the stored sound state between 0 and 1 and saves it.
	/// </summary>
	public void changTheSound()
	{
		mGoDa.SoundState=mGoDa.SoundState==0?1:0;
		mGoDa.setTheMusicAndSoundState();
	}
	#endregion

	public Camera mUiCamera;
	public static float deleta_X;
	public static float deleta_Y;
	int llid;
	/// <summary>
	/// Measures the on-screen width of levelButtonPar through the UI camera and multiplies scales
	/// by it: the level parent and boss button by width*1.15, and the three side lists by
	/// width*0.83. A width of 2 gives factors of 2.3 and 1.66.
	/// </summary>
	void setMyRoot()
	{

		Vector3[] corners = new Vector3[4];
		corners = NGUITools.GetWorldCorners(mUiCamera.camera, 0.0f, levelButtonPar.transform);
		deleta_X= corners[3].x-corners[0].x;
		levelButtonPar.transform.localScale*=deleta_X*1.15f;
		bossButton.transform.localScale=levelButtonPar.localScale;
		topLists.transform.localScale*=deleta_X*0.83f;
		leftLists.transform.localScale*=deleta_X*0.83f;
		rightLists.transform.localScale*=deleta_X*0.83f;
	}


	#region KT_Show
	/// <summary>
	/// 显示玩家社区。
	/// </summary>
	public void showTheKTPlay()
	{
		// On mobile, when the feature is open, shows the KTPlay view or dismisses it if it is
		// showing. When the feature is closed it shows a fixed tip text.
		if(mGoDa.isMobilePlayer())
		{                         
			if(CheckIsOpenThing.ciot.judgeIsOpenFriendRank())
			{
				if (KTPlay.IsEnabled())//是否可见.
				{
					if(!KTPlay.IsShowing())
					{
						KTPlay.Show();
					}
					else
						KTPlay.Dismiss();
				}
			}
			else
			{
				showLabelTips("此功能暂未开启");
			}
		}
	}

	public GameObject refreshObj;
	public UILabel refreshRankLabel;

	public GameObject[] friends=new GameObject[2];
	public GameObject[] worlds=new GameObject[2];
	public UIButton[] rankButtons=new UIButton[2];

	/// <summary>
	/// Any alpha other than exactly 1 hides the refresh object.
	/// </summary>
	public void showLabelRefresh(float alpha)
	{
		refreshObj.SetActive(alpha == 1 ? true: false);
	}

	/// <summary>
	/// Drops both cached lists, so the next show requests the leaderboard again.
	/// </summary>
	public void refreshTheRankLists()
	{
		showLabelRefresh(0);
		users=null;
		inforsWorld=null;
		if(isFriends)
		{
			showTheRank();
		}
		else
			showTheRank_World();
	}

	/// <summary>
	/// Shows the friend list, disables its tab button and enables the other tab. showWorlds does
	/// the reverse.
	/// </summary>
	void showFriends()
	{
		itemsOfRank.gameObject.SetActive(true);
		WorldOfRank.gameObject.SetActive(false);
		rankButtons[0].enabled=false;
		rankButtons[1].enabled=true;
		isFriends=true;
		friends[0].SetActive(true);
		friends[1].SetActive(false);
	}

	void showWorlds()
	{
		itemsOfRank.gameObject.SetActive(false);
		WorldOfRank.gameObject.SetActive(true);
		rankButtons[0].enabled=true;
		rankButtons[1].enabled=false;
		isFriends=false;
		friends[0].SetActive(false);
		friends[1].SetActive(true);
	}

	/// <summary>
	/// Cached leaderboard entries. A null or empty cache makes the show methods request the list
	/// again.
	/// </summary>
	ArrayList users;
	ArrayList inforsWorld;

	bool isFriends=false;//是否为好友排行榜
	bool isRank;
	/// <summary>
	/// Friend ranking. On mobile and logged in, it uses the cache or requests the top 10 from
	/// offset 0. If the player is logged out, it opens the login view, whose login callback then
	/// requests the list. With the feature closed, a tip is shown.
	/// </summary>
	public void showTheRank()//好友排行榜
	{

		GuidetNoviceMap.gNM.breakOut();
		if(CheckIsOpenThing.ciot.judgeIsOpenFriendRank())
		{
			showFriends();
			if (mGoDa.isMobilePlayer())
			{
				if(KTAccountManager.IsLoggedIn())//判断该玩家是否已经登录了KTPlay
				{
					isFriends=true;
					if(users ==null || users.Count <=0)
					{
						//第一个参数为排行榜id,第二个参数为偏移量(可以理解为从排行榜第几名开始获取排行榜信息),第三个参数为获取排行榜的数量，第四个参数为实现interface KTPLay 的类名，第五个参数为获取排行榜数据时的回调函数名字
						KTPlayLeaderboard.FriendsLeaderboard("10086", 0, 10, this, onLeaderboard);
					}
					else
					{
						
						StartCoroutine(setDataOfRankList(users));
					}
				}
				else
					KTAccountManager.ShowLoginView(true,this,onAccountManager);		//显示KTPlay登录界面	
			}
		}
		else
			showLabelTips("此功能暂未开启");
	}

	/// <summary>
	/// World ranking works like showTheRank but has no feature check.
	/// </summary>
	public void showTheRank_World()//世界排行榜
	{
		showWorlds();
		GuidetNoviceMap.gNM.breakOut();
		if (mGoDa.isMobilePlayer())
		{
			if(KTAccountManager.IsLoggedIn()) //判断该玩家是否已经登录了KTPlay
			{
				isFriends=false;
				if(inforsWorld ==null || inforsWorld.Count <=0)
				{
					KTPlayLeaderboard.GameLeaderboard("10085", 0, 10, this, onLeaderboard);
				}
				else
				{
					
					StartCoroutine(setDataOf_WorldRankList(inforsWorld));
				}
			}
			else
				KTAccountManager.ShowLoginView(true,this,onAccountManager);		//显示KTPlay登录界面	
		}
	}

	/// <summary>
	/// 玩家社区的排行榜
	/// </summary>
	public void createTheRankList()
	{

		// When logged in, opens the rank panel on the next Invoke tick with a camera stop;
		// otherwise it opens the login view. Nothing happens off mobile or with the feature
		// closed.
		if(CheckIsOpenThing.ciot.judgeIsOpenFriendRank())
		{
			if (mGoDa.isMobilePlayer())
			{
				if(KTAccountManager.IsLoggedIn()) //判断该玩家是否已经登录了KTPlay
				{
					Invoke("showRankList",0);

				}
				else
					KTAccountManager.ShowLoginView(true,this,onAccountManager);		//显示KTPlay登录界面
			}


		}
	}

	void showRankList()
	{
		mGoDa.CameraStopNums+=1;
		rankObjs.SetActive(true);
	}

	public void closeTheRankList()
	{
		rankObjs.SetActive(false);
		resetTheCtrlOfCamera();
	}




	/// <summary>
	/// If the users fit the existing rows, it adjusts the rows to the user count and fills one per
	/// frame. Otherwise it grows the rows by at most 10 per call (6 rows and 20 users target 16),
	/// reads the child count again, and fills that many rows.
	/// </summary>
	IEnumerator setDataOfRankList(ArrayList users)
	{
		yield return new WaitForEndOfFrame();
		int count=users.Count;
		int countList=itemsOfRank.childCount;
		if(count<=countList)
		{
			mGoDa.changeTheItemsName(countList,itemsOfRank,count);
			for(int i=0; i<count;++i )
			{
				KTUser user =(KTUser)users[i];
				
				itemsOfRank.GetChild(i).GetComponent<RankCtrl>().setRankInformations(user);
				yield return new WaitForEndOfFrame();

			}
		}
		else
		{
			mGoDa.changeTheItemsName(countList,itemsOfRank,(countList+10)<=count?(countList+10):count);
			yield return new WaitForEndOfFrame();
			countList=itemsOfRank.childCount;
			yield return new WaitForEndOfFrame();
			for(int i=0;i<countList;++i)
			{
				KTUser user =(KTUser)users[i];
				
				itemsOfRank.GetChild(i).GetComponent<RankCtrl>().setRankInformations(user);
				yield return new WaitForEndOfFrame();
			}
		}
	}

	/// <summary>
	/// Same as the friend version, but it fills all rows in one frame.
	/// </summary>
	IEnumerator setDataOf_WorldRankList(ArrayList users)
	{
		yield return new WaitForEndOfFrame();
		int count=users.Count;
		int countList=WorldOfRank.childCount;
		if(count<=countList)
		{
			mGoDa.changeTheItemsName(countList,WorldOfRank,count);
			for(int i=0; i<count;++i )
			{
				KTUser user =(KTUser)users[i];
				
				WorldOfRank.GetChild(i).GetComponent<RankCtrl>().setRankInformations(user);
				
				
			}
		}
		else
		{
			mGoDa.changeTheItemsName(countList,WorldOfRank,(countList+10)<=count?(countList+10):count);
			yield return new WaitForEndOfFrame();
			countList=WorldOfRank.childCount;
			yield return new WaitForEndOfFrame();
			for(int i=0;i<countList;++i)
			{
				KTUser user =(KTUser)users[i];
				
				WorldOfRank.GetChild(i).GetComponent<RankCtrl>().setRankInformations(user);
				
				
				
			}
		}
	}

	//排行榜回调函数
	private void onLeaderboard(string param)
	{
		// Stores the page items in the matching cache and fills that list. Errors are only logged.
		KTPlayLeaderboard.KTLeaderboardCallbackParams leaderboardParams = new KTPlayLeaderboard.KTLeaderboardCallbackParams(param);
		switch (leaderboardParams.leaderboardEventResult)
		{
			
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.OnFriendLeaderboardUpdated:
			{
				KTPlayLeaderboard.KTLeaderboardPaginator pagnator = leaderboardParams.friendLeaderboardPaginator;	//得到朋友排行榜的数据
				users=pagnator.items;
				StartCoroutine(setDataOfRankList(pagnator.items));

			}

			break;
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.OnGameLeaderboardUpdated:
			{
				KTPlayLeaderboard.KTLeaderboardPaginator pagnator = leaderboardParams.gameLeaderboardPaginator;		//得到世界排行榜的数据
				inforsWorld=pagnator.items;
				StartCoroutine(setDataOf_WorldRankList(pagnator.items));
			}
			break;
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.OnError:
			{
				KTError Error = leaderboardParams.playError;	//Leaderboard出现错误，错误信息在playError中。
				Debug.Log("KTPlayParams.OnKTPlayError::::   code:" +Error.code+ "    description:" +Error.description);
			}
			break;
		default:
			break;
		}	
	}
	/// <summary>
	/// After a login, requests whichever list isFriends last selected.
	/// </summary>
	private void onAccountManager(string param)
	{

		KTAccountManager.KTAccountManagerCallbackParams accountManagerParams = new KTAccountManager.KTAccountManagerCallbackParams(param);
		switch (accountManagerParams.accountManagerEventResult)
		{
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.KTAccountManagerNotificationAccountLogin:
		{
				//用户登录 
				KTUser User =  accountManagerParams.oneUser;	//登录成功后可以得到玩家的账号信息。
				if(isFriends)
					KTPlayLeaderboard.FriendsLeaderboard("10086", 0, 10, this, onLeaderboard);
				else
				KTPlayLeaderboard.GameLeaderboard("10085", 0, 10, this, onLeaderboard);
			}
			break;
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.OnError:
		{
				KTError Error = accountManagerParams.playError;	//获取到错误信息，错误信息包括错误码，错误描述
				Debug.Log("KTPlayParams.OnKTPlayError::::   code:" +Error.code+ "    description:" +Error.description);
			}
			break;
		default:
			break;
		}
	}	

	/// <summary>
	/// Handles KTPlay events: status changes and errors are logged, and each dispatched reward is
	/// credited through sendToPalyerGift.
	/// </summary>
	void onKTPlay(string param)
	{
		KTPlay.KTPlayCallbackParams ktPlayParams = new KTPlay.KTPlayCallbackParams(param);	
		switch(ktPlayParams.KTPlayEventResult)
		{
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.ActivityStatusChanged:
			{
				Debug.Log("callback,KTPlay status = ActivityStatusChanged"+ktPlayParams.hasNewActivity);
			}
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.DidDispatchReward:
			{
				Debug.Log("callback,KTPlay status = DidDispatchReward");
				/**
				 *  Callback of DidDispatchRewards
				 *
				 *  @param  rewards: An array to show an array of rewards. The prize is KTPlayRewardsItem type, 
				 typeId prize, prize amount value, and the prize name
				 */
				int count=ktPlayParams.rewards.Count;
				for(int i=0;i<count;i++)
				{
					KTPlay.KTPlayRewardsItem KTReward=(KTPlay.KTPlayRewardsItem) ktPlayParams.rewards[i];
					sendToPalyerGift(KTReward);
					Debug.Log("OnDispatchRewoards:::::   callback, DispatchRewoards  = " + KTReward.name +", TypeId = "+ KTReward.typeId+", Value = "+KTReward.value  );
				}
			}
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.OnError:
			{
				KTError Error = ktPlayParams.playError;	//获取到错误信息，错误信息包括错误码，错误描述
				Debug.Log("KTPlayParams.OnKTPlayError::::   code:" +Error.code+ "    description:" +Error.description);
			}
			break;
		}
	}
	/// <summary>
	/// Each typeId is matched by substring in separate checks, so one reward credits more than one
	/// item if its id contains several codes. Energy is reported to statistics in packs of five: a
	/// value of 10 logs 2, and a value of 7 logs 1.
	/// </summary>
	void sendToPalyerGift(KTPlay.KTPlayRewardsItem reward)
	{
		if(reward.typeId.Contains("1001"))
		{
			mGoDa.changeIntData(KeyType.MONEY,(int)reward.value);
			UmengStatistics.sendCoin("KTPLAY赠送喵币："+(int)reward.value,(int)reward.value,mGoDa.pullIntData(KeyType.MONEY));
		}
		if(reward.typeId.Contains("1002"))
		{
			mGoDa.changeIntData(KeyType.ENERGY,(int)reward.value);
			DontDestroyObj.ddo.toCheckInternetTime();
			UmengStatistics.getTools(UmengStatistics.tools_TiLi_5,(int)reward.value/5);

		}
		if(reward.typeId.Contains("1003"))
		{
			mGoDa.changeIntData(KeyType.TOOLS_SHUAXIN,(int)reward.value);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN),(int)reward.value);
		}
		if(reward.typeId.Contains("1004"))
		{
			mGoDa.changeIntData(KeyType.TOOLS_CHUIZI,(int)reward.value);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI),(int)reward.value);
		}
		if(reward.typeId.Contains("1005"))
		{
			mGoDa.changeIntData(KeyType.TOOLS_JIAOHUAN,(int)reward.value);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN),(int)reward.value);
		}
		if(reward.typeId.Contains("1006"))
		{
			mGoDa.changeIntData(KeyType.TOOLS_HENGSHU,(int)reward.value);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU),(int)reward.value);
		}
		if(reward.typeId.Contains("1007"))
		{
			mGoDa.changeIntData(KeyType.TOOLS_JEWEL,(int)reward.value);
			UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JEWEL),(int)reward.value);
		}

		showTheUIData();
	}
	#endregion
}
