using System;
using UnityEngine;
using Xunit;

// Issue 17: the tools in a level, buying them, the level guide and the free-continue hint, played through the player.
public class ToolJobs
{
	static GlobeData_UI gdu { get { return GlobeData_UI.GetInstance; } }

	// a new player (the new player's gift of coins taken) who has reached the level; stored values set as the game stores them
	static string level(int n, Action stored)
	{
		Play.fresh();
		gdu.setInt("MaxLevel", n);
		// Runs after the fresh start and MaxLevel are set, but before the map opens, so the game
		// reads these values as it starts.
		stored();
		Play.toMap("click getTheGift", "click closeTips", "click bigMaps/" + n / 15, "wait 2");
		// Unlike in SpecialJobs, the guide is not skipped here, so the tests can check it.
		return Play.run("click levelButtonPar/" + n, "wait 1", "click startGame", "wait 10", "show");
	}

	// the tile the board shows at column i, row j
	static string tile(string board, int i, int j)
	{
		// The colon stops "row 1:" from matching "row 11:". The + 2 skips ": " to reach the first
		// tile.
		string row = board.Substring(board.IndexOf("row " + j + ":"));
		return row.Substring(row.IndexOf(':') + 2).Split('\n')[0].Split(' ')[i];
	}

	static void unlock(params string[] keys)
	{
		foreach (string k in keys) {
			gdu.setString(k, string.Empty);
		}
	}

