/*
 * Builds a board of CalSelf tiles straight into CalControl's fields through getElementForIndex,
 * then plays drags as touch events and checks clears, score, moves left, hints and reshuffles.
 * build wires every collaborator the board reads. Board and UI replace the real components with
 * empty Start, Awake and Update, so their own setup cannot overwrite the hand-made state. Each
 * drag then runs three seconds so the swap, the clears and the falls settle before the asserts.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The elimination rules on a board built by hand as the xiao3 scene holds it (no spawners, so nothing random
// falls in). Rows are given top first, one letter a tile: R O Y G C B.
public class EliminationTests
{
    class Board : CalControl { void Start() { } }
    class UI : GameUICtrl { void Awake() { } void Update() { } }

    /// <summary>
    /// CalScore is a shared singleton that outlives every case, so build resets its flags and task
    /// lists each time.
    /// </summary>
    static CalScore calS = CalScore.GetInstance;
    static Board board;
    static Camera cam;

    static T add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    static void build(params string[] rows)
    {
        Engine.Reset();
        // A fixed seed keeps any random choice the same across runs.
        Random.seed = 7;
        CSVDataInfo.GetInstance.inIt();
        // M is the number of columns (the length of a row string) and N the number of rows.
        int M = rows[0].Length, N = rows.Length;

        GameObject camG = new GameObject("Main Camera");
        camG.tag = "MainCamera";
        camG.transform.position = new Vector3(0, 0, -10);
        cam = camG.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 7.1f;
        board = camG.AddComponent<Board>();

        GameObject plane = new GameObject("plane");
        // The tile template stays inactive, so its components do not wake. The pool clones it as
        // plane_Pre.
        plane.SetActive(false);
        GameObject element = new GameObject("element");
        element.transform.parent = plane.transform;
        CalSelf self = plane.AddComponent<CalSelf>();
        self.selfM = plane.AddComponent<SelfMoveing>();
        self.qp = plane.AddComponent<QiPao>();
        self.myRenderer = element.AddComponent<MeshRenderer>();
        self.eleTransform = element.transform;
        plane.AddComponent<BoxCollider>();

        PoolManger pool = add<PoolManger>("PoolManger");
        pool.plane_Pre = self;
        pool.eff_hv_state = new GameObject("eff_hv_state");
        pool.eff_exp_state = new GameObject("eff_exp_state");
        pool.resourcesMats = new Material[32];
        pool.selectMats = new Material[8];

        SoundControl sound = add<SoundControl>("SoundControl");
        sound.gameObject.AddComponent<AudioSource>();
        sound.linking_3_Clips = new AudioClip[1];

        UI ui = add<UI>("GameUICtrl");
        ui.myScore = ui.gameObject.AddComponent<UILabel>();
        ui.myStep = ui.myScore;
        ui.myTime = ui.myScore;
        calS.gameUICtrl = ui;
        calS.calCondition = add<CalLimitCondition>("CalLimitCondition");

        board.calProcedure = add<CalProcedure>("CalProcedure");
        board.useTools = add<UseTools>("UseTools");
        board.pool = pool;
        board.soundControl = sound;
        board.virusesC = add<VirusesControl>("VirusesControl");
        board.virusesC.calControl = board;
        board.passWordDoor = add<PassWordDoor>("PassWordDoor");
        board.passWordDoor.calControl = board;
        board.prozhadan = add<ZhaDanProduce>("ZhaDanProduce");
        board.controlChangeSelf = add<SelfChangeControl>("SelfChangeControl");

        board.M = M;
        board.N = N;
        board.elements_self = new CalSelf[M, N];
        board.elementPos = new Vector3[M, N];
        board.isActives = new bool[M, N];
        board.isObstacles = new bool[M, N];
        board.isRefreshing_i = new bool[M];
        board.isMissing_i = new bool[M];
        board.mapObsInfo.wallInfo = new WallInfo[M, N];
        board.mapObsInfo.mapFrozens = new GameObject[M, N];
        board.mapObsInfo.elementFrozens = new GameObject[M, N];
        // These private fields are read by CalControl but not set from outside, so set writes them
        // through reflection.
        foreach (string f in new[] { "isProducings_normal", "isProducings_zhadan", "isProducings_mouse", "isProducings_selfChange", "isEmptys_start" })
            set(f, new bool[M, N]);
        // The Default layer is 0, so the mask is 1 << 0 = 1.
        LayerMask mask = 1 << LayerMask.NameToLayer("Default");
        set("mask", mask);
        set("isReadyGo", true);

        calS.isMobilePlatform = true;
        calS.isStart = true;
        calS.isGetResult = calS.isWaiting = calS.isWin = calS.isLose = calS.isTime = false;
        calS.isFindTarget = calS.isBoss = calS.isXiaoJi = calS.isProZhaDan = calS.isChangeSelf = false;
        calS.isIntegralTask = true;
        calS.integral = calS.starNumber = 0;
        // The star thresholds lie far above any score reachable here, so no star count ends the
        // board.
        calS.integral_123 = new[] { 1000000, 2000000, 3000000 };
        calS.totalMoveCount = 20;
        calS.taskHashNew.Clear();
        calS.task_key_list.Clear();
        GuidetNovice.isLeading = false;

        board.calProcedure.inIt();
        for (int j = 0; j < N; j++)
        {
            for (int i = 0; i < M; i++)
            {
                board.isActives[i, j] = true;
                board.mapObsInfo.wallInfo[i, j] = new WallInfo();
                // Tiles are one unit apart in x and 1.1 in y, centred on the origin. With M = 4, x
                // runs -1.5, -0.5, 0.5, 1.5.
                board.elementPos[i, j] = new Vector3(i - (M - 1) * 0.5f, (j - (N - 1) * 0.5f) * 1.1f, 0);
                // j counts up from the bottom, so the tile is read from rows[N-1-j]. The letter's
                // index in " ROYGCB" is the colour, R being 1.
                board.getElementForIndex(i, j, " ROYGCB".IndexOf(rows[N - 1 - j][i]), board.elementPos[i, j], 0);
            }
        }
        // maxHeight lies one unit above the top row.
        CalControl.maxHeight = board.elementPos[0, N - 1].y + 1;
        Engine.Step();
    }

    static void set(string field, object value)
    {
        typeof(CalControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(board, value);
    }

    static Vector3 screen(int i, int j) { return cam.WorldToScreenPoint(board.elementPos[i, j]); }

    // Touches one tile and lets go on another, as a drag.
    static void drag(int i, int j, int k, int l)
    {
        Vector3 a = screen(i, j), b = screen(k, l);
        Engine.TouchBegin(0, a.x, a.y);
        Engine.Step();
        Engine.TouchMove(0, b.x, b.y);
        Engine.Step();
        Engine.TouchEnd(0, b.x, b.y);
        Engine.Run(3);
    }

    static int score(int count)
    {
        CSVDataInfo cdi = CSVDataInfo.GetInstance;
        // A clear of count tiles scores its singlescore times the multiple of entry 0.
        return (int)(cdi.RemoveScores[count].singlescore * cdi.RemoveScores[0].multiple);
    }

    [Fact]
    public void fallingTilesThatMakeALineClearInTurn()
    {
        build("YGCB", "YCBG", "RRBR", "YGCY", "BBGB");
        // Row j = 2 is RRBR, and swapping its last two tiles makes RRR. The Y's above column 0
        // then fall into three in a column, which clear too. Of the four yellows one is left, and
        // nothing refills because there are no spawners.
        drag(3, 2, 2, 2);

        int yellow = 0;
        foreach (CalSelf c in board.elements_self) if (c != null && c.tag == "Yellow") yellow++;
        Assert.Equal(1, yellow);
        // Two lines of three, each worth score(3), and the one drag costs one of the 20 moves.
        Assert.Equal(2 * score(3), calS.integral);
        Assert.Equal(19, calS.totalMoveCount);
    }

    [Fact]
    public void aBoardWithNoMoveIsFoundAndReshuffledAndAnIdleBoardShowsAHint()
    {
        // In the bottom row YYGY, swapping G and Y at columns 2 and 3 gives YYY. So after 5.5 s
        // idle the hint names those two tiles.
        build("RRBR", "GCRY", "CYGC", "YYGY");
        Engine.Run(5.5f);
        Assert.True(board.isPrompting);
        Assert.Contains(board.elements_self[2, 0], board.calProcedure.promptFacilitys);
        Assert.Contains(board.elements_self[3, 0], board.calProcedure.promptFacilitys);

        // No swap makes a line on this board. calculateUnableRemove reports it until the board is
        // reshuffled within 10 s.
        build("RYRB", "YYRG", "GGBB", "BGYR");
        Assert.True(board.calProcedure.calculateUnableRemove());
        Engine.Run(10);
        Assert.False(board.calProcedure.calculateUnableRemove());
        Assert.Empty(Engine.exceptions);
    }
}
