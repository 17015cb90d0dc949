/*
 * Builds the game's four scenes in code. register hands Engine one action per scene name, and each
 * action calls Build.begin before its builder, so components and cameras from an earlier scene are
 * not reused. A builder creates objects with components by class name, wires fields by reflection,
 * and calls fillAll so every unset inspector reference gets an object. levelSelectMap and xiao3
 * call fillAll twice. The first call creates the windows, arrays and objects that the later steps
 * read through field and get. The second call handles only the components added since, because
 * Build keeps a set of those already filled. The helpers below nest those objects into windows,
 * lists and inactive prefab holders.
 */
using System;
using UnityEngine;
using static Build;

// The four scenes of the game, in build order, as the scripts expect them: the objects, their components,
// the hand-made parts whose shape the code depends on; Build.fillAll does the rest of the inspector references.
public static class Scenes
{
	/// <summary>
	/// Index 0 is the scene Program.start loads first, and entry i is paired with builds[i] in
	/// register, so both arrays must keep the same order and length.
	/// </summary>
	public static readonly string[] names = { "StartMenu", "LevelSelectMap", "xiao3", "AnimationScene" };

	public static void register()
	{
		// Method groups in the same order as names; four entries for four names.
		Action[] builds = { startMenu, levelSelectMap, xiao3, animationScene };
		for (int i = 0; i < names.Length; i++) {
			// Each pass copies its builder into a fresh local for the lambda to capture; capturing
			// i itself would leave every lambda reading i == 4 when it runs, past the end of
			// builds.
			Action b = builds[i];
			// begin runs first so that make cannot hand a new scene's fields a component placed by
			// the previous scene, and so the cameras and atlas start as null.
			Engine.AddScene(names[i], () => { begin(); b(); });
		}
	}

	// the NGUI root with its camera, and the atlas of the sprites the code looks up by name (the goals)
	static GameObject uiRoot()
	{
		// obj adds these through Build.add, so they are recorded as placed and pending for
		// fillAll.
		GameObject root = obj("UI Root", null, "UIRoot", "UIPanel");
		// The atlas is added directly, not through add, so fill never visits it; Build.atlas is
		// what fillAll gives every UISprite that has none.
		atlas = obj("atlas", root).AddComponent<UIAtlas>();
		// Each public CalScore field whose name starts with key_ becomes a 64x64 sprite named by
		// that field's value on CalScore.GetInstance; the cast requires such fields to hold
		// strings.
		foreach (System.Reflection.FieldInfo f in typeof(CalScore).GetFields()) {
			if (f.Name.StartsWith("key_")) {
				atlas.spriteList.Add(new UISpriteData { name = (string)f.GetValue(CalScore.GetInstance), width = 64, height = 64 });
			}
		}
		// obj copies the parent's layer only when a child is made, so the atlas, made earlier,
		// keeps the default layer while the camera below gets layer 5.
		root.layer = 5;
		GameObject cam = obj("Camera", root, "Camera", "UICamera");
		// make returns this camera for any Camera field whose name contains "ui", in any case.
		uiCamera = cam.GetComponent<Camera>();
		uiCamera.orthographic = true;
		uiCamera.orthographicSize = 1f;
		// 1 << 5 is 32: the camera draws only layer 5, the layer of the UI root.
		uiCamera.cullingMask = 1 << 5;
		return root;
	}

	/// <summary>
	/// The scene camera: tagged MainCamera so Camera.main finds it (Program's cell, board and
	/// camera commands read Camera.main), and stored as sceneCamera for every Camera field whose
	/// name lacks "ui".
	/// </summary>
	static Camera camera(string name, GameObject parent, float size)
	{
		GameObject go = obj(name, parent, "Camera");
		go.tag = "MainCamera";
		// z = -10 sets it back from the z = 0 plane.
		go.transform.position = new Vector3(0f, 0f, -10f);
		Camera cam = go.GetComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = size;
		sceneCamera = cam;
		return cam;
	}

	// a checkbox of NGUI that calls target.method when it changes
	static void toggle(Component target, string fieldName, string method)
	{
		// The collider lets the toggle be hit; onChange runs target.method, and the target's field
		// is then given the UIToggle component.
		GameObject go = obj(fieldName, target.gameObject, "UIToggle", "BoxCollider");
		go.GetComponent<UIToggle>().onChange.Add(new EventDelegate((MonoBehaviour)target, method));
		set(target, fieldName, go.GetComponent<UIToggle>());
	}

	// what a person can press on an item of a list
	static readonly string[] itemButtons = { "purchShopGoods", "purchBoxGoods", "purchCashGoods", "surePurchButton", "closeTheSureToPurchse",
		"closeTheShowOfGoodsGet", "closeTheShowOfWeekRewardsGet", "askSeverToday", "showTheRewardsGoods", "closeTheRewardsGoods" };

	// a list of items (UITable) whose first child is the template that GlobeData_UI.changeTheItemsName copies
	static GameObject grid(Component owner, string fieldName, string item, params string[] table)
	{
		// g gets the table components named; child "0" with its own child "0" is the template, and
		// the item script is added to it.
		GameObject g = obj(fieldName, owner.gameObject, table);
		GameObject first = obj("0", g);
		child(first, "0");
		// add reuses a component of that class already on the object instead of adding a second.
		Component c = add(first, item);
		// GetMethod finds only public methods, so an item script gets buttons just for the names
		// in itemButtons it declares publicly; SetTheShopDataInItems with purchShopGoods gets a
		// child "purchShopGoods" calling it.
		foreach (string m in itemButtons) {
			if (c.GetType().GetMethod(m) != null) {
				button(obj(m, first), c, m);
			}
		}
		set(owner, fieldName, g.transform);
		// The owner's field has already been given the grid's Transform, not the GameObject.
		return g;
	}

