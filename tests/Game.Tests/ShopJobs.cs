/*
 * Plays energy, coins, the shops and top-ups through Play and checks labels, panels and stored
 * prefs. Most tests start with Play.fresh and reach the map. Time away is simulated between
 * Program.end and Program.start: setBack moves a stored ticks value back so the next start counts
 * the gap. Tests that set GAME_CHANNEL or GAME_REACHABILITY clear them in finally, since later
 * starts read them.
 */
using System;
using System.Linq;
using Xunit;

// Energy, coins and the shops, played through the player. That a level takes one energy and a win gives it back is
// checked on the way of LevelJobs' test of a win (the same path).
public class ShopJobs
{
	// from the menu to the map (the intro story on a first start); the new player's gift taken or left
	static string toMap(bool gift)
	{
		// "wait 0" does nothing, so the same call works with the gift taken or left.
		return Play.toMap(gift ? "click getTheGift" : "wait 0", gift ? "click closeTips" : "wait 0", "click closeFirstCashTable", "wait 1");
	}

	static string startLevel()
	{
		// Enters level 1 from the map, with ten seconds for its intro before skipButton.
		return Play.run("click bigMaps/0", "wait 2", "click levelButtonPar/0", "wait 1", "click startGame", "wait 10", "click skipButton", "wait 1");
	}

	static string pref(string key)
	{
		// Trimmed, so the result compares with "pref KEY = VALUE" or "pref KEY not set".
		return Play.run("pref " + key).Trim();
	}

	// a stored last time set back by the game's own setter, as time away from the game leaves it
	static void setBack(string key, TimeSpan time)
	{
		// The stored value is a tick count in a string; subtracting time.Ticks makes it look that
		// much older. Example: 31 minutes is 18,600,000,000 ticks.
		GlobeData_UI.GetInstance.setString(key, (long.Parse(GlobeData_UI.GetInstance.getString(key)) - time.Ticks).ToString());
	}

	[Fact]
	public void belowFiveOneComesBackEachHalfHourWithItsCountdownOnTheMapAndInALevel()
	{
		Play.fresh();
		toMap(true);
		startLevel();
		Play.swap(Play.move());
		string map = Play.run("click stopTheGame", "wait 1", "click endGame", "wait 5", "labels");
		// One level took one energy, so 4/5, and the half-hour countdown has just begun.
		Assert.Contains("myAllEnegry_2: 4/5", map);
		Assert.Matches("enegryZTime: 29:5[0-9]", map);

		GlobeData_UI.GetInstance.setInData(KeyType.ENERGY, 1);
		startLevel();
		Play.swap(Play.move());
		string level = Play.run("click stopTheGame", "wait 1", "click againThisLevel", "wait 1", "labels");
		// With 1 energy, playing again uses it: 0 left and the countdown running.
		Assert.Contains("enegryNums_0: 0", level);
		Assert.Matches("enegryLabel_Description: 29:[0-9][0-9]", level);

		// away until twenty seconds before the half hour ends: the countdown goes on and gives one
		Program.end();
		// Moving the last time back by the seconds left minus 20 leaves 20 seconds: with 1790
		// seconds left it moves back 1770.
		setBack("OldTime", TimeSpan.FromSeconds(GlobeData_UI.GetInstance.getInt("OldTimeLeft", 0) - 20));
		Program.start();
		Assert.Matches("enegryZTime: 00:[01][0-9]", Play.run("wait 1", "click goNextLevel", "wait 1", "labels"));
		map = Play.run("wait 20", "labels");
		// Twenty seconds later one energy is back and the next countdown starts.
		Assert.Contains("myAllEnegry_2: 1/5", map);
		Assert.Matches("enegryZTime: 29:5[0-9]", map);
	}