	[Fact]
	public void onLevelNineTheGuideGivesAHammerThatBreaksOnlyTheCrateItPointsAt()
	{
		string s = level(8, () => { });
		Assert.Contains("label g_guiadet/label_guidet: 送你一把锤子！点击下面的锤子道具。", s);
		Assert.Contains("label GameUICtrl/daoJu_1: 1\n", s);
		Assert.Equal("W", tile(s, 0, 4));
		Assert.Contains("label g_guiadet/label_guidet: 点击木箱，用锤子把它敲碎！", Play.run("click toolsCollider0", "labels"));
		// While the guide points at the crate in column 0, a tap on another crate breaks nothing.
		Assert.Equal("W", tile(Play.run("cell 7 4", "wait 2", "board"), 7, 4));

		s = Play.run("cell 0 4", "wait 2", "show");
		Assert.NotEqual("W", tile(s, 0, 4));
		Assert.Equal("W", tile(s, 7, 4));
		Assert.Contains("label GameUICtrl/daoJu_1: 0\n", s);
		// The tool line shows the level's limit of 5 and the one use made.
		Assert.Contains("label UseTools/toolsExplain1: 本关还可使用5次，已使用1次", s);
		Assert.DoesNotContain("g_guiadet", s);
		Assert.Equal(0, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void refreshReshufflesTheBoardAndTheLineToolClearsTheColumnDragged()
	{
		string s = level(5, () => {
			unlock("shuaxin_", "hengshu_");
			gdu.setInData(KeyType.TOOLS_SHUAXIN, 2);
			gdu.setInData(KeyType.TOOLS_HENGSHU, 2);
		});
		string board = Play.run("board");
		// The count shows on the first click. The reshuffle needs the 15 seconds after it.
		Assert.Contains("label UseTools/toolsExplain0: 本关刷新不限次数，已使用1次", Play.run("click toolsCollider3", "labels"));
		s = Play.run("wait 15", "show");
		Assert.NotEqual(board, Play.run("board"));
		Assert.Contains("label GameUICtrl/daoJu_2: 1\n", s);
		Assert.Equal(1, gdu.pullIntData(KeyType.TOOLS_SHUAXIN));

		// a drag up a column from a plain tile turns it into a striped one that clears its column
		board = Play.run("board");
		int i = 0;
		// The first tile of row 2 with no mark after its colour, i.e. a plain tile.
		while (tile(board, i, 2).Length > 1) {
			i++;
		}
		// A drag from row 2 up to row 5 in that column.
		board = Play.run("click toolsCollider1", "swap " + i + " 2 " + i + " 5", "board");
		Assert.EndsWith("|", tile(board, i, 2));
		s = Play.run("wait 1", "show");
		Assert.Contains("label UseTools/toolsExplain3: 本关还可使用3次，已使用1次", s);
		Assert.Contains("label GameUICtrl/daoJu_3: 1\n", s);
		// A score above 0 shows the column was cleared.
		Assert.DoesNotContain("label GameUICtrl/myScore: 0\n", s);
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void swapExchangesAnyTwoTilesAndTheJewelToolPlacesOneJewelALevel()
	{
		level(5, () => {
			unlock("jiaohuan_", "jewel");
			gdu.setInData(KeyType.TOOLS_JIAOHUAN, 2);
			gdu.setInData(KeyType.TOOLS_JEWEL, 2);
		});
		string board = Play.run("board");
		string s = Play.run("click toolsCollider2", "cell 0 0", "cell 6 6", "show");
		Assert.Equal(tile(board, 0, 0), tile(s, 6, 6));
		Assert.Equal(tile(board, 6, 6), tile(s, 0, 0));
		Assert.Contains("label GameUICtrl/daoJu_4: 1\n", s);

		board = Play.run("wait 10", "board");
		s = Play.run("click toolsCollider4", "wait 1", "board", "labels");
		// n jewels split the text into n + 1 pieces, so one more jewel gives one more piece.
		Assert.Equal(board.Split("J+").Length + 1, s.Split("J+").Length);
		Assert.Contains("label GameUICtrl/daoJu_5: 1\n", s);
		// one jewel a level: the second is refused with the count used
		s = Play.run("wait 3", "click toolsCollider4", "wait 1", "labels");
		Assert.Contains("label UseTools/toolsExplain4: 本关还可使用1次，已使用1次", s);
		Assert.Contains("label GameUICtrl/daoJu_5: 1\n", s);
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void aLockedToolTellsItsLevelAndNoneLeftIsBoughtThroughTheCarrierInTheToolWindow()
	{
		// Set for this test only, and cleared in finally so later tests run without it.
		Environment.SetEnvironmentVariable("GAME_CHANNEL", "0");
		try {
			level(5, () => unlock("chuizi_"));
			Assert.Contains("label GameUICtrl/toolsLockTipsOnCenter: 第18关解锁", Play.run("click toolsCollider4", "labels"));
			// none left: the tool asks the carrier's billing for one, and nothing comes until it is paid
			Play.run("click toolsCollider0", "wait 1");
			// With none left, using the tool only asks for payment and adds nothing.
			Assert.Equal(0, gdu.pullIntData(KeyType.TOOLS_CHUIZI));

			string s = Play.run("click showToolsInformations_1", "wait 1", "show");
			Assert.Contains("panel purchseToolsObjs", s);
			Assert.Contains("label purchseToolsObjs/numsNeedToBuy: 1\n", s);
			Assert.Contains("label purchseToolsObjs/priceOfToos: 2\n", s);
			// The counter buttons react to being held for frames, not to a click.
			Assert.Contains("label purchseToolsObjs/numsNeedToBuy: 2\n", Play.run("press add", "frames 2", "release add", "labels"));
			Assert.Contains("label purchseToolsObjs/numsNeedToBuy: 1\n", Play.run("press cut", "frames 2", "release cut", "labels"));
			// The price is 2 a tool, so 2 hammers cost 4.
			Assert.Contains("label purchseToolsObjs/priceOfToos: 4\n", Play.run("press add", "frames 2", "release add", "click sureButtonOnToolsPurch1", "wait 1", "labels"));
			Assert.Equal(0, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
			// The counts arrive only once this payment, made with the pay code for 2 hammers, goes
			// through.
			Assert.True(cn.sharesdk.unity3d.ShareSDK.pay(gdu.setThePayCodeOfTools(KeyType.TOOLS_CHUIZI, 2)));
			s = Play.run("wait 1", "show");
			Assert.Contains("label getObjs/labelSuccse: x2", s);
			Assert.Contains("label GameUICtrl/daoJu_1: 2\n", s);
			// Coins are untouched by the tool bought this way.
			Assert.Equal(2000, gdu.pullIntData(KeyType.MONEY));

			// the hammer breaks the tile chosen
			Assert.Equal(".", tile(Play.run("click closeTheGetObjs", "wait 1", "click toolsCollider0", "cell 3 0", "wait 0.6", "board"), 3, 0));
			Assert.Empty(Engine.exceptions);
		} finally {
			Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
		}
	}

	[Fact]
	public void theFirstLevelsGuideShowsItsStepsLetsOnlyTheGuidedMoveThroughAndIsNotShownAgain()
	{
		string s = level(0, () => { });
		Assert.Contains("label g_guiadet/label_guidet: " + CSVDataInfo.GetInstance.TextInfosLanguage[1], s);
		Assert.Contains("picture GuidetNovice/tex_shows0: tex_lead0", Play.run("pictures"));
		string board = Play.run("board");
		// Any move but the guided one is refused, and the board stays as it was.
		Assert.Equal(board, Play.run("swap 0 0 1 0", "wait 2", "board"));

		s = Play.run("swap 1 4 1 3", "wait 4", "show");
		// One move used out of 20.
		Assert.Contains("label GameUICtrl/myStep: 19\n", s);
		Assert.Contains("label g_guiadet/label_guidet: " + CSVDataInfo.GetInstance.TextInfosLanguage[2], s);
		s = Play.run("swap 3 3 4 3", "wait 4", "show", "pictures");
		Assert.Contains("label g_guiadet/label_guidet: " + CSVDataInfo.GetInstance.TextInfosLanguage[3], s);
		Assert.Contains("label GuidetNovice/label_clickAny: 点击任意位置继续", s);
		Assert.Contains("picture guidetN_Black/uiTexs0: black", s);
		s = Play.run("tap 10 10", "wait 1", "show", "pictures");
		Assert.DoesNotContain("g_guiadet", s);
		Assert.DoesNotContain("guidetN_Black", s);
		// The first level's guide is stored as done (0).
		Assert.Equal(0, gdu.getInt("guidetN", -1));

		// the second level's guide skipped; neither shows again
		gdu.setInt("MaxLevel", 1);
		Play.restart();
		s = Play.run("click goNextLevel", "wait 3", "click bigMaps/0", "wait 2", "click levelButtonPar/1", "wait 1", "click startGame", "wait 10", "labels");
		Assert.Contains("label g_guiadet/label_guidet: " + CSVDataInfo.GetInstance.TextInfosLanguage[4], s);
		Assert.DoesNotContain("g_guiadet", Play.run("click skipButton", "show"));
		// A skipped guide is stored (1), so it does not show again after the restart.
		Assert.Equal(1, gdu.getInt("guidetN", -1));
		Play.restart();
		Play.run("click goNextLevel", "wait 3", "click bigMaps/0", "wait 2");
		Assert.DoesNotContain("g_guiadet", Play.run("click levelButtonPar/1", "wait 1", "click startGame", "wait 10", "show"));
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void theFirstLossOffersAFreeContinueWithAHintShownOnlyOnce()
	{
		// a level of two minutes to break twenty ice: a first move starts the clock
		level(37, () => gdu.setInt("BossLevelIsPassNow1", 0));
		// 125 seconds outlasts the two-minute clock, so the level is lost.
		string s = Play.run("swap " + Play.move(), "wait 125", "show", "sprites");
		Assert.Contains("panel purchseBefor", s);
		Assert.Contains("label purchseBefor/timeOrStepMoneyLabel: 免费", s);
		Assert.Contains("label g_guiadet/label_guidet: " + CSVDataInfo.GetInstance.TextInfosLanguage[86], s);
		Assert.Contains("sprite puisa/uiSprite: hand_", s);

		s = Play.run("click skipButton", "show", "sprites");
		Assert.DoesNotContain("g_guiadet", s);
		Assert.DoesNotContain("puisa", s);
		// The hint is stored as shown, so it does not come with a later loss.
		Assert.Equal(0, gdu.getInt("freeContinue", -1));
		s = Play.run("click sureButtonOnLosePurch1", "wait 1", "show");
		Assert.DoesNotContain("purchseBefor", s);
		// The continue adds time, so the clock is no longer at 00:00.
		Assert.DoesNotContain("label GameUICtrl/myTime: 00:00", s);
		s = Play.run("wait 20", "show");
		Assert.Contains("label purchseBefor/timeLastNumbersLabel: 2", s);
		Assert.DoesNotContain("g_guiadet", s);
		Assert.Empty(Engine.exceptions);
	}
}