	// the shape SetTheShopDataInItems reads in its list's first item (the template); its windows of what was got
	// and of the confirmation hold their parts and buttons, closed at first
	static void items(params GameObject[] grids)
	{
		// Runs after the first fillAll, because it reads fields such as lableOfTimeLast and
		// getGoodsObjs that fill created.
		foreach (GameObject g in grids) {
			// The template is child 0, the "0" object made by grid.
			Component c = comp(g.transform.GetChild(0).gameObject, "SetTheShopDataInItems");
			set(c, "myEff_Qipao", comp(obj("myEff_Qipao", c.gameObject, "eff_qipao"), "eff_qipao")); // each item bobs its own bubble
			add(child(field(c, "lableOfTimeLast"), "0"), "UISprite");
			inside(c, "getGoodsObjs", "myGetGoodsSprite myGetDescription goosAllGet goodGet_0 goodGet_1 goodGet_2 myGetDescriptionOfWeek");
			inside(c, "sureToPurch", "myGoodsSure myMoneySure numDescriptionSure numPriceSure");
			// Each string is "button window". The button child made by grid is moved into the
			// window field's object. Every script passed here needs all four methods, or Find
			// returns null.
			foreach (string b in new string[] { "closeTheShowOfGoodsGet getGoodsObjs", "closeTheShowOfWeekRewardsGet getGoodsObjs", "surePurchButton sureToPurch", "closeTheSureToPurchse sureToPurch" }) {
				into(c.transform.Find(b.Split(' ')[0]).gameObject, field(c, b.Split(' ')[1]));
			}
			// Made into popups after their parts are moved in, so the whole window, children
			// included, starts inactive.
			popup(field(c, "getGoodsObjs"));
			popup(field(c, "sureToPurch"));
			foreach (string f in new string[] { "hadGet_0", "hadGet_1", "hadGet_2" }) {
				((UIWidget)get(c, f)).alpha = 0f; // a week task's "taken" marks show once it is taken
			}
		}
	}

	// puts the objects of fields (one object or an array of them) into the window of another field
	static void inside(Component c, string window, string fields)
	{
		// Space-separated field names; each value may be one object or an array. A null single
		// value reaches into as null and is skipped.
		foreach (string f in fields.Split(' ')) {
			object v = get(c, f);
			foreach (object o in v is Array ? (Array)v : new object[] { v }) {
				into(o is Component ? ((Component)o).gameObject : (GameObject)o, field(c, window));
			}
		}
	}

	// the buttons of the script's windows: each line is the window's field and the methods of its buttons
	static void windows(Component c, params string[] lines)
	{
		// The first word names the window field and the rest are methods. "getObjs closeTips"
		// makes a closeTips button inside the getObjs object.
		foreach (string w in lines) {
			buttons(c, field(c, w.Split(' ')[0]), w.Substring(w.IndexOf(' ') + 1));
		}
	}

	/// <summary>
	/// A null on either side leaves things as they are. Setting transform.parent keeps the object's
	/// world position.
	/// </summary>
	static void into(GameObject go, GameObject parent)
	{
		if (go != null && parent != null) {
			go.transform.parent = parent.transform;
		}
	}

	/// <summary>
	/// Fields left null are skipped; each object found is moved under the owner's inactive
	/// "prefabs" holder.
	/// </summary>
	static void prefabs(Component owner, params string[] fields)
	{
		foreach (string f in fields) {
			GameObject go = field(owner, f);
			if (go != null) {
				prefab(owner.gameObject, go);
			}
		}
	}

	static void startMenu()
	{
		GameObject ui = uiRoot();
		// DontDestroyObj is listed in Build.needs, so add has given it an AudioSource and this
		// GetComponent is not null.
		GameObject ddo = obj("DontDestroyObj", null, "DontDestroyObj");
		// Resources.Load with as gives null if the asset is missing or is not an AudioClip.
		ddo.GetComponent<AudioSource>().clip = Resources.Load("Music/general") as AudioClip;

		GameObject sl = obj("StartLoading", null, "StartLoading");
		// Made at the root, then moved under StartLoading's inactive prefabs holder.
		GameObject cat = prefab(sl, obj("loadingCat", null, "UIPanel"));
		add(obj("loading", cat), "Loading");
		set(comp(sl, "StartLoading"), "loadingCat", cat);

		set(add(obj("title", ui, "UILabel"), "TextCtrl"), "index", 0);
		Component menu = add(obj("MenuUICtrl", ui), "MenuUICtrl");
		toggle(menu, "myMusic", "changTheMusic");
		toggle(menu, "mySound", "changTheSound");
		// The menu is not GameUICtrl, so the button's EventDelegate calls menu.goNextLevel
		// directly.
		buttons(menu, child(menu.gameObject, "buttons"), "goNextLevel");
		// The only fillAll here; no step after it reads what fill creates.
		fillAll();
	}

