/*
 * Tests the daily sign-in, the seven-day tasks and reward codes by scripting taps through Play
 * against a TestServer whose shift moves its clock. Each test starts a new player, starts the
 * server and stops it in a finally block, then restarts the game with onTheMap and reads labels,
 * panels and the stored data through gdu. A later day is reached by setting shift back to zero and
 * storing yesterday as the day of the last sign-in.
 */
using System;
using Xunit;

// Daily sign-in, seven-day tasks and reward codes (issue 13), played through the player against the game server
// stand-in. A day passes as it would: the server's clock moves on and the game's stored day of its last sign-in is
// the day before.
public class SignInJobs
{
	/// <summary>
	/// The game's global data object: tests write progress into it before a restart and read coins,
	/// tools and counters from it after a claim.
	/// </summary>
	static GlobeData_UI gdu { get { return GlobeData_UI.GetInstance; } }

	/// <summary>
	/// Expected task texts come from the loaded language table by index, so the assertions follow
	/// the data.
	/// </summary>
	static string text(int i)
	{
		return CSVDataInfo.GetInstance.TextInfosLanguage[i];
	}

	static void newPlayer()
	{
		Play.fresh();
		Play.toMap("click getTheGift", "click closeTips");
	}

	// the game started again for a player whose furthest level is maxLevel, on the map, the first top-up window closed
	static string onTheMap(int maxLevel)
	{
		// Written before the restart so that the restarted game reads this furthest level.
		gdu.setInt("MaxLevel", maxLevel);
		Play.restart();
		// Ends with the panel and button lists so callers can check which windows opened by
		// themselves.
		return Play.run("click goNextLevel", "wait 3", "click closeFirstCashTable", "wait 1", "panels", "buttons");
	}

	// frames until the screen shows the text (the server answers in its own time); what the screen shows then
	static string until(string shown)
	{
		// Runs frames until the labels show the text, then one more frame so the returned screen
		// is the settled one.
		TestServer.runUntil(() => Play.run("labels").Contains(shown));
		return Play.run("frames 1", "labels", "panels");
	}

