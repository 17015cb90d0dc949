/*
 * Covers the rank list, the community window and sharing a result. toTheMap can wait for the
 * game's server check, and playTheFirstLevel fixes the random seed so the same board and moves
 * come each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Issue 14: rank, the KTPlay community, sharing a level's result.
public class RankJobs
{
    // a first start, through the intro story to the map; with the game server the announcement opens the rank
    static void toTheMap(bool server)
    {
        Play.fresh();
        Play.toMap();
        if (server) {
            // Runs frames until the game's check says the friend rank is open, or ten seconds
            // pass.
            TestServer.runUntil(() => CheckIsOpenThing.ciot.judgeIsOpenFriendRank());
        }
    }

    // level 1 from the map to its result (a board of a fixed seed), each move the first swap that lines up three of a colour
    static string playTheFirstLevel()
    {
        // A fixed seed gives the same board, so the first-found moves and the score repeat each
        // run.
        UnityEngine.Random.seed = 14;
        Play.run("click bigMaps/0", "wait 2", "click levelButtonPar/0", "wait 1", "click startGame", "wait 10", "click skipButton");
        return Play.playToTheResult();
    }

    [Fact]
    public void rankLogsInFirstThenListsThePlayerWithTheScoreOfALevelAndIsClosedWhenSwitchedOff()
    {
        toTheMap(false);
        // With no server, the rank panel never opens, even after two clicks.
        Assert.DoesNotContain("panel rankObjs", Play.run("click createTheRankList", "wait 1", "click createTheRankList", "wait 1", "panels"));

        GameServer.Server server = TestServer.start();
        try {
            toTheMap(true);
            // With the server, the first click logs in and no panel opens yet.
            Assert.DoesNotContain("panel rankObjs", Play.run("click createTheRankList", "wait 1", "panels"));
            string result = playTheFirstLevel();
            Assert.Contains("label 0/curLevel(Clone): 1", result);
            int score = Play.number(result, "thisTimeScore(Clone)");
            Play.run("click endGame", "wait 3", "click createTheRankList", "click rankButtons0", "wait 1");
            string rank = Play.run("show", "pictures");
            Assert.Contains("panel rankObjs", rank);
            Assert.Contains("label 0/nameOfHero: 玩家", rank);
            // The rank shows the score rounded down to thousands, with a comma: 12,345 gives 12 *
            // 1000 = 12,000.
            Assert.Contains("label 0/scoreLabel: " + (score / 1000 * 1000).ToString("#,###"), rank);
            Assert.Contains("picture 0/numstexture: numTex0", rank);
            Assert.Contains("label 0/nameOfHero: 玩家", Play.run("click rankButtons1", "click refreshTheRankLists", "wait 1", "labels"));
            Assert.DoesNotContain("panel rankObjs", Play.run("click closeTheRankList", "panels"));
        }
        finally { server.stop(); }
    }

    [Fact]
    public void theCommunityWindowOpensAndClosesAndItsRewardGrantsTheItemOfItsType()
    {
        GameServer.Server server = TestServer.start();
        try {
            toTheMap(true);
            Assert.Contains("panel KTPlayCommunity", Play.run("click showTheKTPlay", "panels"));
            Assert.DoesNotContain("panel KTPlayCommunity", Play.run("click KTPlayCommunity/close", "panels"));
            // Reward type 1001 adds coins and 1004 adds to the tools_chuizi count.
            KTPlay.dispatchReward("1001", "喵币", 100);
            KTPlay.dispatchReward("1004", "锤子", 2);
            Assert.Contains("label GlobelUICtrl/myAllMoney: 100", Play.run("labels"));
            Assert.Contains("pref tools_chuizi = 2", Play.run("pref tools_chuizi"));
        }
        finally { server.stop(); }
    }

    [Fact]
    public void sharingALevelsResultGoesThroughShareSDK()
    {
        toTheMap(false);
        playTheFirstLevel();
        // Sharing shows its success text among the labels.
        Assert.Contains("分享成功", Play.run("click shareWithFriends", "labels"));
    }
}