	[Fact]
	public void timeAwayCountsByTheNetworkTimeWhenReachableAndByTheLocalClockWhenNot()
	{
		GameServer.Server server = TestServer.start();
		try {
			Play.fresh();
			toMap(true);
			GlobeData_UI.GetInstance.setInData(KeyType.ENERGY, 4);
			startLevel();
			Play.swap(Play.move());
			Play.run("click stopTheGame", "wait 1", "click endGame", "wait 5");
			// Starting the level took one of the 4.
			Assert.Equal("pref energy = 3", pref("energy"));
			// Waits until the network time of that change has been stored.
			TestServer.runUntil(() => GlobeData_UI.GetInstance.hasKey("quitTimeKey"));

			// the network time of the last change is half an hour back; the local clock says no time passed
			Program.end();
			// Only the network-time key is moved back 31 minutes, so one energy coming back (3 to
			// 4) shows that the network time counted.
			setBack("quitTimeKey", TimeSpan.FromMinutes(31));
			Program.start();
			TestServer.runUntil(() => GlobeData_UI.GetInstance.pullIntData(KeyType.ENERGY) == 4);
			Assert.Contains("myAllEnegry_2: 4/5", Play.run("wait 1", "click goNextLevel", "wait 1", "labels"));

			// no network: the local clock of the last quit counts
			Environment.SetEnvironmentVariable("GAME_REACHABILITY", "NotReachable");
			Program.end();
			// With no network, the local quit time moved back 31 minutes gives one more: 5/5.
			setBack("OldTime", TimeSpan.FromMinutes(31));
			Program.start();
			Assert.Contains("myAllEnegry_2: 5/5", Play.run("wait 1", "click goNextLevel", "wait 1", "labels"));
		} finally {
			Environment.SetEnvironmentVariable("GAME_REACHABILITY", null);
			server.stop();
		}
	}

	[Fact]
	public void energyIsBoughtWithCoinsOnTheMapAndInALevelAndNotWithoutThem()
	{
		Play.fresh();
		toMap(false);
		GlobeData_UI.GetInstance.setInData(KeyType.ENERGY, 1);
		startLevel();
		Play.swap(Play.move());
		// With no energy left, playing again opens the energy panel instead.
		Assert.Contains("panel enegryObjs", Play.run("click stopTheGame", "wait 1", "click againThisLevel", "wait 1", "panels"));
		// With 0 coins the purchase opens the not-enough panel and energy stays 0.
		Assert.Contains("panel notEnoughMoneyObjs", Play.run("click purchseEnegry_1", "wait 1", "panels"));
		Assert.Equal("pref energy = 0", pref("energy"));

		string map = Play.run("click stopTheGame", "wait 1", "click endGame", "wait 5", "click purchseMyEnegry", "wait 1", "click purchseEnegry_2", "wait 1", "show");
		Assert.Contains("panel notEnoughMoneyObjs", map);
		Assert.Contains("myAllMoney: 0", map);
		Assert.Contains("myAllEnegry_2: 0/5", map);

		// The gift's 2000 coins pay 80 for five energy: 1920 left, 5/5.
		map = Play.run("click closeTheNotEnoughMoneyObjs", "click getTheGift", "click purchseEnegry_1", "wait 1", "show");
		Assert.Contains("labelSuccse: 体力+5", map);
		Assert.Contains("myAllMoney: 1920", map);
		Assert.Contains("myAllEnegry_2: 5/5", map);

		// in a level with no energy left: bought, and the level starts again
		Play.run("click closeTips", "wait 1");
		GlobeData_UI.GetInstance.setInData(KeyType.ENERGY, 1);
		startLevel();
		Play.swap(Play.move());
		Play.run("click stopTheGame", "wait 1", "click againThisLevel", "wait 1", "click purchseEnegry_1", "wait 1");
		// Another 80: 1920 - 80 = 1840, energy 5; the restarted level then takes one, leaving 4.
		Assert.Equal("pref money = 1840", pref("money"));
		Assert.Equal("pref energy = 5", pref("energy"));
		Play.run("click closeTheGetObjs", "wait 5");
		Assert.Equal("pref energy = 4", pref("energy"));

		GlobeData_UI.GetInstance.setInData(KeyType.ENERGY, 0);
		Play.run("wait 5");
		Play.swap(Play.move());
		Play.run("click stopTheGame", "wait 1", "click againThisLevel", "wait 1", "click purchseEnegry_2", "wait 1");
		// The second offer costs 500: 1840 - 500 = 1340. The level restarts with 20 moves while
		// energy stays 0, so this start takes none.
		Assert.Equal("pref money = 1340", pref("money"));
		Assert.Contains("myStep: 20", Play.run("click closeTheGetObjs", "wait 5", "labels"));
		Assert.Equal("pref energy = 0", pref("energy"));
	}

