/*
 * Checks the start menu, the loading cat, the one-time intro story, music and sound settings, the
 * exit dialog and going back to the title, all through Play's printed output. Steps use "frames 1"
 * where a scene change takes exactly one frame, and "wait" where panels advance over time.
 */
using Xunit;

// Issue 10: the start menu, the loading screen, the intro story, music and sound, leaving the game.
public class MenuJobs
{
    [Fact]
    public void bootPlaysTheMusicLoadsTheTablesAndShowsTheLoadingCatWhileASceneLoads()
    {
        // A fresh boot prints no error, and the level table has exactly as many rows as
        // CalControl.maxLevel.
        Assert.DoesNotContain("error", Play.fresh());
        Assert.Equal(CalControl.maxLevel, CSVDataInfo.GetInstance.LvlInfo.Count);
        string menu = Play.run("show", "audio");
        Assert.Contains("scene StartMenu", menu);
        Assert.Contains("label UI Root/title: 萌猫消消乐", menu);
        Assert.Contains("button buttons/goNextLevel", menu);
        Assert.Contains("toggle MenuUICtrl/myMusic off", menu);
        Assert.Contains("audio DontDestroyObj: general playing, volume 1", menu);

        // Right after the click, before any frame runs, the scene is still StartMenu with the
        // loading cat shown; one frame later the next scene is in and the cat is gone.
        string loading = Play.run("click goNextLevel", "scene", "panels");
        Assert.Contains("scene StartMenu", loading);
        Assert.Contains("panel loadingCat(Clone)", loading);
        string loaded = Play.run("frames 1", "scene", "panels", "audio");
        Assert.Contains("scene AnimationScene", loaded);
        Assert.DoesNotContain("loadingCat", loaded);
        // The DontDestroyObj music keeps playing across the scene change.
        Assert.Contains("audio DontDestroyObj: general playing", loaded);
    }

    [Fact]
    public void playShowsTheStoryOnceThenTheMapAndTheSkipButtonJumpsThere()
    {
        Play.fresh();
        // The story panels advance with time: story0 after one frame, story2 after five seconds,
        // then the map three seconds later.
        Assert.Contains("panel story0", Play.run("click goNextLevel", "frames 1", "panels"));
        Assert.Contains("panel story2", Play.run("wait 5", "panels"));
        Assert.Contains("scene LevelSelectMap", Play.run("wait 3", "scene"));

        Play.restart();
        // A restart with the same prefs skips the story.
        Assert.Contains("scene LevelSelectMap", Play.run("click goNextLevel", "frames 1", "scene"));

        Play.fresh();
        // On a new game, jump leaves the story at once.
        Assert.Contains("scene LevelSelectMap", Play.run("click goNextLevel", "frames 1", "click jump", "frames 1", "scene"));
    }

    [Fact]
    public void musicAndSoundTurnOffAndOnOnTheMenuTheMapAndInALevelAndStaySetAfterARestart()
    {
        Play.fresh();
        // Turning music off keeps the track playing at volume 0; sound off sets the UI sounds to
        // volume 0.
        Assert.Contains("audio DontDestroyObj: general playing, volume 0", Play.run("click myMusic", "audio"));
        Assert.Contains("audio UI sounds volume 0", Play.run("click mySound", "audio"));

        Play.toMap();
        string map = Play.run("audio", "buttons");
        Assert.Contains("audio DontDestroyObj: general playing, volume 0", map);
        // On the map the music toggle shows the state set on the menu, and a click turns sound
        // back on.
        Assert.Contains("toggle GlobelUICtrl/myMusic on", map);
        Assert.Contains("audio UI sounds volume 1", Play.run("click GlobelUICtrl/mySound", "audio"));

        Play.run("click bigMaps/0", "wait 2", "click levelButtonPar/0", "wait 1", "click startGame", "wait 10", "click skipButton");
        // In a level each pause-menu click flips its setting again: music, off since the menu,
        // comes back at the level's volume 0.7, and sound, on since the map, goes silent.
        Play.run("click stopTheGame", "wait 1", "click stopTabObjs/myMusic", "click stopTabObjs/mySound");
        string level = Play.run("audio");
        Assert.Contains("audio audioSourceBG: bg_Clips1 playing, volume 0.7", level);
        Assert.Contains("audio SoundControl: silent, volume 0", level);

        // After a restart the last state holds: music on at volume 1 and sound off.
        Play.restart();
        string menu = Play.run("audio", "buttons");
        Assert.Contains("audio DontDestroyObj: general playing, volume 1", menu);
        Assert.Contains("audio UI sounds volume 0", menu);
        Assert.Contains("toggle MenuUICtrl/mySound on", menu);
    }

    [Fact]
    public void theBackKeyOpensTheExitDialogAndConfirmingQuits()
    {
        Play.fresh();
        // Escape opens the exit dialog and cancel closes it; confirm makes the player's output end
        // with "quit".
        string dialog = Play.run("key Escape", "show");
        Assert.Contains("panel exitDialog", dialog);
        Assert.DoesNotContain("panel exitDialog", Play.run("click cancel", "panels"));
        Assert.EndsWith("quit\n", Play.run("key Escape", "click confirm"));
    }

    [Fact]
    public void backFromTheMapGoesToTheTitle()
    {
        Play.fresh();
        Play.toMap();
        // One frame after backToUpLevel, the title is showing with its play button.
        string title = Play.run("click backToUpLevel", "frames 1", "show");
        Assert.Contains("scene StartMenu", title);
        Assert.Contains("button buttons/goNextLevel", title);
    }
}
