/*
 * Checks the frame and sprite animations, the anchor and camera-size components, the debug keys
 * and the store answer. Each case builds a small object tree, steps the Engine one frame at a time
 * and reads back what is shown. Helpers call Engine.Reset first so objects from an earlier case
 * stop running, and they record one character per step so a whole timeline is compared as one
 * string. In the camera-size and store cases the object is inactive while the component is added,
 * so fields are set before its wake-up code runs.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The effect and layout components whose rules the scenes rest on (frame modes, sprite loops, anchors, camera sizes),
// the debug keys and the iOS purchase path.
public class EffectComponentTests
{
    // The texture shown each frame (30 a second) by a three-frame animation started 0.05 s after Start, 0.09 s a frame.
    static string frames(PlayFrameAnimation.PlayMode mode, int count)
    {
        // Reset also clears Engine.exceptions, which the helper asserts is empty once the steps
        // are done.
        Engine.Reset();
        GameObject go = new GameObject("anim");
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
        PlayFrameAnimation pfa = go.AddComponent<PlayFrameAnimation>();
        pfa.texs = new Texture[] { new Texture2D(2, 2) { name = "a" }, new Texture2D(2, 2) { name = "b" }, new Texture2D(2, 2) { name = "c" } };
        pfa.myRenderer = go.renderer;
        pfa.playMode = mode;
        pfa.isPlayOnStart = true;
        pfa.delayTime = 0.05f;
        pfa.frameOfTime = 0.09f;
        // The interval only shows in LOOP_INTERVAL, where the last frame is held for about 0.29 s
        // before the animation restarts.
        pfa.frameOfTimeInterval = 0.29f;
        string shown = "";
        for (int i = 0; i < count; i++) {
            // One step is one frame. At 30 a second a 0.09 s frame spans about three steps, which
            // is why each letter appears three times.
            Engine.Step();
            Texture t = go.renderer.sharedMaterial.mainTexture;
            // "-" marks steps before the 0.05 s delay has passed, when no texture has been set
            // yet.
            shown += t == null ? "-" : t.name;
        }
        Assert.Empty(Engine.exceptions);
        return shown;
    }

    [Fact]
    public void FrameAnimationPlaysOnceLoopsPausesOnTheLastFrameOrStopsAfterItsTimes()
    {
        // ONCE holds c, and LOOP goes straight back to a. LOOP_INTERVAL holds c for nine steps,
        // about 0.29 s, before restarting. LOOP_TIMES plays the row twice and then holds c.
        Assert.Equal("--aaabbbcccccccccccccc", frames(PlayFrameAnimation.PlayMode.ONCE, 22));
        Assert.Equal("--aaabbbcccaaabbbcccaa", frames(PlayFrameAnimation.PlayMode.LOOP, 22));
        Assert.Equal("--aaabbbcccccccccaaabbb", frames(PlayFrameAnimation.PlayMode.LOOP_INTERVAL, 23));
        Assert.Equal("--aaabbbcccaaabbbccccccccc", frames(PlayFrameAnimation.PlayMode.LOOP_TIMES, 26));
    }

    // A sprite under a UI root, its three sprites in an atlas.
    static PlayUISpritAnimation sprite(PlayUISpritAnimation.PlayMode mode)
    {
        Engine.Reset();
        GameObject root = new GameObject("root");
        UIAtlas atlas = root.AddComponent<UIAtlas>();
        atlas.spriteList.Add(new UISpriteData { name = "a", width = 100, height = 50 });
        atlas.spriteList.Add(new UISpriteData { name = "b", width = 200, height = 100 });
        atlas.spriteList.Add(new UISpriteData { name = "c", width = 50, height = 20 });
        GameObject go = new GameObject("hand");
        go.transform.parent = root.transform;
        PlayUISpritAnimation pusa = go.AddComponent<PlayUISpritAnimation>();
        pusa.uiSprite = go.AddComponent<UISprite>();
        pusa.uiSprite.atlas = atlas;
        pusa.spritNames = new string[] { "a", "b", "c" };
        pusa.frameOfTime = 0.09f;
        pusa.frameOfTimeInterval = 0.29f;
        // One step runs Start, so the sprite is ready before play is called.
        Engine.Step();
        pusa.play(mode);
        return pusa;
    }

    static string run(PlayUISpritAnimation pusa, int count)
    {
        string shown = "";
        for (int i = 0; i < count; i++) {
            // "_" marks steps in which the sprite is disabled.
            shown += pusa.uiSprite.enabled ? pusa.uiSprite.spriteName : "_";
            Engine.Step();
        }
        Assert.Empty(Engine.exceptions);
        return shown;
    }

    [Fact]
    public void SpriteLoopsStopAfterTheirTimesAtSixTenthsSizeOrTurnTheFirstTwoSpritesThroughTheInterval()
    {
        PlayUISpritAnimation times = sprite(PlayUISpritAnimation.PlayMode.LOOP_TIMES);
        Assert.Equal("aaabbbcccaaabbbcccccc", run(times, 21));
        // The last sprite c is 50 by 20 in the atlas. Six tenths of that is 30 by 12.
        Assert.Equal(30, times.uiSprite.width);
        Assert.Equal(12, times.uiSprite.height);

        // at the end of the row the first two sprites take turns (0.9 s each) until the interval (here 1.2 s) is over
        PlayUISpritAnimation other = sprite(PlayUISpritAnimation.PlayMode.Loop_PlayAnthor_INTERVAL);
        // The interval is set after play has started, and the expected string shows the longer
        // hold.
        other.frameOfTimeInterval = 1.2f;
        Assert.Equal("aaabbb" + new string('a', 28) + new string('b', 9) + "aaabb", run(other, 48));
    }

    [Fact]
    public void RotatingHandComesBackToItsPlaceTurnsShowsItsSecondSpriteAndHides()
    {
        PlayUISpritAnimation hand = sprite(PlayUISpritAnimation.PlayMode.LOOP_ROTATE);
        Transform t = hand.transform;
        // Playing LOOP_ROTATE puts the hand at (30, -30, 0) at once. After a second it is back at
        // the origin, turned to between 320 and 340 degrees.
        Assert.Equal(new Vector3(30, -30, 0), t.position);
        Engine.Run(1f);
        Assert.Equal(Vector3.zero, t.position);
        Assert.InRange(t.eulerAngles.z, 320f, 340f);
        Engine.Run(0.45f);
        Assert.Equal("b", hand.uiSprite.spriteName);
        Assert.True(hand.uiSprite.enabled);
        Engine.Run(0.25f);
        Assert.False(hand.uiSprite.enabled);
        Assert.Equal(new Vector3(30, -30, 0), t.position);
        Assert.Empty(Engine.exceptions);
    }

    static Camera camera(float size)
    {
        GameObject go = new GameObject("camera");
        go.transform.position = new Vector3(0, 0, -10);
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = size;
        return cam;
    }

    [Fact]
    public void AnchorsAreTheCornersAndSidesOfTheViewAtItsDistanceAndStayAsFirstFound()
    {
        Engine.Reset();
        // At 960 by 640 and size 5 the view is 10 high and 10 × 960 / 640 = 15 wide, so the
        // corners are ±7.5, ±5. A z of -7 lies three units in front of the camera at -10.
        Screen.SetResolution(960, 640, true);
        Camera cam = camera(5);
        SelfAnchor sa = cam.gameObject.AddComponent<SelfAnchor>();
        // A null camera gives the same corners as passing cam, the camera on the component's own
        // object.
        Assert.Equal(new Vector3(7.5f, 5f, -7f), sa.getAnchor(SelfAnchor.Fashion.RIGHT_TOP, null));
        Assert.Equal(new Vector3(-7.5f, -5f, -7f), sa.getAnchor(SelfAnchor.Fashion.LEFT_BOTTOM, cam));
        Assert.Equal(new Vector3(0f, 5f, -7f), sa.getAnchor(SelfAnchor.Fashion.CENTER_TOP, null));
        // Moving the camera changes nothing, because the anchors are kept from the first call.
        cam.transform.position = new Vector3(3, 3, -10);
        Assert.Equal(new Vector3(7.5f, 5f, -7f), sa.getAnchor(SelfAnchor.Fashion.RIGHT_TOP, null));
        // With no camera on the object and none passed, the anchor is the origin.
        Assert.Equal(Vector3.zero, new GameObject("no camera").AddComponent<SelfAnchor>().getAnchor(SelfAnchor.Fashion.CENTER, null));
    }

    // The size MyAdaptive gives a camera of size 5 when it wakes on a screen of that size.
    static float adaptedSize(int width, int height, bool onTwo)
    {
        Engine.Reset();
        Screen.SetResolution(width, height, true);
        Camera cam = camera(5);
        // The object is inactive so isAdaptiveOnTwo is set before MyAdaptive wakes on
        // SetActive(true).
        cam.gameObject.SetActive(false);
        MyAdaptive ma = cam.gameObject.AddComponent<MyAdaptive>();
        ma.isAdaptiveOnTwo = onTwo;
        cam.gameObject.SetActive(true);
        // The component turns itself off once it has sized the camera.
        Assert.False(ma.enabled);
        return cam.orthographicSize;
    }

    [Fact]
    public void ScreensAsWideAsTheStandardKeepTheSizeNarrowerOnesGrowItByTheRatio()
    {
        // 640 by 960 is the 2:3 standard, and the size becomes 7, not the 5 set. At 640 by 1136
        // the size grows by (2/3)/(640/1136) ≈ 1.18: from 7.1 with isAdaptiveOnTwo, and from 7
        // without it.
        Assert.Equal(7f, adaptedSize(640, 960, true));
        Assert.Equal(7.1f * (2f / 3f) / (640f / 1136f), adaptedSize(640, 1136, true), 3);
        Assert.Equal(7f * (2f / 3f) / (640f / 1136f), adaptedSize(640, 1136, false), 3);
    }

    [Fact]
    public void DebugKeysForgetTheGuideMarkOrEverythingStoredAndTheScreensAKeyOnlyOffADevice()
    {
        Play.fresh();
        new GameObject("keys").AddComponent<InputKeyEvent>();
        GlobeData_UI data = GlobeData_UI.GetInstance;
        data.setInt("guidetN", 3);
        data.setInt("MaxLevel", 4);
        // Key L clears only guidetN, so MaxLevel keeps its 4. Key C then clears every stored
        // value.
        Play.run("key L");
        Assert.Equal(-1, data.getInt("guidetN", -1));
        Assert.Equal(4, data.getInt("MaxLevel", -1));
        Play.run("key C");
        Assert.Equal(-1, data.getInt("MaxLevel", -1));
        Assert.Empty(Engine.exceptions);

        // on the phone the map's and a level's A key forget nothing
        Play.fresh();
        // The gift and the first-cash offer are handled on the way, leaving 2000 coins to compare
        // against.
        Play.toMap("click getTheGift", "click closeTips", "key A", "click closeFirstCashTable", "wait 1");
        Assert.Equal(2000, GlobeData_UI.GetInstance.pullIntData(KeyType.MONEY));
        // The level starts and runs for 10 s. Pressing A there keeps the scene at xiao3 and the
        // coins at 2000.
        Assert.Contains("scene xiao3", Play.run("click bigMaps/0", "wait 2", "click levelButtonPar/0", "wait 1", "click startGame", "wait 10", "key A", "scene"));
        Assert.Equal(2000, GlobeData_UI.GetInstance.pullIntData(KeyType.MONEY));
    }

    // Off the iPhone nothing reaches a store: the test answers as the store does (UnitySendMessage to "UGameObject").
    [Fact]
    public void StoreAnswerGrantsTheCashItemAskedForOnlyWithItsProductCode()
    {
        Play.fresh();
        Play.toMap("click setDataOfTheCashList", "wait 1", "click 1/purchCashGoods", "wait 1");
        GameObject go = new GameObject("IOSAPP");
        // The object is inactive so the private loading field, set through reflection, is in place
        // before IOSAPP wakes.
        go.SetActive(false);
        IOSAPP app = go.AddComponent<IOSAPP>();
        LoopAnimation loading = new GameObject("loading").AddComponent<LoopAnimation>();
        loading.LoopObjs = new GameObject("circle");
        loading.chidlObj = new GameObject("shown");
        typeof(IOSAPP).GetField("loading", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, loading);
        go.SetActive(true);
        // One frame lets IOSAPP make the UGameObject object that receives store answers.
        Play.run("frames 1");
        GameObject store = GameObject.Find("UGameObject");
        // An answer before any InitBuy grants nothing.
        store.SendMessage("iOSIAPCallback", "com.god.puzzle.price6");
        app.InitBuy(6, 1);
        // InitBuy shows the loading view while it waits for the store.
        Assert.True(loading.chidlObj.activeSelf);
        // An answer with a different product code closes the loading view but grants no coins.
        store.SendMessage("iOSIAPCallback", "com.god.puzzle.price18");
        Assert.False(loading.chidlObj.activeSelf);
        Assert.Equal(0, GlobeData_UI.GetInstance.pullIntData(KeyType.MONEY));

        app.InitBuy(6, 1);
        // The matching code grants the coins, and the map's label shows the new total.
        store.SendMessage("iOSIAPCallback", "com.god.puzzle.price6");
        // the 660 coins of the 6 yuan item, doubled on the first top-up
        Assert.Equal(1320, GlobeData_UI.GetInstance.pullIntData(KeyType.MONEY));
        Assert.Contains("myAllMoney: 1320", Play.run("labels"));
        Assert.Empty(Engine.exceptions);
    }
}