	static void levelSelectMap()
	{
		GameObject ui = uiRoot();
		obj("GameDataLoad", null, "GameDataLoad");
		GameObject map = obj("Map", null);
		// Orthographic size 480, in world units, which matches the 700-unit spacing of the big
		// maps below.
		Camera cam = camera("MapCamera", map, 480f);
		Component cc = add(cam.gameObject, "CameraCtrl");
		set(cc, "bottomRight", obj("bottomRight", map).transform);
		set(cc, "topLeft", obj("topLeft", map).transform);
		set(cc, "targetFollow", obj("hero", map).transform);

		// ConnectServer sits on the same object as GlobelUICtrl.
		Component ctrl = add(obj("GlobelUICtrl", ui), "GlobelUICtrl");
		add(ctrl.gameObject, "ConnectServer");
		set(ctrl, "myRoot", comp(ui, "UIRoot"));
		set(ctrl, "mCamera", cam);
		set(ctrl, "mUiCamera", uiCamera);

		// the big maps "0".."3": open one, then its 15 level bubbles
		GameObject bigMaps = obj("bigMaps", map);
		// A typed UIButton array, so set can store it in a field of that array type.
		Array big = Array.CreateInstance(type("UIButton"), 4);
		GameObject[] locks = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// The nodes are stacked 700 units apart in y; node "2" sits at y = 1400.
			GameObject node = obj(i.ToString(), bigMaps, "GetOrSetUIData");
			node.transform.localPosition = new Vector3(0f, 700f * i, 0f);
			// Both calls add to the same UIButton's onClick: setTheMapInfo first, then
			// showMyOwnCircleLevel.
			button(node, comp(node, "GetOrSetUIData"), "setTheMapInfo");
			button(node, ctrl, "showMyOwnCircleLevel");
			// Each big map starts with its collider off.
			node.GetComponent<Collider>().enabled = false;
			// The node's UIButton, added by button above.
			big.SetValue(comp(node, "UIButton"), i);
			// Each lock holds two sprites, "left" and "right".
			locks[i] = obj("lock", node);
			add(child(locks[i], "left"), "UISprite");
			add(child(locks[i], "right"), "UISprite");
		}
		set(ctrl, "bigLevelMap", big);
		set(ctrl, "levelLock", locks);

		// The bubble "0" is the only level bubble built; its parent starts inactive.
		GameObject par = obj("levelButtonPar", map);
		// GoToLevel is in Build.needs, so it already carries a BoxCollider and button adds no
		// second one.
		GameObject bubble = obj("0", par, "GoToLevel");
		set(comp(bubble, "GoToLevel"), "qiPaoAni", obj("qiPaoAni", bubble, "eff_qipao"));
		// getMyLevel runs before showStartGameData, in the order they were added.
		button(bubble, comp(bubble, "GoToLevel"), "getMyLevel");
		button(bubble, ctrl, "showStartGameData");
		set(comp(bubble, "GoToLevel"), "myLock", obj("myLock", bubble, "UISprite"));
		par.SetActive(false);
		set(ctrl, "levelButtonPar", par.transform);
		set(ctrl, "smallLevel", comp(button(obj("smallLevel", map), ctrl, "falseTheLevel"), "UIButton"));
		set(ctrl, "bossButton", comp(button(obj("bossButton", map), ctrl, "showBossLevel"), "UIButton"));
		set(ctrl, "myBossLock", obj("myBossLock", field(ctrl, "bossButton"), "UISprite"));
		// field returns the button's object, which starts hidden.
		field(ctrl, "bossButton").SetActive(false);
		GameObject steps = obj("levelBack_CatStepOfMap", map);
		// Three children "0".."2", each with a UITexture.
		for (int i = 0; i < 3; i++) {
			obj(i.ToString(), steps, "UITexture");
		}
		set(ctrl, "levelBack_CatStepOfMap", steps.transform);

		// The four shop-style lists get a UITable; the day and rank lists below get no table
		// component.
		GameObject shop = grid(ctrl, "itemsListShopGrid", "SetTheShopDataInItems", "UITable");
		GameObject box = grid(ctrl, "itemsListBoxGrid", "SetTheShopDataInItems", "UITable");
		GameObject cash = grid(ctrl, "itemsListCashGrid", "SetTheShopDataInItems", "UITable");
		GameObject week = grid(ctrl, "itemListWeekGrid", "SetTheShopDataInItems", "UITable");
		GameObject days = grid(ctrl, "myGrid", "RewardInEveryDayCtrl");
		GameObject friends = grid(ctrl, "itemsOfRank", "RankCtrl");
		GameObject world = grid(ctrl, "WorldOfRank", "RankCtrl");
		set(ctrl, "newPlayerGiftObj", obj("newPlayerGiftObj", ctrl.gameObject, "UIPanel"));
		// GetNewPlayerGift is added to the gift object itself, and its getTheGift button is made
		// inside that object.
		buttons(add(field(ctrl, "newPlayerGiftObj"), "GetNewPlayerGift"), field(ctrl, "newPlayerGiftObj"), "getTheGift");

		Component guide = add(obj("GuidetNoviceMap", ui), "GuidetNoviceMap");
		buttons(guide, child(guide.gameObject, "buttons"), "skip");
		// The first big map and the level bubble also start the guide when clicked, after their
		// other delegates.
		foreach (UIButton b in new UIButton[] { (UIButton)big.GetValue(0), bubble.GetComponent<UIButton>() }) {
			b.onClick.Add(new EventDelegate((MonoBehaviour)guide, "leadStart"));
		}
		set(guide, "handG", obj("handG", guide.gameObject, "UISprite"));
		set(guide, "handG_Scene", obj("handG_Scene", guide.gameObject, "UISprite"));
		add(obj("CheckIsOpenThing", null), "CheckIsOpenThing");
		toggle(ctrl, "myMusic", "changTheMusic");
		toggle(ctrl, "mySound", "changTheSound");
		Component task = add(obj("SevenTask", ui), "SevenTask");
		// The path creates RewardCode/buttons under the object just made; send and breakOut call
		// RewardCode directly.
		buttons(add(obj("RewardCode", ui), "RewardCode"), child(ui, "RewardCode/buttons"), "send breakOut");
		// First fill: everything from here on reads fields this call sets, such as the windows and
		// buttonsObjs (5 entries, from Build.counts).
		fillAll();