	[Fact]
	public void dailySignInOpensByItselfAndGivesEachDaysRewardOnce()
	{
		newPlayer();
		// No server is running yet, so the first claim has to end on this label.
		string fail = "label everyDayObjs/failLabe: 连接服务器失败，请稍后再试......\n";
		onTheMap(7);
		Play.run("click getEveryDayReward");
		Assert.Contains(fail, until(fail));

		GameServer.Server server = TestServer.start();
		// The server is one day behind the real clock, so moving shift to zero later is the next
		// day on the server.
		server.shift = TimeSpan.FromDays(-1);
		try {
			Assert.Contains("panel everyDayObjs\n", onTheMap(7));
			int money = gdu.pullIntData(KeyType.MONEY);
			Play.run("click getEveryDayReward");
			// Day one pays RewardOfEveryDay[0].rewardNums2 in coins, checked once slot 0 shows its
			// second description.
			money += gdu.RewardOfEveryDay[0].rewardNums2;
			Assert.Contains("label GlobelUICtrl/myAllMoney: " + money + "\n", until("label 0/rewardGetDescription_2"));
			Assert.DoesNotContain("panel everyDayObjs", Play.run("press getMyRewardObjs", "wait 1", "panels"));
			// Reopening the window and claiming again must not pay twice: coins stay at one
			// payment and the month count at 1.
			Play.run("click buttonsObjs0", "wait 1", "click getEveryDayReward", "wait 1");
			Assert.Equal(money, gdu.pullIntData(KeyType.MONEY));
			Assert.Equal(1, gdu.getInt("TimesOfTheMonth", 0));

			server.shift = TimeSpan.Zero;
			// Yesterday is stored as the last sign-in day, so the restarted game sees today as a
			// new day and opens the window itself.
			gdu.setString(MenuUICtrl.hadSignToday, DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
			Assert.Contains("panel everyDayObjs\n", onTheMap(7));
			int tools = gdu.pullIntData(KeyType.TOOLS_SHUAXIN);
			Play.run("click getEveryDayReward");
			Assert.Contains("label GlobelUICtrl/myAllMoney: " + (money + gdu.RewardOfEveryDay[1].rewardNums2) + "\n", until("label 1/rewardGetDescription_2"));
			Assert.Equal(tools + gdu.RewardOfEveryDay[1].rewardNums, gdu.pullIntData(KeyType.TOOLS_SHUAXIN));
			Assert.Equal(2, gdu.getInt("TimesOfTheMonth", 0));
			// Once today is signed, a restart no longer opens the window.
			Assert.DoesNotContain("panel everyDayObjs", onTheMap(7));
		} finally { server.stop(); }
	}

	[Fact]
	public void signInStartsANewCycleMoreThanThirtyDaysAfterItsFirstDay()
	{
		newPlayer();
		GameServer.Server server = TestServer.start();
		// A first sign-in 31 days back, so the second one, 31 days later, falls outside its cycle.
		server.shift = TimeSpan.FromDays(-31);
		try {
			onTheMap(7);
			Play.run("click getEveryDayReward");
			until("label 0/rewardGetDescription_2");
			server.shift = TimeSpan.Zero;
			gdu.setString(MenuUICtrl.hadSignToday, DateTime.Now.AddDays(-31).ToString("yyyy-MM-dd"));
			onTheMap(7);
			// After the gap, the first click shows this label and resets the month count to 0. The
			// next click pays day one again.
			Assert.Contains("label everyDayObjs/failLabe: 刷新签到界面，请稍等......\n", Play.run("click getEveryDayReward", "labels"));
			Assert.Equal(0, gdu.getInt("TimesOfTheMonth", 0));
			int money = gdu.pullIntData(KeyType.MONEY);
			Play.run("click getEveryDayReward");
			Assert.Contains("label GlobelUICtrl/myAllMoney: " + (money + gdu.RewardOfEveryDay[0].rewardNums2) + "\n", until("label 0/rewardGetDescription_2"));
			Assert.Equal(1, gdu.getInt("TimesOfTheMonth", 0));
		} finally { server.stop(); }
	}

	[Fact]
	public void sevenDayTasksShowTheirDaysAndAPassedLevelIsClaimedOnce()
	{
		newPlayer();
		GameServer.Server server = TestServer.start();
		server.shift = TimeSpan.FromDays(-1);
		try {
			onTheMap(5);
			Play.run("tap 320 480", "wait 1", "tap 320 480", "wait 1", "click buttonsObjs4");
			string s = until("label 6/lableOfTimeLast");
			Assert.Contains("label 0/numPrice: " + text(52) + "\n", s);
			Assert.Contains("label 1/lableOfTimeLast: " + text(70) + "\n", s);
			Assert.Contains("label 6/lableOfTimeLast: " + text(69) + "\n", s);
			int tools = gdu.pullIntData(KeyType.TOOLS_SHUAXIN);
			Play.run("click 0/askSeverToday");
			Assert.Contains("label 0/numPrice: " + text(61) + "\n", until("label 0/numPrice: " + text(61)));
			// A second click on a claimed slot adds nothing, so tools grow by one reward only.
			Play.run("click 0/askSeverToday", "wait 1");
			Assert.Equal(tools + gdu.DataOfWeekTask[0].rewardAdd_0, gdu.pullIntData(KeyType.TOOLS_SHUAXIN));

			server.shift = TimeSpan.Zero;
			onTheMap(5);
			Play.run("click buttonsObjs4");
			s = until("label 6/lableOfTimeLast");
			// On the next day slot 0 stays claimed and slot 1 becomes claimable. The countdown
			// label moves to slot 2.
			Assert.Contains("label 0/numPrice: " + text(61) + "\n", s);
			Assert.Contains("label 1/numPrice: " + text(62) + "\n", s);
			Assert.Contains("label 2/lableOfTimeLast: " + text(70) + "\n", s);

			// a day of two rewards (they sit in the second and third places), coins first: each comes with its own count
			onTheMap(7);
			// Edits the loaded data of day two before its window opens, so one claim must pay 300
			// coins and 2 tools together.
			DataOfWeekTask day = gdu.DataOfWeekTask[1];
			day.rewardNumbers = 2;
			day.reward_1 = "tou_miaobi_zu2";
			day.rewardAdd_1 = 300;
			day.reward_2 = "daoju_1";
			day.rewardAdd_2 = 2;
			int money = gdu.pullIntData(KeyType.MONEY);
			tools = gdu.pullIntData(KeyType.TOOLS_SHUAXIN);
			Play.run("click buttonsObjs4");
			until("label 6/lableOfTimeLast");
			Play.run("click 1/askSeverToday");
			until("label 1/numPrice: " + text(61));
			Assert.Equal(money + 300, gdu.pullIntData(KeyType.MONEY));
			Assert.Equal(tools + 2, gdu.pullIntData(KeyType.TOOLS_SHUAXIN));

			Play.run("click noShowWeekTaskForever");
			// After the never-show option is clicked, the map no longer has the task button.
			Assert.DoesNotContain("buttonsObjs4", onTheMap(5));
		} finally { server.stop(); }
	}

	[Fact]
	public void rewardCodeAddsItsCoinsOnceAndRefusesOthersWithTheirMessage()
	{
		newPlayer();
		GameServer.Server server = TestServer.start();
		server.split = TimeSpan.FromSeconds(0.2);
		try {
			int money = gdu.pullIntData(KeyType.MONEY);
			Play.run("click openRewardCode", "type uiInput CATCOIN100", "click send");
			Assert.Contains("label GlobelUICtrl/myAllMoney: " + (money + 100) + "\n", until("兑换成功"));
			Play.run("click openRewardCode", "type uiInput CATCOIN100", "click send");
			until("兑换失败 ：兑换码已使用过");
			Play.run("type uiInput WRONGCODE1", "click send");
			until("兑换失败 ：兑换码无效");
			// A three-letter code is refused with a label at once, with no wait for the server.
			Assert.Contains("请输入10位字符！", Play.run("type uiInput CAT", "click send", "labels"));

			// The delayed answer arrives after the window is closed. Once the run ends, no prompt
			// shows and the coins are unchanged.
			server.delay = TimeSpan.FromSeconds(0.5);
			Play.run("type uiInput CATCOIN500", "click send", "click rewardG/buttons/breakOut");
			TestServer.runUntil(() => false, 1);
			Assert.DoesNotContain("promptionLabel", Play.run("labels"));
			Assert.Equal(money + 100, gdu.pullIntData(KeyType.MONEY));
		} finally { server.stop(); }
	}
}