	[Fact]
	public void unlimitedEnergyBoughtWithCoinsLastsThirtyDaysAndThenEnds()
	{
		Play.fresh();
		toMap(true);
		GlobeData_UI.GetInstance.setInData(KeyType.ENERGY, 0);
		Play.run("click purchseMyEnegry", "wait 1", "click purchseEnegry_2", "wait 1", "click closeTips", "wait 1");
		// the purchase time is kept once the network time has answered (here: no server, the local clock)
		TestServer.runUntil(() => GlobeData_UI.GetInstance.hasKey(DontDestroyObj.stringOfPurchseenegry_NoInternet));
		// The flag is stored and 500 coins are taken: 2000 - 500 = 1500; a level start then leaves
		// energy at 0.
		Assert.Equal("pref energy_inf = 1", pref("energy_inf"));
		Assert.Equal("pref money = 1500", pref("money"));
		startLevel();
		Assert.Equal("pref energy = 0", pref("energy"));

		// thirty-one days after the purchase
		Program.end();
		// 31 days back is past the 30-day span: the flag goes to 0, energy shows 5/5, and the next
		// start takes one again.
		setBack(DontDestroyObj.stringOfPurchseenegry_NoInternet, TimeSpan.FromDays(31));
		Program.start();
		Assert.Contains("myAllEnegry_2: 5/5", Play.run("wait 1", "click goNextLevel", "wait 1", "labels"));
		Assert.Equal("pref energy_inf = 0", pref("energy_inf"));
		startLevel();
		Assert.Equal("pref energy = 4", pref("energy"));
	}

	[Fact]
	public void theShopAndTheBoxesTakeTheirPriceInCoinsAndAddTheTools()
	{
		Play.fresh();
		toMap(false);
		string shop = Play.run("click setDataOfTheShopList", "wait 1", "click itemsListShopGrid/1/purchShopGoods", "wait 1", "show");
		// With 0 coins, the 80-coin item opens the not-enough panel and no tool is stored.
		Assert.Contains("label 1/numPrice: 80", shop);
		Assert.Contains("panel notEnoughMoneyObjs", shop);
		Assert.Equal("pref tools_shuanxin not set", pref("tools_shuanxin"));
		// the single hammer shown free is given free the first time
		Assert.Contains("label 3/numPrice: 免费", shop);
		// The free hammer gives one and then costs 40.
		shop = Play.run("click closeTheNotEnoughMoneyObjs", "click itemsListShopGrid/3/purchShopGoods", "wait 1", "show");
		Assert.Contains("label getGoodsObjs/myGetDescription: x1", shop);
		Assert.Contains("label 3/numPrice: 40", shop);
		Assert.Equal("pref tools_chuizi = 1", pref("tools_chuizi"));

		Play.run("click getGoodsObjs/closeTheShowOfGoodsGet", "click closeTheShopAllObjs", "click getTheGift", "click closeTips", "wait 1");
		shop = Play.run("click setDataOfTheShopList", "wait 1", "click itemsListShopGrid/1/purchShopGoods", "wait 1", "show");
		Assert.Contains("panel getGoodsObjs", shop);
		Assert.Contains("label getGoodsObjs/myGetDescription: x3", shop);
		// After the gift, item 1 costs 80: 2000 - 80 = 1920, adding 3 refresh tools.
		Assert.Contains("myAllMoney: 1920", shop);
		Assert.Equal("pref tools_shuanxin = 3", pref("tools_shuanxin"));
		Assert.DoesNotContain("panel getGoodsObjs", Play.run("click getGoodsObjs/closeTheShowOfGoodsGet", "wait 1", "panels"));

		// the middle box: energy, refresh, hammer and the row tool, three each
		shop = Play.run("click setDataOfTheBoxList", "wait 1", "click itemsListBoxGrid/1/purchBoxGoods", "wait 1", "show");
		// The 300-coin box: 1920 - 300 = 1620; energy 5 + 3 = 8, refresh 3 + 3 = 6, hammer 1 + 3 =
		// 4, row tool 3; the swap tool stays unset.
		Assert.Contains("label 1/numPrice: 300", shop);
		Assert.Contains("myAllMoney: 1620", shop);
		Assert.Contains("myAllEnegry_2: 8/5", shop);
		Assert.Equal("pref tools_shuanxin = 6\npref tools_chuizi = 4\npref tools_hengshu = 3\npref tools_jiaohuan not set\n", Play.run("pref tools_shuanxin", "pref tools_chuizi", "pref tools_hengshu", "pref tools_jiaohuan"));
		Assert.DoesNotContain("panel shopAllObjs", Play.run("click getGoodsObjs/closeTheShowOfGoodsGet", "click closeTheShopAllObjs", "wait 1", "panels"));
	}