		// the windows, closed at first, with the lists they hold
		foreach (string f in new string[] { "firstCashTips", "cashObjs", "enegryObjs", "notEnoughMoneyObjs", "goStartGameTab", "everyDayObjs", "getStarsRewardObjs", "weekTaskObjs", "shopAllObjs", "rankObjs", "getObjs" }) {
			// Each window gets a UIPanel and a bg/window child and starts closed.
			popup(field(ctrl, f));
		}
		items(shop, box, cash, week);
		inside(ctrl, "enegryObjs", "black_Enegry enegryPrice_0 enegryPrice_1 enegryPrice_Enough nameEnegryForEver nameEnegryLimit enoughEnegryObjsInPurch");
		// Added straight to the onClick list, not through button, so no collider is added to this
		// object.
		field(ctrl, "getStarsRewardButton").GetComponent<UIButton>().onClick.Add(new EventDelegate((MonoBehaviour)ctrl, "getTheStarsRewardNow"));
		inside(ctrl, "getStarsRewardObjs", "black_StarsReward myStarsReward starsRewardDescription nameStarsGet nameStarsGetDes numbersStarsRewardAdd nameOfGetRewardButton getStarsRewardButton");
		inside(ctrl, "everyDayObjs", "black_EveryDay nameOfLabelEveryDayDescription failLabe backGroundOfEveryDay");
		inside(ctrl, "goStartGameTab", "black_GoToName nameOfNextLevel_0 nameOfNextLevel_1 myLevel myMaxScore scoreTaskLabel myTaskObjs myStarsSprite myStarsBackSprite bosObjs goGameenegry");
		// myTaskObjs, myTaskSprite and myTaskTipsLabel each need at least three entries; fill
		// gives an array three when Build.counts has no size for it.
		for (int i = 0; i < 3; i++) {
			GameObject goal = ((GameObject[])get(ctrl, "myTaskObjs"))[i];
			into(((Component)((Array)get(ctrl, "myTaskSprite")).GetValue(i)).gameObject, goal);
			into(((Component)((Array)get(ctrl, "myTaskTipsLabel")).GetValue(i)).gameObject, goal);
		}
		inside(ctrl, "getObjs", "myGetRewards labelSuccse enegryFive enegryEnough");
		inside(ctrl, "rankObjs", "refreshObj refreshRankLabel friends worlds rankButtons");
		inside(ctrl, "shopAllObjs", "shopSlectSprite boxSlectSprite whiteTipOfButton");
		inside(ctrl, "cashObjs", "black_Cash");
		inside(ctrl, "weekTaskObjs", "black_WeekTask");
		inside(ctrl, "firstCashTips", "black_FirstCash");
		inside(ctrl, "notEnoughMoneyObjs", "black_TipsNotEnoughMoney");
		// Nesting: each grid goes into its holder, and the shop and box holders go into
		// shopAllObjs, so closing that window hides both lists.
		into(shop, field(ctrl, "shopObjs"));
		into(box, field(ctrl, "boxObjs"));
		into(field(ctrl, "shopObjs"), field(ctrl, "shopAllObjs"));
		into(field(ctrl, "boxObjs"), field(ctrl, "shopAllObjs"));
		into(cash, field(ctrl, "cashObjs"));
		into(week, field(ctrl, "weekTaskObjs"));
		into(days, field(ctrl, "everyDayObjs"));
		into(friends, field(ctrl, "rankObjs"));
		into(world, field(ctrl, "rankObjs"));
		// Hidden at first; fields left null are skipped.
		foreach (string f in new string[] { "refreshObj", "enoughEnegryObjs", "enoughEnegryObjsInPurch", "enegryFive", "enegryEnough", "lockAnimation", "bosObjs" }) {
			GameObject go = field(ctrl, f);
			if (go != null) {
				go.SetActive(false);
			}
		}
		add(child(field(ctrl, "numsCanGetStarsReard"), "redDot"), "UISprite");
		// Tab 0 shows the friends ranking and tab 1 the world ranking.
		Array tabs = (Array)get(ctrl, "rankButtons");
		button(((Component)tabs.GetValue(0)).gameObject, ctrl, "showTheRank");
		button(((Component)tabs.GetValue(1)).gameObject, ctrl, "showTheRank_World");
		// buttonsObjs has five entries from Build.counts; entry 0 opens the daily reward, and
		// entry 4 is wired to the task below.
		GameObject sign = ((Transform[])get(ctrl, "buttonsObjs"))[0].gameObject;
		button(sign, ctrl, "callTheEveryDayReward");
		add(sign, "OnClickSetTargetPos");
		// The day list's template, made by grid.
		Component day = comp(days.transform.GetChild(0).gameObject, "RewardInEveryDayCtrl");
		set(day, "failLabe", get(ctrl, "failLabe"));
		set(add(field(day, "getMyRewardObjs"), "OnClickToCloseTheEveryDayRewardObjs"), "target", day.gameObject);
		// The collider makes the reward object clickable, so its
		// OnClickToCloseTheEveryDayRewardObjs can hear it; it starts hidden.
		field(day, "getMyRewardObjs").AddComponent<BoxCollider>();
		field(day, "getMyRewardObjs").SetActive(false);
		button(((Transform[])get(ctrl, "buttonsObjs"))[4].gameObject, task, "toConnectTask");
		// the reward code window (rewardG) holds the field and its buttons; the map's 兑换码 button opens it
		Component code = comp(child(ui, "RewardCode"), "RewardCode");
		inside(code, "rewardG", "uiInput");
		into(child(code.gameObject, "buttons"), field(code, "rewardG"));
		field(code, "rewardG").SetActive(false);
		// obj has added the collider and UIButton; the lambda opens rewardG without a target
		// script.
		GameObject open = obj("openRewardCode", ui, "BoxCollider", "UIButton");
		open.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => field(code, "rewardG").SetActive(true)));
		set(add(obj("name", open, "UILabel"), "TextCtrl"), "index", 93);
		// add records this Animation as placed, unlike the AddComponent calls just below.
		add(field(ctrl, "cashAnimation"), "Animation");
		foreach (Transform t in (Transform[])get(ctrl, "animationClipsOfButton")) {
			t.gameObject.AddComponent<UnityEngine.Animation>();
		}
		// These three are moved into the inactive holder only after the second field use above, so
		// they stay templates.
		prefabs(ctrl, "cover_OnAllUINotClick", "throwTheGame", "newPlayerGiftObj");
		// the map's own buttons open the windows; each window holds the buttons of what it shows
		buttons(ctrl, child(ctrl.gameObject, "buttons"), "backToUpLevel setDataOfTheShopList setDataOfTheBoxList setDataOfTheCashList purchseMyEnegry canGetStarReward showTheKTPlay createTheRankList");
		// ctrl is not GameUICtrl, so these buttons call ctrl's methods directly.
		windows(ctrl, "firstCashTips closeFirstCashTable", "notEnoughMoneyObjs closeTheNotEnoughMoneyObjs showTheCashObjsForGetMoney",
			"shopAllObjs setDataOfTheShopList_InShopLayer setDataOfTheBoxList_2 closeTheShopAllObjs", "cashObjs closeTheCashObjs",
			"enegryObjs purchseEnegry_1 purchseEnegry_2 closeTheEnegryObjs", "everyDayObjs getEveryDayReward closeTheEveryDayNow", "getObjs closeTips",
			"getStarsRewardObjs closeTheGetStarsObjs", "weekTaskObjs noShowWeekTaskForever closeTheWeekTaskObjs", "rankObjs refreshTheRankLists closeTheRankList",
			"goStartGameTab startGame backTheStarAlpha");
		// The week task window also gets a breakConnect button on SevenTask.
		buttons(task, field(ctrl, "weekTaskObjs"), "breakConnect");
		// the map guide's steps follow the buttons they point at
		Transform item = shop.transform.GetChild(0);
		// leadAt pairs by index with leads. Every target must carry a UIButton by now. startGame
		// comes from windows and sign from the daily reward button. setDataOfTheShopList comes
		// from the map buttons, and purchShopGoods and surePurchButton from grid (the last moved
		// into sureToPurch by items).
		GameObject[] leadAt = { field(ctrl, "goStartGameTab").transform.Find("startGame").gameObject, sign, child(ctrl.gameObject, "buttons/setDataOfTheShopList"),
			item.Find("purchShopGoods").gameObject, field(comp(item.gameObject, "SetTheShopDataInItems"), "sureToPurch").transform.Find("surePurchButton").gameObject };
		string[] leads = { "leadStart", "leadSgin", "leadShopFirst", "leadShopFree", "leadShopSure" };
		for (int i = 0; i < leadAt.Length; i++) {
			// Each guide step runs after the button's own delegates.
			leadAt[i].GetComponent<UIButton>().onClick.Add(new EventDelegate((MonoBehaviour)guide, leads[i]));
		}
		inside(guide, "guidetG", "showLabel");
		// These fields must be set by now, so they are read only after the first fill.
		foreach (string f in new string[] { "handG", "handG_Scene", "guidetG", "gnb", "labelAny", "TextureToolsExplain" }) {
			field(guide, f).SetActive(false);
		}
		// Second fill: only components added since the first are filled, and the renderer,
		// sprite-atlas and string pass covers every object again.
		fillAll();
	}

	static void xiao3()
	{
		GameObject ui = uiRoot();
		// Orthographic size 7.1, at the root; CalControl and the camera scripts sit on it.
		Camera cam = camera("Main Camera", null, 7.1f);
		Component cal = add(cam.gameObject, "CalControl");
		add(cam.gameObject, "CameraMove");
		add(cam.gameObject, "MyAdaptive");
		set(cal, "camear_scene", cam);
		set(cal, "camera_ui", uiCamera);
		set(cal, "camear_uieffect", obj("EffectCamera", null, "Camera").GetComponent<Camera>());
		// One object per script below, named after it; later steps find them with
		// game.transform.Find by that name.
		GameObject game = obj("Game", null);
		foreach (string s in new string[] { "CalProcedure", "UseTools", "PoolManger", "SoundControl", "WinOrLose", "CalLimitCondition", "AboutAdaptive",
			"ZhaDanProduce", "SelfChangeControl", "VirusesControl", "PassWordDoor", "FindTarget", "BossFuntion", "XiaoJiControl", "JewelFuntion", "ChangeVortex" }) {
			add(obj(s, game), s);
		}
		// ChangeBG is listed in Build.needs, so it gets its MeshRenderer.
		obj("ChangeBG", null, "ChangeBG");
		set(cal, "damper", obj("damper", null, "PAdative"));
		set(comp(field(cal, "damper"), "PAdative"), "target", field(cal, "damper")); // the damper fits itself to the screen

		// the tile: CalSelf on a collider, its picture on the child "element" that bobs (QiPao) as a hint
		Component pool = comp(game.transform.Find("PoolManger").gameObject, "PoolManger");
		// Made with CalSelf and SelfMoveing, then moved under PoolManger's inactive prefabs. make
		// skips placed scripts inside such a holder, so other scripts' CalSelf fields never point
		// at this template.
		GameObject plane = prefab(pool.gameObject, obj("plane_Pre", null, "CalSelf", "SelfMoveing"));
		plane.AddComponent<BoxCollider>();
		// QiPao is listed in Build.needs, so the element gets an Animation.
		GameObject element = obj("element", plane, "MeshRenderer", "QiPao");
		Component self = comp(plane, "CalSelf");
		set(self, "qp", comp(element, "QiPao"));
		set(self, "eleTransform", element.transform);
		set(self, "myRenderer", element.GetComponent<Renderer>());
		set(pool, "plane_Pre", self);
		GameObject obs = prefab(pool.gameObject, obj("obs_Pre", null, "ObstacleType"));
		obj("element", obs, "MeshRenderer");
		set(pool, "obs_Pre", obs);
		set(pool, "zhaDan_Pre", prefab(pool.gameObject, obj("zhaDan_Pre", null, "ZhaDan")));
		set(pool, "bgG", prefab(pool.gameObject, obj("bgG", null, "MeshRenderer")));
		set(pool, "bgLG", prefab(pool.gameObject, obj("bgLG", null, "MeshRenderer")));

		// ShareCtrl shares the GameUICtrl object.
		Component gameUI = add(obj("GameUICtrl", ui), "GameUICtrl");
		add(gameUI.gameObject, "ShareCtrl");
		set(gameUI, "mCamera", cam.gameObject);
		set(gameUI, "mUiCamera", uiCamera);
		set(gameUI, "centerParentPanel", obj("centerParentPanel", ui, "UIPanel").transform);
		// the marks of a chosen tool, indexed by ToolsType (up to EXCHANGE_TWO = 6)
		set(gameUI, "myToolsTexture", new GameObject[7]);
		GameObject cash = grid(gameUI, "itemsListCashGrid", "SetTheShopDataInItems", "UITable");
		GameObject shop = grid(gameUI, "itemsListShopGrid", "SetTheShopDataInItems", "UITable");
		GameObject box = grid(gameUI, "itemsListBoxGrid", "SetTheShopDataInItems", "UITable");
		Component guide = add(obj("GuidetNovice", ui), "GuidetNovice");
		Component free = add(obj("GuidetNoviceFreeContinue", ui), "GuidetNoviceFreeContinue");
		toggle(gameUI, "myMusic", "changTheMusic");
		toggle(gameUI, "mySound", "changTheSound");
		// First fill: the windows, arrays and child fields used from here on are created by this
		// call.
		fillAll();

		// Only three lists here; the level has no week task grid.
		items(shop, box, cash);
		// GameUICtrl copies these windows from prefabs and reaches into them by child index
		child(field(gameUI, "cashObjs"), "0/0/0/0/0");
		// child reuses the 0/0/0 chain made by the line above and adds a "1" beside it.
		child(field(gameUI, "cashObjs"), "0/0/0/1");
		child(field(gameUI, "cashObjs"), "0/0/0/2");
		child(field(gameUI, "winOrLose"), "0/0/0/0/0");
		child(field(gameUI, "goStartGameTab"), "0/0/0/0");
		add(field(gameUI, "winOrLose"), "UIPanel");
		add(field(gameUI, "goStartGameTab"), "UIPanel");
		child(field(gameUI, "curLevel"), "0");
		add(child(field(gameUI, "thisTimeScore"), "Sprite"), "UISprite");
		// Six fields with three sprite children "0".."2" each, 18 sprites in all.
		foreach (string f in new string[] { "starsObjs", "starsBackObjs", "stars_GoNextGame", "star_Effects", "stars_SmallEffect", "winEffect" }) {
			for (int i = 0; i < 3; i++) {
				add(child(field(gameUI, f), i.ToString()), "UISprite");
			}
		}
		// send makes the button through OnClickSendMesageToTarget, as every GameUICtrl button here
		// is.
		send(obj("shareWithFriends", field(gameUI, "winButton")), "shareWithFriends");
		// Moved into the inactive holder after their children were shaped, so the templates carry
		// them.
		prefabs(gameUI, "cashObjs", "itemsListCashGrid", "black_Cash", "cashListItems", "winOrLose", "win", "winEffect", "winButton", "lose", "loseButton",
			"starsObjs", "starsBackObjs", "black_WinOrLose", "star_Effects", "stars_SmallEffect", "curLevel", "lastScore_Text", "thisTimeScore",
			"goStartGameTab", "myLevel", "black_GoToNextGame", "stars_GoNextGame", "myLastScore");
		// Gets a BossLevelObjs child, then starts hidden.
		child(field(gameUI, "task_GoNextGameObjs"), "BossLevelObjs");
		field(gameUI, "task_GoNextGameObjs").SetActive(false);
		into(shop, field(gameUI, "shopObjs"));
		into(box, field(gameUI, "boxObjs"));
		// These windows start closed, each with a UIPanel and bg/window.
		foreach (string f in new string[] { "enegryObjs", "notEnoughMoneyObjs", "purchseToolsObjs", "stopTabObjs", "shopAllObjs", "getObjs", "purchseBefor" }) {
			popup(field(gameUI, f));
		}
		inside(gameUI, "stopTabObjs", "black_StopTab nameOfMusic_0 nameOfMusic_1 nameOfSound_0 nameOfSound_1 musicSprite soundSprite myMusic mySound speedToggle");
		inside(gameUI, "purchseToolsObjs", "black_ToolsPurchse numsNeedToBuy goodsOfToolsDescription priceOfToos goodsOfTooolsPurchse sureButtonOnToolsPurch");
		// the tool window's quantity is held up or down; its confirm pays with coins (0) or through the carrier (1)
		foreach (string f in new string[] { "add", "cut" }) {
			set(add(obj(f, field(gameUI, "purchseToolsObjs"), "BoxCollider", "UIButton"), "OnPressDoSomeThingAlways"), "isAdd", f == "add");
		}
		// Only entries 0 and 1 are wired, so the array needs at least two.
		GameObject[] sure = (GameObject[])get(gameUI, "sureButtonOnToolsPurch");
		send(sure[0], "sureToPayForTheTools");
		send(sure[1], "payForMyToolsNow");
		GameObject[] again = (GameObject[])get(gameUI, "sureButtonOnLosePurch");
		send(again[0], "continueMyGame");
		send(again[1], "PayForLoseGetContinue");
		inside(gameUI, "enegryObjs", "black_Enegry enegryNums_0 enegryNums_1 enegryPrice_0 enegryPrice_1 enegryLabel_Description nameEnegryForEver nameEnegryLimit");
		inside(gameUI, "purchseBefor", "black_LosePurchse addStepObjs addTimeObjs addStepOfBoomObjs addStepOrTimeDes timeOrStepMoneyLabel timeLastNumbersLabel nameOfAddStep nameOfAddTime sureButtonOnLosePurch");
		inside(gameUI, "taskTipsObj", "nameOfTaskTips taskTip taskTipsAll tipsStartBackObjs");
		inside(gameUI, "getObjs", "myGetRewards labelSuccse enegryFive enegryEnough");
		inside(gameUI, "notEnoughMoneyObjs", "black_TipsNotEnoughMoney");
		foreach (UnityEngine.Object o in (Array)get(gameUI, "starsLight")) {
			child(((Component)o).gameObject, "light");
		}
		foreach (UnityEngine.Object o in (Array)get(gameUI, "taskTips")) {
			child(((Component)o).gameObject, "0");
		}
		add(child(field(gameUI, "timeLastNumbersLabel"), "0"), "UISprite");
		// toolNumbers maps collider order to method numbers. With fill's default of three
		// colliders, they call useMyTools_1, useMyTools_3 and useMyTools_4. More than five
		// colliders would run past toolNumbers.
		Collider[] tools = (Collider[])get(gameUI, "toolsCollider");
		int[] toolNumbers = { 1, 3, 4, 2, 5 };
		for (int i = 0; i < tools.Length; i++) {
			// fill made these from Collider fields, which make turns into BoxCollider objects, so
			// send finds a collider and adds only the button parts.
			send(tools[i].gameObject, "useMyTools_" + toolNumbers[i]);
			tools[i].gameObject.AddComponent<UnityEngine.Animation>(); // the tool hint bobs it (eff_qipao)
		}
		into(field(gameUI, "shopObjs"), field(gameUI, "shopAllObjs"));
		into(field(gameUI, "boxObjs"), field(gameUI, "shopAllObjs"));
		// the shop's tabs, in its window, light their own sprite when chosen
		foreach (string f in new string[] { "shopToggle", "boxToggle" }) {
			set(get(gameUI, f), "activeSprite", add(child(field(gameUI, f), "activeSprite"), "UISprite"));
		}
		// The tabs are moved into the shop window only after their activeSprite children exist.
		inside(gameUI, "shopAllObjs", "shopToggle boxToggle");
		add(field(guide, "bg"), "UITexture");
		// skipLead is added first; the free-continue skip added below runs after it on the same
		// button.
		button(field(guide, "skipButton"), guide, "skipLead");
		foreach (string f in new string[] { "skipButton", "label_guidet", "bg", "bg_2" }) {
			into(field(guide, f), field(guide, "g_guiadet"));
		}
		add(field(guide, "ui_hand"), "MeshRenderer");
		add(field(guide, "scene_hand"), "MeshRenderer");
		// the guide's black mask (a black picture each side of what it shows), its window and hints closed at first
		foreach (UITexture t in (UITexture[])get(get(guide, "guidetN_Black"), "uiTexs")) {
			// uiTexs has four entries from Build.counts; each gets a 2x2 texture named "black".
			t.mainTexture = new Texture2D(2, 2) { name = "black" };
		}
		// the free-continue hint: the guide's skip button closes it too; its hand's two sprites, open and pressing
		Component hand = (Component)get(free, "puisa");
		button(field(guide, "skipButton"), free, "skip");
		set(hand, "spritNames", new string[] { "hand_open", "hand_press" });
		// Hidden after the skip buttons were wired, so the wiring is kept for when they open.
		foreach (string f in new string[] { "g_guiadet", "label_clickAny", "guidetN_Black" }) {
			field(guide, f).SetActive(false);
		}
		hand.gameObject.SetActive(false);
		// The task tips object gets a collider so its backTheTaskTipsNow button can be hit.
		add(field(gameUI, "taskTipsObj"), "BoxCollider");
		add(field(cal, "tex_rewardTime"), "UITexture");
		field(cal, "tex_rewardTime").SetActive(false);
		field(cal, "tex_refresh").SetActive(false);
		Component sound = comp(game.transform.Find("SoundControl").gameObject, "SoundControl");
		// Each tweenAlphaG element's object starts hidden.
		foreach (Component t in (Array)get(sound, "tweenAlphaG")) {
			t.gameObject.SetActive(false);
		}
		((AudioSource)get(sound, "audioSourceBG")).loop = true;
		((AudioSource)get(sound, "audioSourceBGLimit")).clip = new AudioClip { name = "bg_Limit" };
		// the time (0) and moves (1) labels pulse when few are left
		set(get(comp(game.transform.Find("CalLimitCondition").gameObject, "CalLimitCondition"), "animS"), "uilabels", new UILabel[] { (UILabel)get(gameUI, "myTime"), (UILabel)get(gameUI, "myStep") });
		Component use = comp(game.transform.Find("UseTools").gameObject, "UseTools");
		// The swap effect and hammer become templates before their children are read below.
		prefabs(use, "eff_exchangeState", "chuiZi_Script");
		// the tools' use counts show only when told (TweenAlpha from 0)
		foreach (UILabel l in (UILabel[])get(use, "toolsExplain")) {
			l.alpha = 0f;
		}
		// the hammer's picture: a renderer and its hit animation
		GameObject hit = field(comp(field(use, "chuiZi_Script"), "ChuiZiEffect"), "hitObj");
		// The hammer's hit object gets a MeshRenderer and a half-second clip named HitAnimation.
		hit.AddComponent<MeshRenderer>();
		hit.AddComponent<UnityEngine.Animation>().clip = new AnimationClip { name = "HitAnimation", length = 0.5f };
		// Effect templates of the pool; fields left null are skipped.
		prefabs(pool, "enter_logo_Pre", "out_logo_Pre", "boy_girl_out_Pre", "eff_changeSelf", "findPath1", "findPath2", "eff_hv_state", "eff_exp_state",
			"flyToTarget", "flyToElement", "flyToPos_jewel");
		Component boss = comp(game.transform.Find("BossFuntion").gameObject, "BossFuntion");
		prefabs(boss, "changeEffect", "bossActionPre", "flyTT");
		prefabs(comp(game.transform.Find("ZhaDanProduce").gameObject, "ZhaDanProduce"), "eff_boomed");
		Component jewel = comp(game.transform.Find("JewelFuntion").gameObject, "JewelFuntion");
		prefabs(jewel, "angel_pre", "spr_pre");
		// the level's own buttons, and those of each window
		buttons(gameUI, child(gameUI.gameObject, "buttons"), "stopTheGame stopTheGameOnNewMethod setDataOfTheShopList setDataOfTheCashList showToolsInformations_1 showToolsInformations_2 showToolsInformations_3 showToolsInformations_4 showToolsInformations_5");
		// Each line names a GameUICtrl window and its buttons, which go through send; winButton
		// and loseButton were moved into the prefab holder but still receive their buttons.
		windows(gameUI, "stopTabObjs endStopTheGame againThisLevel endGame", "purchseBefor loseTheGame", "purchseToolsObjs closeTheToolsPurchse",
			"shopAllObjs setDataOfTheShopList_InShopLayer setDataOfTheBoxList closeTheShopAllObjs", "cashObjs closeTheCashObjs", "enegryObjs purchseEnegry_1 purchseEnegry_2 closeTheEnegryObjs",
			"notEnoughMoneyObjs closeTheNotEnoughMoneyObjs showTheCashObjsForGetMoney", "getObjs closeTheGetObjs", "goStartGameTab startGame backTheStarAlpha",
			"taskTipsObj backTheTaskTipsNow", "winButton goNextLevel againThisLevel endGame", "loseButton againThisLevel endGame");
		// the pause window's speeds are radio buttons; closing it puts the chosen speed back
		foreach (Component t in (Array)get(gameUI, "speedToggle")) {
			set(t, "group", 1);
			// fill names array elements after the field plus an index, so "speedToggle0" calls
			// changeTheGameSpeed_0; with three toggles the last characters are 0, 1 and 2.
			send(t.gameObject, "changeTheGameSpeed_" + t.name.Substring(t.name.Length - 1));
		}
		// A second delegate on the button windows made: the direct call runs after the send
		// delegate.
		button(field(gameUI, "stopTabObjs").transform.Find("endStopTheGame").gameObject, gameUI, "changeTheGameSpeedStates");
		// Second fill: only the components added since the first.
		fillAll();
	}

	static void animationScene()
	{
		GameObject ui = uiRoot();
		Component start = add(obj("AnimationStart", ui), "AnimationStart");
		// A typed array, so set stores it in AnimationStart's field.
		AnimationSelf[] selfs = new AnimationSelf[3];
		for (int i = 0; i < 3; i++) {
			// Three pages "story0".."story2", each a panel that starts inactive with its label
			// also inactive.
			GameObject page = obj("story" + i, ui, "UIPanel");
			Component s = add(page, "AnimationSelf");
			set(s, "path", new Vector3[] { new Vector3(0f, -800f, 0f), Vector3.zero });
			GameObject label = obj("text", page, "UILabel");
			label.SetActive(false);
			set(s, "uilabel", comp(label, "UILabel"));
			page.SetActive(false);
			selfs[i] = (AnimationSelf)s;
		}
		set(start, "animSelfs", selfs);
		set(start, "time_waits", new float[] { 2f, 2f, 3f });
		// jump is called directly on AnimationStart.
		buttons(start, child(start.gameObject, "buttons"), "jump");
		// The only fillAll in this scene, run after the hand-set fields so fill leaves them as
		// they are.
		fillAll();
	}
}
