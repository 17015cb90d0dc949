/*
 * Plays whole levels through Play, which takes commands as strings (clicks, swaps, waits) and
 * returns the screen as text lines such as "label path: value" or "pref key = value". Each case
 * starts a fresh player with enter. enter can store progress and restart so the wanted level is
 * open, and fixes the random seed to the level number so its board is the same every run. The
 * asserts read that text, so a renamed label, panel or sprite breaks them just as a rule change
 * would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Issue 15: playing a level from start to result, through the player.
public class LevelJobs
{
    // a new player from the intro story to the map; with progress stored (levels passed, guides seen) the game
    // is started again on it; then the level is chosen on the first big map and started (its tiles of a fixed seed)
    static string enter(int level, int passed = 0)
    {
        Play.fresh();
        Play.toMap();
        if (passed > 0) {
            // Stored progress is the levels passed plus a guide count of 44. restart then reloads
            // the game with it.
            GlobeData_UI.GetInstance.setInt("MaxLevel", passed);
            GlobeData_UI.GetInstance.setInt("guidetN", 44);
            Play.restart();
            Play.run("click goNextLevel", "wait 3");
        }
        // The seed is set just before the level starts, so its tiles come out the same each run.
        UnityEngine.Random.seed = level;
        // levelButtonPar children count from 0, so level n is child n - 1.
        return Play.run("click bigMaps/0", "wait 2", "click levelButtonPar/" + (level - 1), "wait 1", "click startGame", "wait 1", "show");
    }

    // the seconds left on a time-limited level
    static int clock(string screen)
    {
        // "01:30" gives 1 × 60 + 30 = 90 seconds.
        Match m = Regex.Match(screen, @"myTime: (\d+):(\d+)");
        return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
    }

    [Fact]
    public void enteringALevelBuildsItsBoardFromTheMapShowsTheGoalsThenStarts()
    {
        string s = enter(1);
        Assert.Contains("scene xiao3", s);
        Assert.Contains("board 7x7\n", s);
        Assert.Contains("row 0: G G R Y G G O\n", s);
        Assert.Contains("label GameUICtrl/myStep: 20\n", s);
        Assert.Contains("label GameUICtrl/scoreTaskLabel: 900\n", s);
        Assert.Contains("label taskTipsObj/nameOfTaskTips: 完成所有目标就能过关！\n", s);
        // A swap made while the goal tips are shown costs no move.
        Assert.Contains("label GameUICtrl/myStep: 20\n", Play.run("swap 1 0 2 0", "wait 1", "labels"));

        // Once the tips are skipped, the same swap costs a move: 20 becomes 19.
        s = Play.run("wait 10", "click skipButton", "swap 1 0 2 0", "wait 3", "labels");
        Assert.DoesNotContain("taskTipsObj", s);
        Assert.Contains("label GameUICtrl/myStep: 19\n", s);
    }

    [Fact]
    public void swappingNeighboursByDragOrTwoClicksClearsALineScoresAndRefillsAndANoLineSwapGoesBack()
    {
        enter(1);
        Play.run("wait 10", "click skipButton");
        string before = Play.run("board");
        // A swap that makes no line goes back. Board, moves and score are unchanged, and both
        // tiles rest on their cells.
        string s = Play.run("swap 0 0 0 1", "wait 2", "board", "labels");
        Assert.Contains(before, s);
        Assert.Contains("label GameUICtrl/myStep: 20\n", s);
        Assert.Contains("label GameUICtrl/myScore: 0\n", s);
        CalControl cal = UnityEngine.Object.FindObjectOfType<CalControl>();
        Assert.Equal(cal.elementPos[0, 0], cal.elements_self[0, 0].transform.position);
        Assert.Equal(cal.elementPos[0, 1], cal.elements_self[0, 1].transform.position);

        // the R of row 0 to the left lines up three up column 1: they go (60 a line of three), the tiles above fall in
        s = Play.run("swap 1 0 2 0", "wait 3", "board", "labels");
        Assert.Contains("label GameUICtrl/myStep: 19\n", s);
        Assert.Contains("label GameUICtrl/myScore: 60\n", s);
        // " ." would be an empty cell. There is none once the refill is done.
        Assert.DoesNotContain(" .", s);
        Assert.Contains("row 0: G Y G Y G G O\n", s);

        int score = Play.number(s, "myScore");
        string[] m = Play.move().Split(' ');
        // Play.move finds a swap, which is played as two cell clicks instead of a drag.
        s = Play.run("cell " + m[0] + " " + m[1], "cell " + m[2] + " " + m[3], "wait 3", "board", "labels");
        Assert.Contains("label GameUICtrl/myStep: 18\n", s);
        Assert.True(Play.number(s, "myScore") > score);
        Assert.DoesNotContain(" .", s);
        Assert.DoesNotContain("error", s);
    }

    [Fact]
    public void movesCountDownWithAWarningAtFiveLeftAndAnIdleBoardShowsAHint()
    {
        // Level 13, with 12 levels passed, starts with 25 moves.
        enter(13, 12);
        Play.run("wait 9");
        // lines near the top, so the mouse of the goal stays up
        for (int left = 25; left > 5; left--) {
            Assert.Contains("label GameUICtrl/myStep: " + left + "\n", Play.run("labels"));
            Play.swap(Play.move(true));
        }
        // "!" marks a hinted tile. There is none two seconds after the last move, and there is one
        // after four more.
        Assert.DoesNotContain("!", Play.run("wait 2", "board"));
        string s = Play.run("labels", "audio");
        Assert.Contains("label GameUICtrl/myStep: 5\n", s);
        // At five moves left the limit music plays, its volume matching a nonzero first decimal.
        Assert.Matches("audio audioSourceBGLimit: bg_Limit playing, volume 0\\.[1-9]", s);
        Assert.Contains("!", Play.run("wait 4", "board"));
    }

    [Fact]
    public void reachingTheGoalsWinsTurnsTheLeftMovesIntoBonusAndStoresStarsScoreAndMaxLevelAndAWinGivesBackTheEnergyTheLevelTook()
    {
        enter(1);
        Play.run("wait 10", "click skipButton");
        // Entering the level took one energy, leaving 4.
        Assert.Contains("pref energy = 4", Play.run("pref energy"));
        // the moves left and the score just after the move that reaches three stars (2400), which ends the level
        int left = 0, score = 0;
        for (int n = 0; n < 40 && !Play.run("panels").Contains("winOrLose"); n++) {
            string l = Play.run("swap " + Play.move(), "wait 1", "labels");
            // Recording stops once the score reaches 2400, so left and score are from the move
            // that reached three stars.
            if (score < 2400) {
                left = Play.number(l, "myStep");
                score = Play.number(l, "myScore");
            }
            Play.run("wait 2");
        }
        string s = Play.run("wait 5", "show", "sprites");
        int final = Play.number(s, "thisTimeScore(Clone)");
        // Each move left adds at least 1000. For example, 4 left at 2500 means a final score of at
        // least 6500.
        Assert.True(left > 0 && final >= score + 1000 * left);
        Assert.Contains("label GameUICtrl/myStep: 0\n", s);
        Assert.Contains("sprite thisTimeScore(Clone)/Sprite: jiesuan_fentiao\n", s);
        Assert.Contains("sprite starsObjs(Clone)/2\n", s);
        Assert.Contains("pref MaxLevel = 1", Play.run("pref MaxLevel"));
        Assert.Contains("pref StarsInSignleLevel = 3", Play.run("pref StarsInSignleLevel"));
        Assert.Contains("pref ScoreInSignleLevel = " + final, Play.run("pref ScoreInSignleLevel"));
        // The win gives back the energy the level took, returning it to 5.
        Assert.Contains("pref energy = 5", Play.run("pref energy"));

        s = Play.run("click goNextLevel", "wait 1", "show");
        Assert.Contains("panel goStartGameTab(Clone)\n", s);
        Assert.Contains("label 0/myLevel(Clone): 2\n", s);
        s = Play.run("click startGame", "wait 3", "show");
        Assert.DoesNotContain("winOrLose", s);
        Assert.Contains("label GameUICtrl/myStep: 20\n", s);
        Assert.Contains("label GameUICtrl/myScore: 0\n", s);
    }

    [Fact]
    public void runningOutOfTimeOffersThreeFreeContinuesThenOneThroughTheCarrierAndOtherwiseLoses()
    {
        enter(14, 13);
        string s = Play.run("wait 9", "swap " + Play.move(true, "G"), "wait 3", "labels");
        // The clock starts at 1:30. After one move and three seconds it reads 1:2x.
        Assert.Contains("label GameUICtrl/myTime: 01:2", s);
        s = Play.run("wait 74", "labels", "audio");
        Assert.Contains("label GameUICtrl/myTime: 00:1", s);
        Assert.Matches("audio audioSourceBGLimit: bg_Limit playing, volume 0\\.[1-9]", s);

        // Three free continues, counted 3, 2, 1. Each brings the clock back into 00:1x.
        for (int free = 3; free > 0; free--) {
            s = Play.run("wait 20", "panels", "labels");
            Assert.Contains("panel purchseBefor\n", s);
            Assert.Contains("label purchseBefor/timeOrStepMoneyLabel: 免费\n", s);
            Assert.Contains("label purchseBefor/timeLastNumbersLabel: " + free + "\n", s);
            s = Play.run("click sureButtonOnLosePurch1", "wait 1", "panels", "labels");
            Assert.DoesNotContain("purchseBefor", s);
            Assert.Contains("label GameUICtrl/myTime: 00:1", s);
        }
        s = Play.run("wait 20", "labels");
        // The fourth continue costs 2 and shows no counter.
        Assert.Contains("label purchseBefor/timeOrStepMoneyLabel: 2\n", s);
        Assert.DoesNotContain("timeLastNumbersLabel", s);
        // the paid continue goes through the carrier's billing, not open without a channel
        Assert.Contains("label GameUICtrl/showTipsLabel: 封测版本暂未开通充值", Play.run("click sureButtonOnLosePurch1", "wait 1", "labels"));
        // The paid continue shows the tip and no continue button appears.
        Assert.Contains("no continueAfterPayForMyGame on the screen", Play.run("click continueAfterPayForMyGame"));

        s = Play.run("click loseTheGame", "wait 2", "show", "sprites");
        Assert.Contains("panel winOrLose(Clone)\n", s);
        Assert.DoesNotContain("purchseBefor", s);
        Assert.Contains("label 0/curLevel(Clone): 14\n", s);
        Assert.Contains("sprite thisTimeScore(Clone)/Sprite: jiesuan_fentiao_an\n", s);
        // A loss shows no stars and leaves MaxLevel at 13.
        Assert.DoesNotContain("starsObjs", s);
        Assert.Contains("pref MaxLevel = 13", Play.run("pref MaxLevel"));

        s = Play.run("click againThisLevel", "wait 3", "show");
        Assert.DoesNotContain("winOrLose", s);
        // Playing again resets the clock to 1:30 and the goal to 25.
        Assert.Contains("label GameUICtrl/myTime: 01:30\n", s);
        Assert.Contains("label GameUICtrl/myTask0: 25\n", s);
    }

    [Fact]
    public void afterTheFifteenthLevelTheNextIsItsBossAndBackToTheMap()
    {
        enter(15, 14);
        Play.run("wait 9");
        string s = Play.playToTheResult();
        Assert.Contains("sprite thisTimeScore(Clone)/Sprite: jiesuan_fentiao\n", s);
        s = Play.run("click goNextLevel", "wait 3", "scene", "buttons", "sprites");
        // After level 15, next goes back to the map with the boss button unlocked.
        Assert.Contains("scene LevelSelectMap", s);
        Assert.Contains("button Map/bossButton\n", s);
        Assert.DoesNotContain("myBossLock", s);
        // the boss's start window shows its goal and no level number
        s = Play.run("click bossButton", "wait 1", "labels");
        Assert.DoesNotContain("goStartGameTab/myLevel", s);
        Assert.Contains("label myTaskObjs0/myTaskTipsLabel0: 12\n", s);
        s = Play.run("click startGame", "wait 3", "show");
        // The boss board is 8 by 8, with 30 moves and a goal of 12.
        Assert.Contains("board 8x8\n", s);
        Assert.Contains("label GameUICtrl/myStep: 30\n", s);
        Assert.Contains("label GameUICtrl/myTask0: 12\n", s);
        Assert.Contains("scene LevelSelectMap", Play.run("click stopTheGame", "wait 1", "click endGame", "wait 3", "scene"));
    }

    [Fact]
    public void pauseStopsTheGameAndItsSpeedSetsHowFastTimeRuns()
    {
        enter(8, 7);
        Play.run("wait 9", "swap " + Play.move(), "wait 1");
        string s = Play.run("click stopTheGame", "wait 1", "panels", "labels");
        Assert.Contains("panel stopTabObjs\n", s);
        int t = clock(s);
        // While paused the clock does not move.
        Assert.Equal(t, clock(Play.run("wait 5", "labels")));
        s = Play.run("click speedToggle2", "click endStopTheGame", "wait 5", "panels", "labels");
        Assert.DoesNotContain("stopTabObjs", s);
        // After the speed toggle, five seconds take 9 to 11 off the clock, about twice the normal
        // rate.
        Assert.InRange(clock(s), t - 11, t - 9);
    }
}