	[Fact]
	public void theShopInALevelSellsTheGoodsAndBoxesOfTheTablesAndTheToolCountsFollow()
	{
		Play.fresh();
		toMap(true);
		startLevel();
		string shop = Play.run("click setDataOfTheShopList", "wait 1", "click itemsListShopGrid/1/purchShopGoods", "wait 1", "show");
		// In a level the shop lists items from its own table; item 1 gives 3, shown as daoJu_2.
		Assert.Contains("label 14/numPrice: 400", shop);
		Assert.Contains("label getGoodsObjs/myGetDescription: x3", shop);
		Assert.Contains("myAllMoney_2: 1920", shop);
		Assert.Contains("daoJu_2: 3", shop);

		// the middle box: energy, refresh, hammer and the row tool, three each
		shop = Play.run("click getGoodsObjs/closeTheShowOfGoodsGet", "click setDataOfTheBoxList", "wait 1", "click itemsListBoxGrid/1/purchBoxGoods", "wait 1", "show");
		Assert.Contains("label 1/numPrice: 300", shop);
		Assert.Contains("myAllMoney_2: 1620", shop);
		// The box adds 3 to each counter: daoJu_1 0 to 3, daoJu_2 3 to 6.
		Assert.Contains("daoJu_1: 3", shop);
		Assert.Contains("daoJu_2: 6", shop);
	}

	static string toCashList()
	{
		// The first top-up offer appears after the gift and is closed before the first cash offer
		// is clicked.
		Play.toMap("click getTheGift", "click closeTips");
		Assert.Contains("panel firstCashTips", Play.run("panels"));
		Assert.DoesNotContain("panel firstCashTips", Play.run("click closeFirstCashTable", "wait 1", "panels"));
		return Play.run("click setDataOfTheCashList", "wait 1", "click itemsListCashGrid/0/purchCashGoods", "wait 1", "show");
	}

	[Fact]
	public void coinsAreToppedUpOnlyThroughAPayChannelAndAPaymentThatGoesThrough()
	{
		Play.fresh();
		string map = toCashList();
		// With no channel set, the first offer shows its price but buying only shows a notice
		// text, and coins stay at 2000.
		Assert.Contains("label 0/numPrice: 2", map);
		Assert.Contains("starsRewardTips: 封测版本暂未开通充值", map);
		Assert.Contains("myAllMoney: 2000", map);

		Environment.SetEnvironmentVariable("GAME_CHANNEL", "0");
		try {
			Play.fresh();
			toCashList();
			Assert.Contains("myAllMoney: 2000", Play.run("wait 5", "labels"));
			// A pay call succeeds only for the code of the pending offer: 002 is refused and 001
			// adds 400, 2000 + 400 = 2400.
			Assert.False(cn.sharesdk.unity3d.ShareSDK.pay("MM_PAYCODE_002"));
			Assert.True(cn.sharesdk.unity3d.ShareSDK.pay("MM_PAYCODE_001"));
			map = Play.run("wait 1", "show");
			Assert.Contains("label getGoodsObjs/myGetDescription: x400", map);
			Assert.Contains("myAllMoney: 2400", map);

			Play.run("click getGoodsObjs/closeTheShowOfGoodsGet", "click itemsListCashGrid/0/purchCashGoods", "wait 1");
			// The same offer a second time adds 200: 2600.
			Assert.True(cn.sharesdk.unity3d.ShareSDK.pay("MM_PAYCODE_001"));
			Assert.Contains("myAllMoney: 2600", Play.run("wait 1", "labels"));

			// no first top-up offer once topped up
			Play.restart();
			// After a top-up, the first top-up offer no longer appears on the map.
			Assert.DoesNotContain("firstCashTips", Play.run("wait 1", "click goNextLevel", "wait 2", "panels"));
		} finally {
			Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
		}
	}

	[Fact]
	public void theTopUpListIsTheChannelsTableWithEachOfferAskingItsCode()
	{
		Environment.SetEnvironmentVariable("GAME_CHANNEL", "2");
		try {
			Play.fresh();
			string map = toCashList();
			// Channel 2's table fills the list: its third offer gives 2100, 3600 is not listed,
			// and the pay call takes that channel's code.
			Assert.Contains("label 2/numDescription: x2100", map);
			Assert.DoesNotContain("x3600", map);
			Assert.True(cn.sharesdk.unity3d.ShareSDK.pay("DX_PAYCODE_245"));
		} finally {
			Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
		}
	}
}
