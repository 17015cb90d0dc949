/*
 * Plays the level-select map through the Play text player and matches what it prints: labels,
 * sprites, buttons, panels and the camera. firstVisit gives a new player on a new prefs file.
 * visit writes progress straight into the stored data through GlobeData_UI and restarts, so the
 * map reads that progress when it loads. Every test calls firstVisit before visit, so visit always
 * writes into that test's own prefs file. Most expected lines end in "\n", so a value such as 6
 * cannot also match 60.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

// The level map (issue 11), played through the player.
public class MapJobs
{
	/// <summary>
	/// A property rather than a stored instance, so each use asks GetInstance again instead of
	/// keeping the instance from an earlier start.
	/// </summary>
	static GlobeData_UI gdu { get { return GlobeData_UI.GetInstance; } }

	// a new player on the map: the intro story skipped
	static string firstVisit()
	{
		// A new prefs file and StartMenu; toMap then clicks through the intro story and returns
		// the map's first "show" and "sprites" output.
		Play.fresh();
		return Play.toMap("show", "sprites");
	}

	// progress as the game stores it, then the game started again and the map opened
	static string visit(int maxLevel, params int[] stars)
	{
		// Written before the restart so the next start reads them; the stars list is written only
		// when stars are given, so visit(15) leaves any stored stars as they were.
		gdu.setInt("MaxLevel", maxLevel);
		if (stars.Length > 0) {
			gdu.setDatasInList("StarsInSignleLevel", new List<int>(stars));
		}
		// A later start does not replay the story, so goNextLevel and three seconds of waiting
		// lead from the menu straight to the map.
		Play.restart();
		return Play.run("click goNextLevel", "wait 3", "show", "sprites");
	}

	// the lines that start with a pattern
	static int count(string text, string pattern)
	{
		// The pattern is a regular expression anchored at the start of each line, for example
		// count(s, @"label \d+/mylevel") counts every bubble's level label but not a line that
		// only contains one.
		return Regex.Matches(text, "^" + pattern, RegexOptions.Multiline).Count;
	}

	[Fact]
	public void topBarShowsCoinsEnergyAndStarsWithTheTexts()
	{
		string s = firstVisit();
		// A new game starts with 0 coins, 5 of 5 energy and 0 stars.
		Assert.Contains("label GlobelUICtrl/myAllMoney: 0\n", s);
		Assert.Contains("label GlobelUICtrl/myAllEnegry_2: 5/5\n", s);
		Assert.Contains("label GlobelUICtrl/myAllStar: 0\n", s);
		// The expected rank title is taken from the loaded text table, so the test follows that
		// table rather than fixed text.
		Assert.Contains("label GlobelUICtrl/nameOfRank: " + CSVDataInfo.GetInstance.TextInfosLanguage[26] + "\n", s);
		// The star total is the sum of the stored list: 3 + 2 + 1 = 6.
		Assert.Contains("label GlobelUICtrl/myAllStar: 6\n", visit(3, 3, 2, 1));
	}

	[Fact]
	public void theMapHasNoButtonForWhatItsScreenDoesNotShow()
	{
		// For each button that the map does not show, the player prints "no NAME on the screen",
		// and clicking it changes neither coins nor energy.
		string s = firstVisit() + Play.run("click addAllData", "click bossButton", "click startGame", "click getEveryDayReward");
		foreach (string b in new string[] { "addAllData", "bossButton", "startGame", "getEveryDayReward" }) {
			Assert.Contains("no " + b + " on the screen", s);
		}
		Assert.Equal(0, gdu.pullIntData(KeyType.MONEY));
		Assert.Equal(5, gdu.pullIntData(KeyType.ENERGY));
	}

	[Fact]
	public void bigMapsUnlockWithProgressAndTheLockFliesAwayTheFirstTime()
	{
		firstVisit();
		// With 15 levels reached, the second big map is still locked and three left-side lock
		// sprites remain.
		string s = visit(15);
		Assert.Contains("bigMaps/1 cannot be clicked now", Play.run("click bigMaps/1"));
		Assert.Equal(3, count(s, "sprite lock/left"));

		// After this value is written, the next start turns bigMaps/1 into a button, removes one
		// lock and stores the fly-away key, so the lock animation is tied to that key.
		gdu.setInt("BossLevelIsPassNow0", 0);
		Assert.False(gdu.hasKey("flyTheLockAwayFromTheBigMap15"));
		s = visit(15);
		Assert.Contains("button bigMaps/1\n", s);
		Assert.Equal(2, count(s, "sprite lock/left"));
		Assert.True(gdu.hasKey("flyTheLockAwayFromTheBigMap15"));
		// While the first map is open, the second big map cannot be clicked.
		Assert.Contains("bigMaps/1 cannot be clicked now", Play.run("click bigMaps/0", "wait 2", "click bigMaps/1"));
		Play.restart();
		// On a later start the count stays at 2 even after only 0.6 seconds, so the unlocked map
		// is already drawn without its lock.
		Assert.Equal(2, count(Play.run("click goNextLevel", "wait 0.6", "sprites"), "sprite lock/left"));
	}

	[Fact]
	public void openingAMapShowsItsFifteenBubblesAndBackClosesIt()
	{
		firstVisit();
		visit(3, 3, 2, 1);
		string s = Play.run("click bigMaps/0", "wait 2", "labels", "sprites");
		// With MaxLevel 3, bubbles 0 to 3 (levels 1 to 4) carry level labels and the other 11
		// carry locks: 4 + 11 = 15. Bubble indexes are zero-based, so bubble 3 shows level 4.
		Assert.Equal(4, count(s, @"label \d+/mylevel"));
		Assert.Contains("label 3/mylevel: 4\n", s);
		Assert.Equal(11, count(s, @"sprite (\d+)/myLock"));
		Assert.Contains("sprite 14/myLock\n", s);
		// Level 2 won 2 stars: one filled-star sprite with index 1, then a backing sprite with
		// index 2. Level 4, reached but not yet played, shows backing 0.
		Assert.Contains("sprite 1/myStars1\nsprite 1/myStarsBack2\n", s);
		Assert.Contains("sprite 3/myStarsBack0\n", s);

		// smallLevel closes the open map and brings back the big-map buttons.
		s = Play.run("click smallLevel", "wait 2", "show");
		Assert.DoesNotContain("mylevel", s);
		Assert.Contains("button bigMaps/0\n", s);
	}

	[Fact]
	public void choosingAnOpenLevelShowsItsGoalsBestScoreAndStars()
	{
		firstVisit();
		// One best score per level, index 0 being level 1: index 5 (level 6) is 3000 and index 1
		// (level 2) is 2345.
		gdu.setDatasInList("ScoreInSignleLevel", new List<int> { 3000, 2345, 1000, 3000, 3000, 3000, 3000 });
		visit(7, 3, 2, 1, 3, 3, 3, 3);
		string s = Play.run("click bigMaps/0", "wait 2", "click levelButtonPar/5", "wait 1", "labels", "sprites");
		// Button 5 opens level 6; its goals, counts and colours come from the level table, one
		// myTaskObjs row per collection goal.
		Assert.Contains("label goStartGameTab/myLevel: 6\n", s);
		Assert.Contains("label myTaskObjs0/myTaskTipsLabel0: 18\n", s);
		Assert.Contains("sprite myTaskObjs1/myTaskSprite1: orange\n", s);
		// The best score is printed with a thousands comma.
		Assert.Contains("label goStartGameTab/myMaxScore: 3,000\n", s);

		// Level 2 has only a score goal: scoreTaskLabel shows its target and no myTaskObjs row
		// appears. Its 2 stars show as one filled sprite and one backing sprite.
		s = Play.run("click backTheStarAlpha", "wait 1", "click levelButtonPar/1", "wait 1", "labels", "sprites");
		Assert.Contains("label goStartGameTab/myMaxScore: 2,345\n", s);
		Assert.Contains("label goStartGameTab/scoreTaskLabel: 900\n", s);
		Assert.Contains("sprite goStartGameTab/myStarsSprite1\nsprite goStartGameTab/myStarsBackSprite2\n", s);
		Assert.DoesNotContain("myTaskObjs", s);
	}

	[Fact]
	public void playLoadsTheLevelWithEnergyOtherwiseOpensTheEnergyPurchase()
	{
		firstVisit();
		visit(7);
		// With MaxLevel 7, button 9 (level 10) is locked.
		Assert.Contains("levelButtonPar/9 cannot be clicked now", Play.run("click bigMaps/0", "wait 2", "click levelButtonPar/9"));
		// With 0 energy, startGame stays on the map and opens the energy panel instead of loading
		// the level.
		gdu.setInData(KeyType.ENERGY, 0);
		string s = Play.run("click levelButtonPar/2", "wait 1", "click startGame", "wait 3", "show");
		Assert.Contains("scene LevelSelectMap\n", s);
		Assert.Contains("panel enegryObjs\n", s);

		// With one energy, button 2 (level 3) loads its scene with a 7x8 board and 22 moves, and
		// the start uses that energy.
		gdu.setInData(KeyType.ENERGY, 1);
		s = Play.run("click closeTheEnegryObjs", "wait 1", "click startGame", "wait 3", "show");
		Assert.Contains("scene xiao3\n", s);
		Assert.Contains("board 7x8\n", s);
		Assert.Contains("label GameUICtrl/myStep: 22\n", s);
		Assert.Equal(0, gdu.pullIntData(KeyType.ENERGY));
	}

	[Fact]
	public void bossLevelStaysLockedUntilItsFifteenLevelsArePassed()
	{
		// one level short; LevelJobs' boss test passes the fifteenth and opens it
		firstVisit();
		visit(14);
		string s = Play.run("click bigMaps/0", "wait 2", "sprites", "click bossButton");
		// 14 levels passed: the boss button keeps its lock sprite and ignores a click.
		Assert.Contains("sprite bossButton/myBossLock\n", s);
		Assert.Contains("bossButton cannot be clicked now", s);
	}

	// x, y and size of the camera as the player prints them
	static float[] camera(string s)
	{
		// Invariant culture reads "-80" and decimals the same on any machine locale; without a
		// camera line the groups are empty and float.Parse throws, failing the test.
		Match m = Regex.Match(s, @"camera (\S+) (\S+) size (\S+)");
		return new float[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) };
	}

	[Fact]
	public void dragAndWheelMoveAndZoomTheMapCameraWithinItsBounds()
	{
		// The map camera is driven by drag and wheel with the player set to the WindowsPlayer
		// platform; finally clears the variable so later tests run without it.
		Environment.SetEnvironmentVariable("GAME_PLATFORM", "WindowsPlayer");
		try {
			firstVisit();
			// The gift, its tips and the first top-up table are closed first, so nothing covers
			// the map.
			float[] c = camera(Play.run("click getTheGift", "click closeTips", "click closeFirstCashTable", "wait 1", "camera"));
			// Dragging up by 220 pixels raises the camera's y by more than 100.
			Assert.True(camera(Play.run("drag 480 320 480 100", "wait 2", "camera"))[1] > c[1] + 100f);
			// Drags past the edge stop at the corner x -80, y -110, size 480.
			Assert.Contains("camera -80 -110 size 480\n", Play.run("drag 480 100 480 600", "drag 480 100 480 600", "drag 480 100 900 100", "wait 2", "camera"));
			// One wheel step takes 50 off the size: 480 to 430. Ten steps would reach -20, but the
			// size stops at 120.
			Assert.Equal(430f, camera(Play.run("scroll 1", "wait 1", "camera"))[2]);
			Assert.Equal(120f, camera(Play.run("scroll 10", "wait 1", "camera"))[2]);
			// Zooming back out to 480 and dragging left reaches the opposite x bound, 80.
			Assert.Contains("camera 80 -110 size 480\n", Play.run("scroll -10", "wait 1", "drag 900 100 100 100", "wait 2", "camera"));
		} finally {
			Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
		}
	}

	[Fact]
	public void newPlayerGiftGivesItsCoinsOnce()
	{
		Assert.Contains("panel newPlayerGiftObj(Clone)\n", firstVisit());
		// Taking the gift shows 2000 coins in the success label.
		Assert.Contains("label getObjs/labelSuccse: 2000\n", Play.run("click newPlayerGiftObj(Clone)/getTheGift", "labels"));
		string s = Play.run("click closeTips", "click getTheGift", "show");
		Assert.DoesNotContain("newPlayerGiftObj", s);
		Assert.Contains("label GlobelUICtrl/myAllMoney: 2000\n", s);

		// The gift is not offered again on a later start, and the coins are kept.
		s = visit(0);
		Assert.DoesNotContain("newPlayerGiftObj", s);
		Assert.Contains("label GlobelUICtrl/myAllMoney: 2000\n", s);
	}

	[Fact]
	public void starRewardPaysWhenEnoughStarsAreWonAndRefusesBefore()
	{
		string s = firstVisit();
		// A new player has no stars, so no red dot is shown.
		Assert.DoesNotContain("redDot", s);
		s = Play.run("click getTheGift", "click closeTips", "click closeFirstCashTable", "wait 1", "click canGetStarReward", "wait 1", "click getStarsRewardButton", "labels");
		// With 0 stars, the reward button only shows the refusal text and energy stays at 5.
		Assert.Contains("starsRewardTips: 星星不够\n", s);
		Assert.Equal(5, gdu.pullIntData(KeyType.ENERGY));

		// Four levels with 3 stars each give 12 stars, enough for the first reward, so the red dot
		// appears.
		s = visit(4, 3, 3, 3, 3);
		Assert.Contains("sprite numsCanGetStarsReard/redDot\n", s);
		s = Play.run("click canGetStarReward", "wait 1", "click getStarsRewardButton", "labels");
		Assert.Contains("label getObjs/labelSuccse: +5\n", s);
		// The reward adds 5 energy on top of the full 5, so the bar shows 10/5: energy may go
		// above its cap.
		Assert.Contains("label GlobelUICtrl/myAllEnegry_2: 10/5\n", s);
		s = Play.run("click closeTips", "wait 1", "labels", "sprites");
		// After payment the description shows the next target, 20, and the dot goes away.
		Assert.Contains("label getStarsRewardObjs/starsRewardDescription: 20\n", s);
		Assert.DoesNotContain("redDot", s);
	}

	[Fact]
	public void mapGuideRunsOnTheFirstVisitsAndCanBeSkipped()
	{
		// The guide hand runs on the first visit; after a restart, before it is skipped, it goes
		// on and points at the first level button.
		Assert.Contains("sprite GuidetNoviceMap/handG_Scene\n", firstVisit());
		Play.restart();
		string s = Play.run("click goNextLevel", "wait 3", "click getTheGift", "click closeTips", "click bigMaps/0", "wait 2", "click levelButtonPar/0", "wait 1", "sprites");
		Assert.Contains("sprite GuidetNoviceMap/handG\n", s);

		// Skip stores EnterMapFirst = 1, and no hand appears on the next start.
		s = Play.run("click skip", "sprites", "pref EnterMapFirst");
		Assert.DoesNotContain("GuidetNoviceMap/hand", s);
		Assert.Contains("pref EnterMapFirst = 1", s);
		Play.restart();
		Assert.DoesNotContain("GuidetNoviceMap/hand", Play.run("click goNextLevel", "wait 3", "sprites"));
	}
}
