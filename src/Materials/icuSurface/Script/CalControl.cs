using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public partial class CalControl : MonoBehaviour
{
    public bool isCanSelectLevel;
    public bool isBossLevel;
    [HideInInspector]
    public int standard_N = 9;

    [HideInInspector]
    public int M = 9;
    [HideInInspector]
    public int N = 9;

    public Camera camear_scene;
    public Camera camear_uieffect;
    public Camera camera_ui;

    Ray ray;
    RaycastHit hit;
    Touch touch;
    LayerMask mask;

    public CalSelf[,] elements_self;
    public Vector3[,] elementPos;

	//是否可移动
    public bool[,] isActives;
    public bool[,] isObstacles;
    bool[,] isProducings_normal;
    bool[,] isProducings_zhadan;
    bool[,] isProducings_mouse;
    bool[,] isProducings_selfChange;

    bool[,] isEmptys_start;

    [HideInInspector]
    public bool[] isRefreshing_i;
    [HideInInspector]
    public bool[] isMissing_i;

    [HideInInspector]
    public int start_N;

	//位置 坚直
    public float interval_x = 1f;
	//位置 横着
    public float interval_y = 1.1f;
	//最大高度
    public static float maxHeight = 0;

    [HideInInspector]
    public int count_link;
    private int count_link_grade;
    List<int> count_link_list = new List<int>(); 

    public MapObsInfo mapObsInfo = new MapObsInfo();

    SpecialDataInfo spdi = SpecialDataInfo.GetInstance;
    CalScore calS = CalScore.GetInstance;
    CSVDataInfo cDI = CSVDataInfo.GetInstance;
    CalData calD = CalData.GetInstance;

    Vector3 centerPos = new Vector3(0, -0.1f, 0);
    Vector3 firstPos;//左下角第一个的位置

    Vector3 proPos = new Vector3(0, 1, 0);
    public CalProcedure calProcedure;

	public UseTools useTools;
	//对象池
    public PoolManger pool;
    public SoundControl soundControl;
    public CameraMove setCameraMove;

    public XiaoJiControl xiaoji;
    public ZhaDanProduce prozhadan;
    public SelfChangeControl controlChangeSelf;
    public VirusesControl virusesC;
    public PassWordDoor passWordDoor;

    public WinOrLose winOrLost;

    public ChangeBG changeBGTextrue;

    public GuidetNovice guidetN; 
    public FindTarget findTarget;
    public BossFuntion bossFuntion;

    public GameObject tex_rewardTime;
    public GameObject tex_refresh;

    public GameObject damper;
    public PAdative padative;

    public ChangeVortex changeVortex;

    Vector3 oldCameraPos = new Vector3(0, 0, -10);
    Vector3 zhadan_LocalPos = new Vector3(0.2f, -0.35f, -1);

    [HideInInspector]
    public bool isLinking_Remove;
    [HideInInspector]
    public bool isSliderMouse;
    [HideInInspector]
    public bool isCheckToExtend;

    [HideInInspector]
    public bool isSelectedOne;

    #region 消除、交换变量
    Vector3[] pos_elements_init =  { new Vector3(0, 8, 0),new Vector3(0, -8, 0),new Vector3(-8, 0, 0),new Vector3(8, 0, 0),new Vector3(0,0,-1)};
    int index_pos_element_init = 4;
    float time_moveToinit = 0.5f;
    float delayExchangeTime = 0.25f;
    public int level;
    int tempM;
    int tempN;
    float time_move = 0.5f;
    int old_i;
    int old_j;

    bool isPressAgain;
    bool isCanChangeElement = true;
    bool isExchangeElement;

    bool isReadyGo;
    bool is_UDLR_Wall;
    bool isConstProducing_zhadan;
    bool isConstProducing_mouse;
    bool isConstProducing_selfChange;
    #endregion

    #region 消除、掉落相关 部分

    float time_linking = 0;
    float time_linking_frame = 0.5f;
    float allWaitTime = 0.01f;
    float enter_out_Time = 0.1f;
    int i_, j_, k_, l_;

    #endregion

    bool isWaitResult;
    [HideInInspector]
    public bool isFresh;

    float totalPromptTime = 5f;
    float promptTime = 0;
    float remindTime;
    [HideInInspector]
    public bool isPrompting;
    
    public static readonly int maxLevel = 45;

    private void Awake()//比start早
    {
        calS.calControl = this;
    }

    void Start()
    {
        calS.camera_scene = camear_scene;
        calS.camera_uieffect = camear_uieffect;
        calS.camera_ui = camera_ui;

        camera_ui.camera.enabled = true;

        if(isBossLevel)
        {
            calS.isBoss = isBossLevel;
        }
    	
        cDI.inIt();
        if (calS.isBoss)
        {
            cDI.readBossData();
        }   
        else
        {
            cDI.readNoramlData();    
        }
        calS.gameUICtrl.laterTheStart();

        #region 十大关卡 这个来自关卡最大的编号
        if (calS.curLevel >= maxLevel)
        {
            calS.curLevel = 0;
        }

        if (isCanSelectLevel)
        {
            calS.curLevel = level;
        }
        
        level = calS.curLevel;
        #endregion
        
        changeBGTextrue.changeBG(level);
        calS.setTasks();

        #region 生成关卡地图 位置赋值
        M = cDI.LvlInfo[level].SW;
        N = cDI.LvlInfo[level].SH;

        tempM = M;
        tempN = N;

        if (N >= standard_N && calS.task_key_list.Contains(calS.key_xiaoji_boy))
        {
            AboutAdaptive.aboutAdaptive.setMadaptive(7.5f);
            centerPos = new Vector3(0, 0.1f, 0);
        }
        else
        {
            AboutAdaptive.aboutAdaptive.setMadaptive(7.1f);
            centerPos = new Vector3(0, -0.1f, 0);
        }
        AboutAdaptive.aboutAdaptive.setpAdaptive();
        firstPos = centerPos + new Vector3(-(0.5f * tempM - 0.5f) * interval_x, -(0.5f * tempN - 0.5f) * interval_y, 0);
        #endregion

        setCameraMove = GetComponent<CameraMove>();

        mask = 1 << (LayerMask.NameToLayer("Default"));

        //生成界面
        StartCoroutine(refreshInterface(0.3f));
        UmengStatistics.StartLevel((level + 1));
        calS.isCompeletTheLevel = false;

        if (GlobeData_UI.GetInstance.pullIntData(KeyType.ENERGY_INFINITE) == 0) {
            GlobeData_UI.GetInstance.changeIntData(KeyType.ENERGY, -1);
            DontDestroyObj.ddo.toCheckInternetTime();
        }
    }

    void Update()
    {
        if (!isLinking_Remove && calS.isStart && time_linking < Time.time)
        {
            count_link = 0;
        }

        if (!calS.isStart || calS.isGetResult || calS.isWaiting)
        {
            return;
        }

        if (useTools.toolsType == ToolsType.NULL)
        {
            if (!GuidetNovice.isLeading)
            {
                setPromptingFuntion();
            }

            if (calS.isMobilePlatform)
            {
                #region 手机操作
                if (Input.touchCount == 1)
                {
                    touch = Input.GetTouch(0);

                    if (touch.phase == TouchPhase.Began)
                    {
                        isExchangeElement = false;

                        if (isSelectedOne)
                        {
                            isPressAgain = true;
                        }
                    }

                    inputFuntion(touch.position);
                }
                #endregion
            }
            else
            {
                #region 电脑操作
                if (Input.GetMouseButtonDown(0))
                {
                    isExchangeElement = false;

                    if (isSelectedOne)
                    {
                        isPressAgain = true;
                    }
                }

                if (Input.GetMouseButton(0))
                {
                    inputFuntion(Input.mousePosition);
                }
                #endregion
            }
        }
    }

    void setCameraOriPos()
    {
        changeBGTextrue.changeBG(level);

        if (N > standard_N)
        {
            padative.setAdaptive();

            damper.SetActive(true);
            damper.transform.localPosition = new Vector3(0f, -7.58f,6);
        }
        else
        {
            damper.SetActive(false);
        }

        start_N = N - standard_N;
        if (start_N < 0)
        {
            start_N = 0;
        }

        float y = start_N * interval_y * 0.5f;
        setCameraMove.d = 0;
        setCameraMove.transform.position = new Vector3(oldCameraPos.x, oldCameraPos.y - y, oldCameraPos.z);
    }

    IEnumerator refreshInterface(float t_)
    {
        calS.gameUICtrl.showGameData();
        soundControl.playBGMusic(level);

        pool.loadResources();
        yield return new WaitForSeconds(t_);

        #region 初始化关数据 
        if (elements_self != null)
        {
            int m_ = elements_self.GetLength(0);
            int n_ = elements_self.GetLength(1);
            for (int i = 0; i < m_; i++)
            {
                for (int j = 0; j < n_; j++)
                {
                    if (elements_self[i, j] != null)
                    {
                        pool.inIt(elements_self[i, j]);
                        elements_self[i, j] = null;
                    }
                }
            }
        }

        #endregion
        yield return null;

        old_i = 0;
        old_j = 0;

        #region 数据恢复
        M = tempM;
        N = tempN;
        #endregion

        elements_self = new CalSelf[M, N];
        elementPos = new Vector3[M, N];

        yield return null;

        isActives = new bool[M, N];
        isObstacles = new bool[M, N];
        isProducings_normal = new bool[M, N];
        isEmptys_start = new bool[M, N];

        isRefreshing_i = new bool[M];
        isMissing_i = new bool[M];

        yield return null;

        isProducings_mouse = new bool[M, N];
        isProducings_zhadan = new bool[M, N];
        isProducings_selfChange = new bool[M, N];
        isConstProducing_mouse = false;
        isConstProducing_zhadan = false;
        isConstProducing_selfChange = false;

        #region 上下左右是否存在墙壁
        is_UDLR_Wall = false;
        #endregion

        yield return null;

        mapObsInfo.wallInfo = new WallInfo[M, N];
        mapObsInfo.mapFrozens = new GameObject[M, N];
        mapObsInfo.elementFrozens = new GameObject[M, N];

        isFresh = false;
        isReadyGo = false;

        setCameraOriPos();

        if (calS.isProZhaDan)
        {
            prozhadan.setZhaDanTask();
        }

        if (calS.isChangeSelf)
        {
            controlChangeSelf.setChangeSelfTask();
        }

        if (calS.isXiaoJi)
        {
            xiaoji.inIt();
        }
        virusesC.inIt();
        passWordDoor.inIt();

        #region 新手引导关
        if (guidetN.judgeIsGuidetNovice(level))
        {
            guidetN.init(true);
        }
        else
        {
            guidetN.init(false);
        }
        #endregion

        useTools.toolsType = ToolsType.NULL;
        calProcedure.inIt();

        int n_more = 0;//判断屏幕里面元素的个数5,6,7
        if (N >= standard_N)
        {
            n_more = N - standard_N;
        }
        #region 判断所属活动元素
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (j >= n_more)
                {
                    isActives[i, j] = true;
                }

                elementPos[i, j] = firstPos + new Vector3(i * interval_x, j * interval_y, 0);

                mapObsInfo.wallInfo[i, j] = new WallInfo();
            }
        }
        #endregion

        maxHeight = elementPos[0, N - 1].y + 1;

        #region 判断关卡编号是否大于配置表的数据
        cDI.setTempMap(level + 1);
        yield return 2;
        #endregion

        #region 地图生成元素
        int count = cDI.TempMapModeEle.Count;
        int m = 0, n = 0;
        string str = string.Empty;
        for (int i = 0; i < count; i++)
        {

            m = cDI.MapMode[i].posx;
            n = cDI.MapMode[i].posy;

            if (m >= M || n >= N)
            {
                continue;
            }

            str = cDI.TempMapModeEle[i];
            string[] strs = str.Split('|');
            for (int k = 0; k < strs.Length; k++)
            {
                if (strs[k] == string.Empty)
                {
                    continue;
                }

                if (calS.isFindTarget && strs[k].Contains("a"))
                {
                    findTarget.add(m, n, int.Parse(strs[k].Remove(0, 1)) - 1);
                }
                else
                {
                    int index_code = 0;

                    try
                    {
                        index_code = int.Parse(strs[k]);
                    }
                    catch (System.Exception e)
                    {
						#region 初始数据直接出错抛出异常
                        System.Text.StringBuilder except = new System.Text.StringBuilder("dev ... cannot parse int : ");
						Debug.LogWarning(except.Append(e.Message));
                        #endregion
						continue;
                    }

                    if (index_code == 0)
                    {
                        if (elements_self[m, n] != null)
                        {
                            continue;
                        }
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                        isActives[m, n] = false;
                        isObstacles[m, n] = true;
                    }
                    else if (index_code <= 25)
                    {
                        //消除元素
                    	if (elements_self[m, n] != null)
                        {
                            continue;
                        }
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                    }
                    else if (index_code == 26)
                    {
                        isEmptys_start[m, n] = true;
                    }
                    else if (index_code <= 29)
                    {
                        //消除元素
                        calD.inIt_i_j(m, n);
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                    }
                    else if (index_code <= 32)
                    {
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                        elements_self[m, n].moveTo(elementPos[m, n], 0, m, n);
                        isObstacles[m, n] = true;
                    }
                    else if (index_code <= 35)
                    {
                        mapObsInfo.elementFrozens[m, n] = pool.setObs(index_code, elementPos[m, n] - new Vector3(0f, 0f, 2f));
                        isObstacles[m, n] = true;
                    }
                    else if (index_code <= 38)
                    {
                        mapObsInfo.mapFrozens[m, n] = pool.setObs(index_code, elementPos[m, n] + new Vector3(0f, 0f, 0.5f));
                    }
                    else if (index_code == 39)
                    {
                        is_UDLR_Wall = true;
                        mapObsInfo.wallInfo[m, n].isLeftWall = true;
                        pool.setWall(39, elementPos[m, n] - new Vector3(0f, 0f, 2.5f));
                    }
                    else if (index_code == 40)
                    {
                        is_UDLR_Wall = true;
                        mapObsInfo.wallInfo[m, n].isRightWall = true;
                        pool.setWall(40, elementPos[m, n] - new Vector3(0f, 0f, 2.5f));
                    }
                    else if (index_code == 41)
                    {
                        is_UDLR_Wall = true;
                        mapObsInfo.wallInfo[m, n].isUpWall = true;
                        pool.setWall(41, elementPos[m, n] - new Vector3(0, 0, 2.5f));
                    }
                    else if (index_code == 42)
                    {
                        is_UDLR_Wall = true;
                        mapObsInfo.wallInfo[m, n].isDownWall = true;
                        pool.setWall(42, elementPos[m, n] - new Vector3(0, 0, 2.5f));
                    }
                    else if (index_code == 48)
                    {
                        mapObsInfo.wallInfo[m, n].isOut = true;
                        pool.getOut_Logo(elementPos[m, n] + new Vector3(0, 0.4f, -0.1f));
                    }
                    else if (index_code == 47)
                    {
                        mapObsInfo.wallInfo[m, n].isEnter = true;
                        pool.getEnter_Logo(elementPos[m, n] + new Vector3(0, -0.4f, 0f));
                    }
                    else if (index_code > 100)
                    {
                        int index_m_ = (index_code % 1000) / 100;
                        int index_n_ = index_code % 100;
                        if (index_m_ >= M || index_n_ >= N)
                        {
                            Debug.LogWarning("error , --------- enter or out !");
                            continue;
                        }
                        mapObsInfo.wallInfo[m, n].m = index_m_;
                        mapObsInfo.wallInfo[m, n].n = index_n_;
                        mapObsInfo.wallInfo[index_m_, index_n_].m_out = m;
                        mapObsInfo.wallInfo[index_m_, index_n_].n_out = n;
                    }
                    else if (index_code == 54 || index_code == 55)
                    {
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                        xiaoji.produceBoy();
                    }
                    else if ((index_code == 56 || index_code == 57))
                    {
                        pool.setBoy_Low(elementPos[m, n] + new Vector3(0, -0.8f, 0), string.Empty + m + "," + n);
                    }
                    else if (index_code == 59)
                    {
                        int zhadan_index = setRandElement(m, n);
                        InstantiateZhaDan(m, n, zhadan_index, elementPos[m, n]);
                    }
                    else if (index_code >= 65 && index_code <= 68)
                    {
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                        isObstacles[m, n] = true;
                    }
                    else if (index_code == 69)
                    {
                        calS.isChangeSelf = true;
                        int r_ = setRandElement(m, n);
                        InstantiateChangeSelf(m, n, r_, elementPos[m, n]);
                    }
                    else if (index_code == 70)
                    {
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                        virusesC.addViruses_ij(m, n);
                        virusesC.isViruses = true;

                        isObstacles[m, n] = true;
                    }
                    else if (index_code == 71)
                    {
                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);
                        isObstacles[m, n] = true;
                    }
                    else if (index_code >= 72 && index_code <= 78)
                    {
                        calD.inIt_i_j(m, n);

                        elements_self[m, n] = pool.setElements(index_code, elementPos[m, n]);

                        passWordDoor.addHeads(m, n);
                        passWordDoor.isPassWordDoor = true;
                        isObstacles[m, n] = true;
                    }
                    else if (index_code == 95)
                    {
                        isConstProducing_selfChange = true;
                        isProducings_selfChange[m, n] = true;
                    }
                    else if (index_code == 96 || index_code == 97)
                    {
                        isConstProducing_mouse = true;
                        isProducings_mouse[m, n] = true;
                    }
                    else if (index_code == 98)
                    {
                        isConstProducing_zhadan = true;
                        isProducings_zhadan[m, n] = true;
                    }
                    else if (index_code == 99)
                    {
                        isProducings_normal[m, n] = true;
                    }
                }
            }
        }
        #endregion

        #region 生成剩余的元素方块 INIT INIT INIT
        if (calS.isFindTarget)
        {
            findTarget.initTarget();
        }

        string name_ = "rand_element";
        producElements(name_);
        while (calProcedure.calculateUnableRemove())
        {
            yield return null;
            Debug.Log("dev ... There is no element can be eliminated !");

            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    if (elements_self[i, j] != null && elements_self[i, j].name == name_)
                    {
                        pool.inIt(elements_self[i, j]);
                        elements_self[i, j] = null;
                    }
                }
            }

            yield return null;
            producElements(name_);
        }
        #endregion

        

            #region 生成背景 和 位置赋值（和上面的重复）
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    if (elements_self[i, j] != null)
                    {
                        elements_self[i, j].moveTo(elementPos[i, j], 0, i, j);
                        if (isActives[i, j] && !isObstacles[i, j] && !(spdi.boy.Contains(elements_self[i, j].tag)))
                        {
                            elements_self[i, j].transform.position = new Vector3(transform.position.x, transform.position.y, 0) + pos_elements_init[index_pos_element_init];
                        }
                    }

                    if (elements_self[i, j] == null || !elements_self[i, j].CompareTag(spdi.empty))
                    {
                        pool.setBGTexture(elementPos[i, j] + new Vector3(0, 0, 2), i, j);
                    }
                }

            }
        #endregion

        if (calS.isFindTarget)
        {
            findTarget.setEnd();
        }

        if (calS.taskHashNew.ContainsKey(calS.key_earth))
        {
            calProcedure.checkEarthCount();
        }

        if (changeVortex != null)
        {
            changeVortex.activeG();
        }

        StartCoroutine(rotateBack(0));
    }

    public void getElementForIndex(int m, int n, int index_code, Vector3 pos, int index_element_zd)
    {
        if (index_code == 0)
        {
            if (elements_self[m, n] != null)
            {
                return;
            }
            elements_self[m, n] = pool.setElements(index_code, pos);
            isActives[m, n] = false;
            isObstacles[m, n] = true;
        }
        else if (index_code <= 25)
        {
            //消除元素
            if (elements_self[m, n] != null)
            {
                return;
            }
            elements_self[m, n] = pool.setElements(index_code, pos);
        }
        else if (index_code == 26)
        {
            isEmptys_start[m, n] = true;
        }
        else if (index_code <= 29)
        {
            //消除元素
            calD.inIt_i_j(m, n);
            elements_self[m, n] = pool.setElements(index_code, pos);
        }
        else if (index_code <= 32)
        {
            if (elements_self[m, n] != null)
            {
                return;
            }

            elements_self[m, n] = pool.setElements(index_code, pos);
            elements_self[m, n].moveTo(pos, 0f, m, n);
            isObstacles[m, n] = true;
        }
        else if (index_code <= 35)
        {
            if (elements_self[m, n] == null)
            {
                return;
            }

            mapObsInfo.elementFrozens[m, n] = pool.setObs(index_code, pos - new Vector3(0f, 0f, 2f));
            isObstacles[m, n] = true;
        }
        else if (index_code <= 38)
        {
            mapObsInfo.mapFrozens[m, n] = pool.setObs(index_code, pos + new Vector3(0f, 0f, 0.5f));

        }
        else if (index_code == 39)
        {
            is_UDLR_Wall = true;
            mapObsInfo.wallInfo[m, n].isLeftWall = true;
            pool.setWall(39, pos - new Vector3(0f, 0f, 2.5f));
        }
        else if (index_code == 40)
        {
            is_UDLR_Wall = true;

            mapObsInfo.wallInfo[m, n].isRightWall = true;
            pool.setWall(40, pos - new Vector3(0f, 0f, 2.5f));
        }
        else if (index_code == 41)
        {
            is_UDLR_Wall = true;

            mapObsInfo.wallInfo[m, n].isUpWall = true;
            pool.setWall(41, pos - new Vector3(0, 0, 2.5f));
        }
        else if (index_code == 42)
        {
            is_UDLR_Wall = true;

            mapObsInfo.wallInfo[m, n].isDownWall = true;
            pool.setWall(42, pos - new Vector3(0, 0, 2.5f));
        }
        else if (index_code == 48)
        {
            mapObsInfo.wallInfo[m, n].isOut = true;
            pool.getOut_Logo(pos + new Vector3(0, 0.4f, -0.1f));
        }
        else if (index_code == 47)
        {
            mapObsInfo.wallInfo[m, n].isEnter = true;
            pool.getEnter_Logo(pos + new Vector3(0, -0.4f, 0));
        }
        else if (index_code > 100)
        {
            int index_m_ = (index_code % 1000) / 100;
            int index_n_ = index_code % 100;
            if (index_m_ >= M || index_n_ >= N)
            {
                Debug.LogWarning("error , --------- enter or out !");
                return;
            }
            mapObsInfo.wallInfo[m, n].m = index_m_;
            mapObsInfo.wallInfo[m, n].n = index_n_;
            mapObsInfo.wallInfo[index_m_, index_n_].m_out = m;
            mapObsInfo.wallInfo[index_m_, index_n_].n_out = n;
        }
        else if (index_code == 54 || index_code == 55)
        {
            elements_self[m, n] = pool.setElements(index_code, pos);
            xiaoji.produceBoy();
        }
        else if ((index_code == 56 || index_code == 57))
        {
            pool.setBoy_Low(pos + new Vector3(0, -0.8f, 0), string.Empty + m + "," + n);
        }
        else if (index_code == 59)
        {
            int zhadan_index_ = index_element_zd == 0 ? setRandElement(m, n) : index_element_zd;
            InstantiateZhaDan(m, n, zhadan_index_, pos);
        }
        else if (index_code >= 65 && index_code <= 68)
        {
            elements_self[m, n] = pool.setElements(index_code, pos);
            isObstacles[m, n] = true;
        }
        else if (index_code == 69)
        {
            calS.isChangeSelf = true;
            int r_ = setRandElement(m, n);
            InstantiateChangeSelf(m, n, r_, elementPos[m, n]);
        }
        else if (index_code == 70)
        {
            elements_self[m, n] = pool.setElements(index_code, pos);
            virusesC.addViruses_ij(m, n);
            virusesC.isViruses = true;

            isObstacles[m, n] = true;
        }
        else if (index_code == 71)
        {
            elements_self[m, n] = pool.setElements(index_code, pos);
            isObstacles[m, n] = true;
        }
        else if (index_code >= 72 && index_code <= 78)
        {
            calD.inIt_i_j(m, n);

            elements_self[m, n] = pool.setElements(index_code, pos);

            passWordDoor.addHeads(m, n);
            passWordDoor.isPassWordDoor = true;
            isObstacles[m, n] = true;
        }
        else if (index_code == 95)
        {
            isConstProducing_selfChange = true;
            isProducings_selfChange[m, n] = true;
        }
        else if (index_code == 96 || index_code == 97)
        {
            isConstProducing_mouse = true;
            isProducings_mouse[m, n] = true;
        }
        else if (index_code == 98)
        {
            isConstProducing_zhadan = true;
            isProducings_zhadan[m, n] = true;
        }
        else if (index_code == 99)
        {
            isProducings_normal[m, n] = true;
        }

        if (elements_self[m, n] != null)
        {
            elements_self[m, n].moveTo(pos, 0, m, n);
        }
    }

    void producElements(string name_)
    {
        for (int m = 0; m < M; m++)
        {
            for (int n = 0; n < N; n++)
            {
                if (elements_self[m, n] == null && !isEmptys_start[m, n])
                {
                    int r = setRandElement(m, n);
#if UNITY_IPHONE
                if(r == 0)
                {
                    continue;
                }
#endif 
                    elements_self[m, n] = pool.setElements(r, elementPos[m, n] + new Vector3(0, 15, 0));
                    elements_self[m, n].name = name_;
                }
            }
        }
    }

    public int setRandElement(int i, int j)
    {
        int r = calD.setRandomNumber(level);

        while ((i - 2 >= 0 && elements_self[i - 1, j] != null && elements_self[i - 2, j] != null && elements_self[i - 1, j].CompareTag(spdi.elements_6_tag[r])
                && elements_self[i - 2, j].CompareTag(spdi.elements_6_tag[r])) || (j - 2 >= 0 && elements_self[i, j - 1] != null && elements_self[i, j - 2] != null
                && elements_self[i, j - 1].CompareTag(spdi.elements_6_tag[r]) && elements_self[i, j - 2].CompareTag(spdi.elements_6_tag[r])) || (i + 1 < M
                && elements_self[i + 1, j] != null && i - 1 >= 0 && elements_self[i - 1, j] != null && elements_self[i - 1, j].CompareTag(spdi.elements_6_tag[r])
                && elements_self[i + 1, j].CompareTag(spdi.elements_6_tag[r])) || (i + 2 < M && elements_self[i + 1, j] != null && elements_self[i + 2, j] != null
                && elements_self[i + 1, j].CompareTag(spdi.elements_6_tag[r]) && elements_self[i + 2, j].CompareTag(spdi.elements_6_tag[r])) ||
                 (j + 1 < N && elements_self[i, j + 1] != null && j - 1 >= 0 && elements_self[i, j - 1] != null && elements_self[i, j - 1].CompareTag(spdi.elements_6_tag[r])
                && elements_self[i, j + 1].CompareTag(spdi.elements_6_tag[r])) || (j + 2 < N && elements_self[i, j + 1] != null && elements_self[i, j + 2] != null
                && elements_self[i, j + 1].CompareTag(spdi.elements_6_tag[r]) && elements_self[i, j + 2].CompareTag(spdi.elements_6_tag[r])))
        {
            r = calD.setRandomNumber(level);
        }

        return r;
    }

    IEnumerator rotateBack(float t)
    {
        yield return new WaitForSeconds(t);

        if (changeVortex != null)
        {
            changeVortex.startRotate(1);
        }

        for (int j = 0; j < N; j++)
        {
            for (int i = 0; i < M; i++)
            {
                if (elements_self[i, j] != null && isActives[i, j] && !isObstacles[i, j] && !(spdi.boy.Contains(elements_self[i, j].tag))
                    && elements_self[i, j] != null)
                {
                    elements_self[i, j].moveToTween(elementPos[i, j], i, j, 1);
                    yield return null;
                }
            }
        }

        yield return new WaitForSeconds(time_moveToinit);

        if (changeVortex != null)
        {
            changeVortex.endRotate();
        }

        if (!isReadyGo)
        {
            setReadyGo();
        }
        else
        {
            isFresh = false;
            calS.isStart = true;


            if (tex_refresh != null)
            {
                tex_refresh.SetActive(false);
            }

            if (calProcedure.judgeToDelayTraverse())
            {
                Invoke("delayTraverse", 0.3f);
            }
        }
    }

    private void setReadyGo()
    {
        if (transform.position != oldCameraPos)
        {
            float minusHeight = oldCameraPos.y - transform.position.y;
            setCameraMove.init(true);
            setCameraMove.setCameraDown(-(N - standard_N) * interval_y * 0.5f, minusHeight);
        }
        else
        {
            setCameraMove.init(false);
        }
    }

    public void startGame()
    {
        if (calS.isStart)
        {
            Debug.Log(" ---------------------------------- is already start");
            return;
        }

        isReadyGo = true;

        calS.isStart = true;

        #region 开始游戏就消掉道具数量
        StartCoroutine(calS.gameUICtrl.setDataOfCashInGameSence());

        useTools.setToolsUnlock(level);

        #endregion

        if (GuidetNovice.isLeading)
        {
            guidetN.startLead();
        }
    }

    public void delayTraverse()
    {
        for (int i = 0; i < M; i++)
        {
            for (int j = start_N; j < N; j++)
            {
                judgeRemoveElementAll(i, j);
            }
        }
    }


    public void clearSelectFirst()
    {
        if (isSelectedOne && elements_self[old_i, old_j] != null)
        {
            elements_self[old_i, old_j].clearSelectElement();
        }

        isCanChangeElement = true;
    }

    public void swapGameObject(ref GameObject a, ref GameObject b)
    {
        GameObject t = a;
        a = b;
        b = t;
    }

    public void swapGameObject(ref CalSelf a, ref CalSelf b)
    {
        CalSelf t = a;
        a = b;
        b = t;
    }

    void changeBack(int m1, int n1, int m2, int n2)
    {
        i_ = m1;
        j_ = n1;
        k_ = m2;
        l_ = n2;

        Invoke("restoreGo", delayExchangeTime / 1.1f);
    }

    IEnumerator judgeRemoveElement(int m1, int n1)
    {
        string tag_ = elements_self[m1, n1].tag;

        if (spdi.boy.Contains(tag_) || spdi.jewel == tag_)
        {
            yield break;
        }

        List<ParameterVector2> index_M_N_V = new List<ParameterVector2>();
        List<ParameterVector2> index_M_N_H = new List<ParameterVector2>();
        List<ParameterVector2> index_M_N_HV = new List<ParameterVector2>();

        index_M_N_V.Add(new ParameterVector2(m1, n1));
        index_M_N_H.Add(new ParameterVector2(m1, n1));
        index_M_N_HV.Add(new ParameterVector2(m1, n1));

        #region 遍历横竖
        int n_ = 1;
        #region 判断垂直向下
        while ((n1 - n_ >= start_N) && elements_self[m1, n1] != null && elements_self[m1, n1 - n_] != null
            && elements_self[m1, n1 - n_].CompareTag(tag_) && isActives[m1, n1 - n_])
        {
            index_M_N_V.Add(new ParameterVector2(m1, n1 - n_));
            index_M_N_HV.Add(new ParameterVector2(m1, n1 - n_));
            n_++;
        }
        #endregion


        #region 判断垂直向上
        n_ = 1;
        while ((n1 + n_ < N) && elements_self[m1, n1] != null && elements_self[m1, n1 + n_] != null
            && elements_self[m1, n1 + n_].CompareTag(tag_) && isActives[m1, n1 + n_])
        {
            index_M_N_V.Add(new ParameterVector2(m1, n1 + n_));
            index_M_N_HV.Add(new ParameterVector2(m1, n1 + n_));
            n_++;
        }
        #endregion

        #region 判断水平向左
        n_ = 1;
        while ((m1 - n_ >= 0) && elements_self[m1, n1] != null && elements_self[m1 - n_, n1] != null
            && elements_self[m1 - n_, n1].CompareTag(tag_) && isActives[m1 - n_, n1])
        {
            index_M_N_H.Add(new ParameterVector2(m1 - n_, n1));
            index_M_N_HV.Add(new ParameterVector2(m1 - n_, n1));
            n_++;
        }

        #endregion


        #region 判断水平向右
        n_ = 1;
        while ((m1 + n_ < M) && elements_self[m1, n1] != null && elements_self[m1 + n_, n1] != null
            && elements_self[m1 + n_, n1].CompareTag(tag_) && isActives[m1 + n_, n1])
        {
            index_M_N_H.Add(new ParameterVector2(m1 + n_, n1));
            index_M_N_HV.Add(new ParameterVector2(m1 + n_, n1));
            n_++;
        }
        #endregion
        #endregion

        int count_V = index_M_N_V.Count;
        int count_H = index_M_N_H.Count;

        if (count_V >= 3 || count_H >= 3)
        {
            isCanChangeElement = true;

            if (virusesC.isViruses)
            {
                #region 扩散状态
                if (count_V >= 3 && count_H >= 3)
                {
                    if (isCheckToExtend)
                    {
                        isCheckToExtend = virusesC.judgeIsToChange(index_M_N_HV);
                    }
                }
                else
                if (count_V >= 3)
                {
                    if (isCheckToExtend)
                    {
                        isCheckToExtend = virusesC.judgeIsToChange(index_M_N_V);
                    }
                }
                else
                if (count_H >= 3 && isCheckToExtend)
                {
                    isCheckToExtend = virusesC.judgeIsToChange(index_M_N_H);
                }
                #endregion
            }

            yield return new WaitForSeconds(0.15f);
        }

        #region 同时消除横竖
        if (count_V >= 3 && count_H >= 3)
        {
            if (virusesC.isViruses && isCheckToExtend)
            {
                isCheckToExtend = virusesC.judgeIsToChange(index_M_N_HV);
            }
            #region
            if (index_M_N_HV.Count >= 7)
            {
                calProcedure.isTurningFive = false;
            }
            else
            {
                calProcedure.isTurningFive = true;
            }
            #endregion
            setRemoveElement(index_M_N_HV, m1, n1);
        }
        else
        #endregion
        #region 消除竖直
        if (count_V >= 3)
        {
            if (virusesC.isViruses && isCheckToExtend)
            {
                isCheckToExtend = virusesC.judgeIsToChange(index_M_N_V);
            }
            if (count_V == 4)
            {
                calProcedure.isHengXiao = true;
            }
            else
            if (count_V >= 5)
            {
                calProcedure.isTurningFive = false;
            }
            setRemoveElement(index_M_N_V, m1, n1);
        }
        else
        #endregion
        #region 水平消除
        if (count_H >= 3)
        {
            if (virusesC.isViruses && isCheckToExtend)
            {
                isCheckToExtend = virusesC.judgeIsToChange(index_M_N_H);
            }
            if (count_H == 4)
            {
                calProcedure.isHengXiao = false;
            }
            else if (count_H >= 5)
            {
                calProcedure.isTurningFive = false;
            }
            setRemoveElement(index_M_N_H, m1, n1);
        }
        #endregion
    }

    public void judgeRemoveElementAll(int m, int n)
    {
        #region 包含大于六件的方式
        if (elements_self[m, n] == null)
        {
            return;
        }

        string tag_ = elements_self[m, n].tag;

        if (!(isActives[m, n]) || spdi.boy.Contains(tag_) || (tag_ == spdi.jewel) || spdi.spetTag.Contains(tag_))
        {
            return;
        }


        List<CalSelf> list_element_v = new List<CalSelf>();
        List<CalSelf> list_element_h = new List<CalSelf>();

        List<CalSelf> list_element_up = new List<CalSelf>(8);

        List<ParameterVector2> index_M_N = new List<ParameterVector2>();
        ParameterVector2 v1 = new ParameterVector2(m, n);
        index_M_N.Add(v1);

        int index_secnor_i = 0, index_secnor_j = 0;
        int center_i = -1, center_j = -1;

        list_element_v.Add(elements_self[m, n]);
        list_element_h.Add(elements_self[m, n]);

		bool isTurning6 = true;//包含六件的时候
        #region 水平的遍历
        int p = 1;
        #region 先右边
        while ((m + p < M && elements_self[m + p, n] != null && elements_self[m + p, n].CompareTag(tag_) && isActives[m + p, n]))
        {
            if (!judgeIsLastPos(m + p, n))
            {
                break;
            }
            list_element_v.Add(elements_self[m + p, n]);
            p++;
        }
        #endregion
        #region 再左边
        p = 1;
        while ((m - p >= 0 && elements_self[m - p, n] != null && elements_self[m - p, n].CompareTag(tag_) && isActives[m - p, n]))
        {
            if (!judgeIsLastPos(m - p, n))
            {
                break;
            }
            list_element_v.Add(elements_self[m - p, n]);
            p++;
        }
        #endregion

        if (list_element_v.Count >= 3)//横着第二种
        {
            if (list_element_v.Count == 4)
            {
                calProcedure.isHengXiao = false;
            }
            else if (list_element_v.Count >= 5)
            {
                isTurning6 = false;
            }

            for (int j = 1; j < list_element_v.Count; j++)
            {
                index_secnor_i = list_element_v[j].i;
                index_secnor_j = list_element_v[j].j;

                v1 = new ParameterVector2(index_secnor_i, index_secnor_j);
                index_M_N.Add(v1);

                if (elements_self[index_secnor_i, index_secnor_j] != null)
                {
                    list_element_up.Add(elements_self[index_secnor_i, index_secnor_j]);

                    int p2_ = 1;
                    while ((index_secnor_j + p2_ < N && elements_self[index_secnor_i, index_secnor_j + p2_] != null
                        && elements_self[index_secnor_i, index_secnor_j + p2_].CompareTag(elements_self[index_secnor_i, index_secnor_j].tag) &&
                        isActives[index_secnor_i, index_secnor_j + p2_]))
                    {
                        if (!judgeIsLastPos(index_secnor_i, index_secnor_j + p2_))
                        {
                            break;
                        }
                        list_element_up.Add(elements_self[index_secnor_i, index_secnor_j + p2_]);
                        p2_++;
                    }
                    p2_ = 1;
                    while ((index_secnor_j - p2_ >= start_N && elements_self[index_secnor_i, index_secnor_j - p2_] != null &&
                        elements_self[index_secnor_i, index_secnor_j - p2_].CompareTag(elements_self[index_secnor_i, index_secnor_j].tag)
                        && isActives[index_secnor_i, index_secnor_j - p2_]))
                    {
                        if (!judgeIsLastPos(index_secnor_i, index_secnor_j - p2_))
                        {
                            break;
                        }
                        list_element_up.Add(elements_self[index_secnor_i, index_secnor_j - p2_]);
                        p2_++;
                    }

                    if (list_element_up.Count >= 3)
                    {
                        for (int k = 1; k < list_element_up.Count; k++)
                        {
                            int s = list_element_up[k].i;
                            int q = list_element_up[k].j;
                            ParameterVector2 v2 = new ParameterVector2(s, q);
                            index_M_N.Add(v2);
                        }
                        center_i = index_secnor_i;
                        center_j = index_secnor_j;
                    }

                    list_element_up.Clear();
                }
            }
        }

        p = 1;
        while ((n + p < N && elements_self[m, n + p] != null && elements_self[m, n + p].CompareTag(tag_) && isActives[m, n + p]))
        {
            if (!judgeIsLastPos(m, n + p))
            {
                break;
            }
            list_element_h.Add(elements_self[m, n + p]);
            p++;
        }

        p = 1;
        while ((n - p >= start_N && elements_self[m, n - p] != null && elements_self[m, n - p].CompareTag(tag_) && isActives[m, n - p]))
        {
            if (!judgeIsLastPos(m, n - p))
            {
                break;
            }
            list_element_h.Add(elements_self[m, n - p]);
            p++;
        }

        if (list_element_h.Count >= 3)//竖着第二种
        {
            if (list_element_h.Count == 4)
            {
                calProcedure.isHengXiao = true;
            }
            else if (list_element_h.Count >= 5)
            {
                isTurning6 = false;
            }
            List<CalSelf> list_ = new List<CalSelf>();
            for (int j = 1; j < list_element_h.Count; j++)
            {
                index_secnor_i = list_element_h[j].i;
                index_secnor_j = list_element_h[j].j;
                v1 = new ParameterVector2(index_secnor_i, index_secnor_j);
                index_M_N.Add(v1);

                if (elements_self[index_secnor_i, index_secnor_j] != null)
                {
                    list_.Add(elements_self[index_secnor_i, index_secnor_j]);

                    int p2_ = 1;
                    while ((index_secnor_i + p2_ < M && elements_self[index_secnor_i + p2_, index_secnor_j] != null
                        && elements_self[index_secnor_i + p2_, index_secnor_j].CompareTag(elements_self[index_secnor_i, index_secnor_j].tag)
                        && isActives[index_secnor_i + p2_, index_secnor_j]))
                    {
                        if (!judgeIsLastPos(index_secnor_i + p2_, index_secnor_j))
                        {
                            break;
                        }
                        list_.Add(elements_self[index_secnor_i + p2_, index_secnor_j]);
                        p2_++;
                    }
                    p2_ = 1;
                    while ((index_secnor_i - p2_ >= 0 && elements_self[index_secnor_i - p2_, index_secnor_j] != null
                        && elements_self[index_secnor_i - p2_, index_secnor_j].CompareTag(elements_self[index_secnor_i, index_secnor_j].tag)
                        && isActives[index_secnor_i - p2_, index_secnor_j]))
                    {
                        if (!judgeIsLastPos(index_secnor_i - p2_, index_secnor_j))
                        {
                            break;
                        }
                        list_.Add(elements_self[index_secnor_i - p2_, index_secnor_j]);
                        p2_++;
                    }

                    if (list_.Count >= 3)
                    {
                        for (int k = 1; k < list_.Count; k++)
                        {
                            int s = list_[k].i;
                            int q = list_[k].j;
                            ParameterVector2 v2 = new ParameterVector2(s, q);
                            index_M_N.Add(v2);
                        }
                        center_i = index_secnor_i;
                        center_j = index_secnor_j;
                    }
                    list_.Clear();
                }
            }
        }
        #endregion

        if (index_M_N.Count >= 3)
        {
            count_link++;
            isLinking_Remove = true;
            calProcedure.isTurningFive = isTurning6;
            if (center_i == -1 && center_j == -1)
            {
                center_i = m;
                center_j = n;
            }
            setRemoveElement(index_M_N, center_i, center_j);
        }
        #endregion
    }

    void setRemoveElement(List<ParameterVector2> index_M_N, int m, int n)
    {
        stopPrompting();

        int count_index = index_M_N.Count;
        count_index = Mathf.Clamp(count_index, 0, cDI.RemoveScores.Count - 1);

        count_link = Mathf.Clamp(count_link, 0, cDI.RemoveScores.Count - 1);
        int cl_ = (count_link - 1 >= 0) ? count_link - 1 : 0;

        int scor_ = (int)(cDI.RemoveScores[count_index].singlescore * cDI.RemoveScores[cl_].multiple);
        if (count_index == 3)
        {
            soundControl.playLinking(count_link_list.Count == 0 ?count_link - count_link_grade + 1: calD.sort( count_link_list)[count_link_list.Count - 1]);
        }
        else if (count_index == 4)
        {
            soundControl.playChangeHV();
        }
        else if (count_index >= 5)
        {
            if (calProcedure.isTurningFive)
            {
                soundControl.playChangeExp();
            }
            else
            {
                soundControl.playChangeOneKind();
            }
        }

        calProcedure.removeWays(index_M_N, m, n, scor_);
    }

    void InstantiateZhaDan(int i, int j, int index, Vector3 pos)
    {
        elements_self[i, j] = pool.setElements(index, pos);

        CalSelf self_ = elements_self[i, j];
        self_.moveTo(pos, 0, i, j);

        GameObject boomG = (GameObject)(Instantiate(pool.zhaDan_Pre));
        boomG.name = "zhadan";

        boomG.transform.parent = self_.myRenderer.transform;
        self_.eff_boomG = boomG;

        boomG.transform.localPosition = zhadan_LocalPos;

        ZhaDan boom_ = boomG.GetComponent<ZhaDan>();
        boom_.init(this, self_);

        prozhadan.zhaDan_Scripts.Add(boom_);
        prozhadan.curCount++;

        prozhadan.produceOne();
    }


    void InstantiateChangeSelf(int i, int j, int index, Vector3 pos)
    {
        elements_self[i, j] = pool.setElements(index, pos);

        CalSelf self_ = elements_self[i, j];
        self_.moveTo(pos, 0, i, j);

        SelfChange changeSelf_ = elements_self[i, j].gameObject.AddComponent<SelfChange>();
        changeSelf_.init(this, self_);

        changeSelf_.setFirst();

        controlChangeSelf.changeSelf_List.Add(changeSelf_);

        controlChangeSelf.produceOne();

        GameObject selfChangeG = (GameObject)Instantiate(pool.eff_changeSelf);

        selfChangeG.transform.parent = self_.myRenderer.transform;
        self_.eff_changeG = selfChangeG;

        selfChangeG.transform.localPosition = new Vector3(0, 0, -1.5f);
    }

    IEnumerator refreshElement_i_j(int i, int j)
    {
        #region 刷新每个节点掉落
        #region is Fall 判断是否可以掉落

        bool isRight = true;

        if (elements_self[i, j] != null || (!judgeIsFall(i, j) && (!judgeIsFallCenter(i, j))))
        {
            yield break;
        }
        #endregion

        int dis = 2;//默认是2

        int new_N = j;
        while (new_N < N && elements_self[i, new_N] == null && isProducings_normal[i, new_N] == false
            && isProducings_selfChange[i, new_N] == false && isProducings_mouse[i, new_N] == false
            && isProducings_zhadan[i, new_N] == false && isObstacles[i, new_N] == false
            && mapObsInfo.wallInfo[i, new_N].isOut == false && mapObsInfo.wallInfo[i, new_N].isUpWall == false)
        {
            if (new_N + 1 < N)
            {
                if (mapObsInfo.wallInfo[i, new_N + 1].isDownWall)
                {
                    break;
                }
            }
            new_N++;
        }

        if (new_N >= N)
        {
            new_N = N - 1;
        }

        if (elements_self[i, new_N] == null)
        {
            bool isProduced = produceWay(i, new_N, dis);
            if (isProduced != isRight)
            {
                #region do nothing
                #endregion
            }
            else
            {
                if (new_N == j)
                {
                    yield return null;
                }
                dis++;
                yield break;
            }

            if (elements_self[i, j] != null)//有新元素生成
            {
                yield break;
            }

            if (mapObsInfo.wallInfo[i, new_N].isOut)
            {
                int enter_m = mapObsInfo.wallInfo[i, new_N].m;
                int enter_n = mapObsInfo.wallInfo[i, new_N].n;
                if (elements_self[enter_m, enter_n] != null && !(isObstacles[enter_m, enter_n]) && isActives[enter_m, enter_n])
                {
                    CalSelf cs = elements_self[enter_m, enter_n];
                    if (!cs.isChangeOffset)
                    {
                        cs.setOffset_enter(enter_out_Time);
                        elements_self[enter_m, enter_n].transform.position = elementPos[enter_m, enter_n];
                        yield return new WaitForSeconds(enter_out_Time);
                    }

                    if (elements_self[enter_m, enter_n] != null)
                    {
                        elements_self[enter_m, enter_n].gameObject.SetActive(false);
                        elements_self[enter_m, enter_n].transform.position = elementPos[i, new_N] + new Vector3(0, 0.2f, 0);
                        elements_self[enter_m, enter_n].gameObject.SetActive(true);
                        elements_self[enter_m, enter_n].setOffsetInit();
						
                        assignmentElement(i, j, enter_m, enter_n, time_move);
                        StartCoroutine(refreshElement_i_j(enter_m, enter_n));

                        yield break;
                    }
                }
                else if (judgeIsFall(i, new_N))
                {
                    #region do Noting
                    yield return new WaitForSeconds(allWaitTime);
                    StartCoroutine(refreshElement_i_j(i, new_N));
                    yield break;
                    #endregion
                }
            }
        }

        if (elements_self[i, new_N] != null)
        {
            #region 最下面有留下元素 左右再判断
            if (isObstacles[i, new_N])
            {
                if (fall_Left_Right(i, j, new_N))
                {

                }
                else if (!judgeIsFall(i, new_N - 1))
                {
                    fall_Sliding(i, j, new_N - 1);
                }
            }
            #endregion
            else
            {
                assignmentElement(i, j, i, new_N, time_move);
                yield return new WaitForSeconds(allWaitTime);
                StartCoroutine(refreshElement_i_j(i, new_N));
                yield break;
            }

        }
        else
        if (!judgeIsFall(i, new_N))
        {
            fall_Sliding(i, j, new_N);
        }
        else if (new_N + 1 < N && (mapObsInfo.wallInfo[i, new_N].isUpWall || mapObsInfo.wallInfo[i, new_N + 1].isDownWall))
        {
            fall_Left_Right(i, j, new_N + 1);
        }
        #endregion
    }

    public IEnumerator judgeRefreshAgain_i(List<int> list)
    {
        yield return new WaitForSeconds(0.2f);
        int count = list.Count;
        if (count == 0)
        {
            yield break;
        }

        for (int i = 0; i < count; i++)
        {
            if (!isMissing_i[list[i]])
            {
                StartCoroutine(refreshElement_i(list[i]));
            }
        }
    }

    public void refreshElemet_i_2(int p)
    {
        StartCoroutine(refreshElement_i(p));
    }

    IEnumerator refreshElement_i(int i)
    {
        bool isRight = true;

        #region 刷新每列
        if (isRefreshing_i[i])
        {
            yield break;
        }

        isRefreshing_i[i] = true;

        int dis = 1;

        for (int j = start_N; j < N; j++)
        {
            if (elements_self[i, j] != null)//判断掉落是否有元素
            {
                continue;
            }

            int new_N = j;//第二次判断的位置
            while (new_N < N && elements_self[i, new_N] == null && isObstacles[i, new_N] == false && isProducings_normal[i, new_N] == false
                && (isProducings_selfChange[i, new_N] && controlChangeSelf.isProduce) == false && (isProducings_mouse[i, new_N] && xiaoji.isBoy) == false &&
                (isProducings_zhadan[i, new_N] && prozhadan.isProduceZhadan) == false && mapObsInfo.wallInfo[i, new_N].isOut == false && mapObsInfo.wallInfo[i, new_N].isUpWall == false)
            {
                if (new_N + 1 < N)
                {
                    if (mapObsInfo.wallInfo[i, new_N + 1].isDownWall)
                    {
                        break;
                    }
                }
                new_N++;
            }

            #region 强制拉回下面
            if (new_N >= N)
            {
                new_N = N - 1;
            }
            #endregion

            if (elements_self[i, new_N] == null)
            {
                bool isProduced = produceWay(i, new_N, dis);
                if (isProduced != isRight)
                {
                    #region do noting
                    #endregion
                }
                else
                {
                    dis++;
                }

                if (elements_self[i, j] != null)//有新元素生成
                {
                    continue;
                }

                if (mapObsInfo.wallInfo[i, new_N].isOut && elements_self[i, new_N] == null)
                {
                    int enter_m = mapObsInfo.wallInfo[i, new_N].m;
                    int enter_n = mapObsInfo.wallInfo[i, new_N].n;
                    if (elements_self[enter_m, enter_n] != null && !(isObstacles[enter_m, enter_n]))//判断可以移动
                    {
                        CalSelf cs = elements_self[enter_m, enter_n];
                        if (!cs.isChangeOffset)
                        {
                            elements_self[enter_m, enter_n].transform.position = elementPos[enter_m, enter_n];
                            cs.setOffset_enter(enter_out_Time);
                            yield return new WaitForSeconds(enter_out_Time);
                        }

                        if (elements_self[enter_m, enter_n] != null)
                        {
                            cs = elements_self[enter_m, enter_n];

                            elements_self[enter_m, enter_n].gameObject.SetActive(false);
                            elements_self[enter_m, enter_n].transform.position = elementPos[i, new_N] + new Vector3(0, 0.2f, 0);
                            elements_self[enter_m, enter_n].setOffsetInit();
                            elements_self[enter_m, enter_n].gameObject.SetActive(true);

                            assignmentElement(i, j, enter_m, enter_n, time_move);
                            StartCoroutine(refreshElement_i_j(enter_m, enter_n));
                            yield return new WaitForSeconds(allWaitTime);
                            continue;
                        }
                    }
                    else if (judgeIsFall(i, new_N))
                    {
                        continue;
                    }
                }
            }
			
            if (elements_self[i, new_N] != null)
            {
                #region 最下面有留下元素 左右再判断
                if (isObstacles[i, new_N])
                {
                    if (fall_Left_Right(i, j, new_N))
                    {
                        yield return new WaitForSeconds(allWaitTime);
                    }
                    else if (!judgeIsFall(i, new_N - 1))
                    {
                        if (fall_Sliding(i, j, new_N - 1))
                        {
                            yield return new WaitForSeconds(allWaitTime);
                        }
                    }
                }
                #endregion
                else
                {
                    assignmentElement(i, j, i, new_N, time_move);
                }
            }
            else
            if (!judgeIsFall(i, new_N))
            {
                if (fall_Sliding(i, j, new_N))
                {
                    yield return new WaitForSeconds(allWaitTime);
                }
            }
            else if (new_N + 1 < N && (mapObsInfo.wallInfo[i, new_N].isUpWall || mapObsInfo.wallInfo[i, new_N + 1].isDownWall))
            {
                if (fall_Left_Right(i, j, new_N + 1))
                {
                    yield return new WaitForSeconds(allWaitTime);
                }
            }
        }

        isRefreshing_i[i] = false;

        yield return null;
        #endregion

        if (isWaitResult)
        {
            yield break;
        }

        isWaitResult = true;
        List<int> delay_index_i = judgeIsRepeatRefresh();
        if (delay_index_i.Count != 0)
        {
            yield return null;
            isWaitResult = false;
            StartCoroutine(judgeRefreshAgain_i(delay_index_i));
            yield break;
        }

        setResult();
    }

    bool produceWay(int i, int j, int dis)
    {
        if (isConstProducing_mouse && isProducings_mouse[i, j] && calS.taskHashNew.ContainsKey(calS.key_xiaoji_boy) && xiaoji.isBoy
            && calS.taskHashNew[calS.key_xiaoji_boy].ToString() != "0")
        {
            #region 生成boy 小鸡
            elements_self[i, j] = pool.setElements(spdi.boy_index, elementPos[i, j] + proPos * (float)dis);
            elements_self[i, j].moveTo(elementPos[i, j], time_move, i, j);
            xiaoji.produceBoy();
            return true;
            #endregion
        }
        else
        if (isConstProducing_zhadan && isProducings_zhadan[i, j] && prozhadan.isProduceZhadan)
        {
            #region 生成土豆
            int rand_ = calD.setRandomNumber(level);
#if  UNITY_IPHONE
            if(rand_ == 0)
            {
                rand_ += 1;
            }
#endif
            InstantiateZhaDan(i, j, rand_, elementPos[i, j] + proPos * (float)dis);
            elements_self[i, j].moveTo(elementPos[i, j], time_move, i, j);

            return true;
            #endregion
        }
        else
        if (isConstProducing_selfChange && isProducings_selfChange[i, j] && controlChangeSelf.isProduce)
        {
            #region 生成道具 自变
            int rand_ = calD.setRandomNumber(level);
#if UNITY_IPHONE
            if (rand_ == 0)
            {
                rand_ += 1;
            }
#endif

            InstantiateChangeSelf(i, j, rand_, elementPos[i, j] + proPos * (float)dis);
            elements_self[i, j].moveTo(elementPos[i, j], time_move, i, j);

            return true;
            #endregion
        }
        else
        if (isProducings_normal[i, j])
        {
            #region
            if (!isConstProducing_mouse && calS.taskHashNew.ContainsKey(calS.key_xiaoji_boy) && xiaoji.isBoy
                && calS.taskHashNew[calS.key_xiaoji_boy].ToString() != "0")
            {
                elements_self[i, j] = pool.setElements(spdi.boy_index, elementPos[i, j] + proPos * (float)dis);
                xiaoji.produceBoy();
            }
            else
            if (!isConstProducing_zhadan && prozhadan.isProduceZhadan)
            {
                int rand_ = calD.setRandomNumber(level);

                #region 操控屏蔽
#if UNITY_IPHONE
                if(rand_ == 0)
                {
                    rand_ += 1;
                }
#endif
                #endregion

                InstantiateZhaDan(i, j, rand_, elementPos[i, j] + proPos * (float)dis);
            }
            else
            if (!isConstProducing_selfChange && controlChangeSelf.isProduce)
            {
                int rand_ = calD.setRandomNumber(level);
#if UNITY_IPHONE
                if (rand_ == 0)
                {
                    rand_ += 1;
                }
#endif
                InstantiateChangeSelf(i, j, rand_, elementPos[i, j] + proPos * (float)dis);
            }
            else
            {
                int rand_ = calD.setRandomNumber(level);
                #region 操控屏蔽
#if UNITY_IPHONE
                if(rand_ == 0)
                {
                    rand_ = 7;
                }
#endif
                #endregion
                elements_self[i, j] = pool.setElements(rand_, elementPos[i, j] + proPos * (float)dis);
            }

            elements_self[i, j].moveTo(elementPos[i, j], time_move, i, j);
            return true;
            #endregion
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 底部有物体的判断
    /// </summary>
    /// <param name="i"> i坐标</param>
    /// <param name="j"> j坐标</param>
    /// <param name="new_N">跳出循环后的j</param>
    /// <returns>有无 true false</returns>
    bool fall_Left_Right(int i, int j, int new_N)
    {
        int k = i - 1;
        int l = i + 1;
        int side = 0;
        #region 最下面有留下元素 左右再判断

        if (elements_self[i, new_N] != null && elements_self[i, new_N].name == calS.key_earth
            && !mapObsInfo.wallInfo[i, new_N].isDownWall && ((new_N - 1) >= start_N) && !mapObsInfo.wallInfo[i, new_N - 1].isUpWall)
        {
            assignmentElement(i, j, i, new_N, time_move);
            isObstacles[i, j] = true;
            isObstacles[i, new_N] = false;
            calProcedure.setDown(new_N, calS.key_earth);
            return true;
        }

        if (k >= 0 && !isObstacles[k, new_N] && elements_self[k, new_N] != null && elements_self[k, new_N - 1] != null
            && !judgeFallSideling_Left(i, new_N - 1))
        {
            side = 1;
        }

        if (l < M && !isObstacles[l, new_N] && elements_self[l, new_N] != null && elements_self[l, new_N - 1] != null
            && !judgeFallSideling_Right(i, new_N - 1))
        {
            if (side == 1)
            {
                side = 3;
            }
            else
            {
                side = 2;
            }
        }

        switch (side)
        {
            case 1:
                toSliding(i, j, k, new_N);
                return true;
            case 2:
                toSliding(i, j, l, new_N);
                return true;
            case 3:
                int index = Random.Range(0, 2) == 0 ? k : l;
                toSliding(i, j, index, new_N);
                return true;
            default:
                break;
        }

        return false;

        #endregion
    }

    bool fall_Sliding(int i, int j, int new_N)
    {
        int k = i - 1;
        int l = i + 1;
        int side = 0;
        #region 侧边下滑

        for (int p = new_N - j + 1; p > 0; p--)
        {
            if (k >= 0 && j + p < N && elements_self[k, j + p] != null &&
                !isObstacles[k, j + p] && elements_self[k, j] != null && !judgeFallSideling_Left(i, j + p - 1))
            {
                side = 1;
            }
            if (l < M && j + p < N && elements_self[l, j + p] != null
                && !isObstacles[l, j + p] && elements_self[l, j] != null && !judgeFallSideling_Right(i, j + p - 1))
            {
                if (side == 1)
                {
                    side = 3;
                }
                else
                {
                    side = 2;
                }
            }
            switch (side)
            {
                case 1:
                    toSliding(i, j, k, j + p);
                    return true;
                case 2:
                    toSliding(i, j, l, j + p);
                    return true;
                case 3:
                    int index = Random.Range(0, 2) == 0 ? k : l;
                    toSliding(i, j, index, j + p);
                    return true;
                default:
                    break;
            }
        }

        return false;
        #endregion
    }

    void toSliding(int i, int j, int m, int n)
    {
        assignmentElement(i, j, m, n, time_move);
        StartCoroutine(refreshElement_i_j(m, n));
    }

    /// <summary>
    /// 每列判断下面空白
    /// </summary>
    public List<int> judgeIsRepeatRefresh()
    {
        List<int> columns = new List<int>();
        for (int i = 0; i < M; i++)
        {
            for (int j = start_N; j < N; j++)
            {
                if (elements_self[i, j] == null && !isRefreshing_i[i])
                {
                    if (judgeIsFall(i, j) || judgeIsFallCenter(i, j))
                    {
                        columns = calD.addIndexList(columns, i);
                        break;
                    }

                }
            }
        }
        return columns;
    }

    bool judgeIsRefreshing()
    {
        for (int i = 0; i < M; i++)
        {
            if (isRefreshing_i[i])
            {
                return true;
            }
        }

        return false;
    }

    public bool judgeIsMoving()
    {
        for (int j = N - 1; j >= start_N; j--)
        {
            for (int i = 0; i < M; i++)
            {
                if (isObstacles[i, j])
                {
                    continue;
                }

                if (elements_self[i, j] != null && elements_self[i, j].GetComponent<SelfMoveing>().enabled)
                {
                    return true;
                }
            }
        }
        return false;
    }
    void setResult()
    {
        if (judgeIsRefreshing())
        {
            isWaitResult = false;
            return;
        }

        if (judgeIsMoving())
        {
            Invoke("setResult", 0.1f);
            return;
        }

        isWaitResult = false;

        List<int> index_i = judgeIsRepeatRefresh();
        if (index_i.Count != 0)
        {
            StartCoroutine(judgeRefreshAgain_i(index_i));
            return;
        }

        if (calS.isStart && !calS.isGetResult)
        {
            
            if (!isFresh && !calS.isLose && !calS.isWin)
            {
                StartCoroutine(setRefresh(0.2f));
            }

            if (isSliderMouse)
            {
                soundControl.playLinking_grade(count_link_list.Count == 0 ? count_link - count_link_grade + 1 : calD.sort(count_link_list)[count_link_list.Count - 1]);
                if (calS.isChangeSelf)
                {
                    controlChangeSelf.startChange();
                }

                if (GuidetNovice.isLeading)
                {
                    guidetN.leadNext();
                }

                isSliderMouse = false;
            }


            time_linking = Time.time + time_linking_frame;
        }
        else
        {
            count_link = 0;
        }

        if (calS.isFindTarget && !findTarget.isGetPoint && guidetN.judgeIsMoveCat())
        {
            findTarget.startMove();
        }

        soundControl.playElementFall();

        isLinking_Remove = false;
        Debug.Log("dev ...  ------------- ending  one linking---------- ");
    }


    void assignmentElement(int i, int j, int m, int n, float t)
    {
        if (elements_self[i, j] != null || elements_self[m, n] == null)
        {
            return;
        }

        elements_self[i, j] = elements_self[m, n];
        elements_self[m, n] = null;

        elements_self[i, j].moveTo(elementPos[i, j], t, i, j);
    }

    bool judgeFallSideling_Right(int i, int j)
    {
        if (isObstacles[i + 1, j + 1] || isActives[i + 1, j + 1] == false)
        {
            return false;
        }

        if (mapObsInfo.wallInfo[i, j + 1].isRightWall || mapObsInfo.wallInfo[i + 1, j + 1].isLeftWall)
        {
            if (mapObsInfo.wallInfo[i, j].isRightWall || mapObsInfo.wallInfo[i + 1, j].isLeftWall ||
                mapObsInfo.wallInfo[i + 1, j].isUpWall || mapObsInfo.wallInfo[i + 1, j + 1].isDownWall)
            {
                return true;
            }
        }

        if (mapObsInfo.wallInfo[i, j + 1].isDownWall || mapObsInfo.wallInfo[i, j].isUpWall)
        {
            if (mapObsInfo.wallInfo[i, j].isRightWall || mapObsInfo.wallInfo[i + 1, j].isLeftWall || mapObsInfo.wallInfo[i + 1, j].isUpWall
                || mapObsInfo.wallInfo[i + 1, j + 1].isDownWall)
            {
                return true;
            }
        }

        return false;
    }

    bool judgeFallSideling_Left(int i, int j)
    {
        if (isObstacles[i - 1, j + 1] || isActives[i - 1, j + 1] == false)
        {
            return false;
        }

        if (mapObsInfo.wallInfo[i, j + 1].isLeftWall || mapObsInfo.wallInfo[i - 1, j + 1].isRightWall)
        {
            if (mapObsInfo.wallInfo[i, j].isLeftWall || mapObsInfo.wallInfo[i - 1, j].isRightWall
                || mapObsInfo.wallInfo[i - 1, j].isUpWall || mapObsInfo.wallInfo[i - 1, j + 1].isDownWall)
            {
                return true;
            }
        }

        if (mapObsInfo.wallInfo[i, j + 1].isDownWall || mapObsInfo.wallInfo[i, j].isUpWall)
        {
            if (mapObsInfo.wallInfo[i, j].isLeftWall || mapObsInfo.wallInfo[i - 1, j].isRightWall
                || mapObsInfo.wallInfo[i - 1, j].isUpWall || mapObsInfo.wallInfo[i - 1, j + 1].isDownWall)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 可以掉落的类型
    /// </summary>
    /// <param name="i">i</param>
    /// <param name="j">j</param>
    /// <returns></returns>
    bool judgeIsFall(int i, int j)
    {
        if (isObstacles[i, j])
        {
            return false;
        }

        if (elements_self[i, j] != null)
        {
            return true;
        }

        if (isProducings_normal[i, j])
        {
            return true;
        }

		#region out
        if (mapObsInfo.wallInfo[i, j].isOut)
        {
            int enter_m = mapObsInfo.wallInfo[i, j].m;
            int enter_n = mapObsInfo.wallInfo[i, j].n;
            return judgeIsFall(enter_m, enter_n);
        }
		#endregion

        if (isProducings_selfChange[i, j] && controlChangeSelf.isProduce)
        {
            return true;
        }

        if (isProducings_mouse[i, j] && xiaoji.isBoy
            && calS.taskHashNew.ContainsKey(calS.key_xiaoji_boy) && calS.taskHashNew[calS.key_xiaoji_boy].ToString() != "0")
        {
            return true;
        }

        if (isProducings_zhadan[i, j] && prozhadan.isProduceZhadan)
        {
            return true;
        }

        int k = i - 1;
        int l = i + 1;
        int new_N = 1;//这里伸长
        while (j + new_N < N && elements_self[i, j + new_N] == null
            && isProducings_normal[i, j + new_N] == false && isObstacles[i, j + new_N] == false
            && mapObsInfo.wallInfo[i, j + new_N].isOut == false && mapObsInfo.wallInfo[i, j + new_N - 1].isUpWall == false
            && mapObsInfo.wallInfo[i, j + new_N].isDownWall == false)
        {
            new_N++;
        }

        #region 强制拉回下面
        if (j + new_N >= N)
        {
            new_N = N - j - 1;
        }
        #endregion

        if (elements_self[i, j + new_N] == null)
        {
            if (isProducings_normal[i, j + new_N])
            {
                return true;
            }

            if (mapObsInfo.wallInfo[i, j + new_N].isOut)
            {
                int enter_m = mapObsInfo.wallInfo[i, j + new_N].m;
                int enter_n = mapObsInfo.wallInfo[i, j + new_N].n;
                return judgeIsFall(enter_m, enter_n);
            }
        }

        if (isObstacles[i, j + new_N] || mapObsInfo.wallInfo[i, j + new_N].isDownWall || mapObsInfo.wallInfo[i, j + new_N - 1].isUpWall)//判断侧边下滑
        {
            if (isObstacles[i, j + new_N] && elements_self[i, j + new_N] != null && elements_self[i, j + new_N].name == calS.key_earth)//处理土块
            {
                if (!mapObsInfo.wallInfo[i, j + new_N].isDownWall && !mapObsInfo.wallInfo[i, j + new_N - 1].isUpWall)
                {
                    return true;
                }
            }

            if (Random.Range(0, 2) == 0)//随机 先左还是先右
            {
                if (k >= 0 && !isObstacles[k, j + new_N] && !judgeFallSideling_Left(i, j + new_N - 1))
                {
                    if (elements_self[k, j + new_N] != null || judgeIsFall(k, j + new_N))
                    {
                        return true;
                    }
                }
                if (l < M && !isObstacles[l, j + new_N] && !judgeFallSideling_Right(i, j + new_N - 1))
                {
                    if (elements_self[l, j + new_N] != null || judgeIsFall(l, j + new_N))
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (l < M && !isObstacles[l, j + new_N] && !judgeFallSideling_Right(i, j + new_N - 1))
                {
                    if (elements_self[l, j + new_N] != null || judgeIsFall(l, j + new_N))
                    {
                        return true;
                    }
                }
                if (k >= 0 && !isObstacles[k, j + new_N] && !judgeFallSideling_Left(i, j + new_N - 1))
                {
                    if (elements_self[k, j + new_N] != null || judgeIsFall(k, j + new_N))
                    {
                        return true;
                    }
                }
            }
        }
        else
	    #region 侧边下滑 底部有元素
        if (elements_self[i, j + new_N] != null)
        {
            return true;
        }
        #endregion
        return false;
    }

    /// <summary>
    /// 侧边高处是否有下滑中
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    /// <returns></returns>
    bool judgeIsFallCenter(int i, int j)
    {
        if (isObstacles[i, j])
        {
            return false;
        }

        int k = i - 1;
        int l = i + 1;

        for (int h = j + 1; h < N; h++)
        {
            if (k >= 0 && elements_self[k, h] != null && !isObstacles[k, h] &&
                elements_self[k, h - 1] != null && !judgeFallSideling_Left(i, h - 1))
            {
                return true;
            }
            if (l < M && elements_self[l, h] != null && !isObstacles[l, h]
                && elements_self[l, h - 1] != null && !judgeFallSideling_Right(i, h - 1))
            {
                return true;
            }
            if (l < M)
            {
                if (isObstacles[l, h] || judgeFallSideling_Right(i, h - 1))
                {
                    return false;
                }
            }
            if (k >= 0)
            {
                if (isObstacles[k, h] || judgeFallSideling_Left(i, h - 1))
                {
                    return false;
                }
            }
        }
        return false;
    }

    bool judgeIsLastPos(int i, int j)
    {
        int h = j;
        while (true)
        {
            if (isObstacles[i, h])
            {
                return true;
            }

            if (elements_self[i, h] == null)
            {
                return false;
            }

            if (mapObsInfo.wallInfo[i, h].isDownWall || (h - 1 >= start_N && mapObsInfo.wallInfo[i, h - 1].isUpWall))
            {
                return true;
            }

            if (mapObsInfo.wallInfo[i, h].isEnter)
            {
                int m = mapObsInfo.wallInfo[i, h].m_out;
                int n = mapObsInfo.wallInfo[i, h].n_out;
                return judgeIsLastPos(m, n);
            }

            h--;
            if (h < start_N)
            {
                return true;
            }
        }
    }

    #region 刷新界面部分
    public IEnumerator setRefresh(float t)
    {
        isFresh = true;
        if (!calS.isStart || judgeIsRefreshing() || calS.isGetResult || calS.isLose)
        {
            isFresh = false;
            yield break;
        }

        if (useTools.toolsType == ToolsType.SET_REFRESH)
        {
            calS.isStart = false;
        }
        else
        {
            yield return new WaitForSeconds(t);

            if (isLinking_Remove || !(calProcedure.judgeIsOver()))
            {
                Debug.Log("dev ................ 等待刷新");
                StartCoroutine(setRefresh(0.5f));
                yield break;
            }

            if (!calProcedure.calculateUnableRemove())
            {
                isFresh = false;
                yield break;
            }
        }

        if (isSelectedOne)
        {
            clearSelectFirst();
        }

        if (isPrompting)
        {
            stopPrompting();
        }

        calS.isStart = false;

        if (!(canRefresh()))
        {
            calS.isLose = true;
            StartCoroutine(winOrLost.loseGame());
            yield break;
        }

        if (useTools.toolsType == ToolsType.SET_REFRESH)
        {
            useTools.toolsType = ToolsType.NULL;
            useTools.isUsingTools = false;
        }
        else
        if (tex_refresh != null)
        {
            tex_refresh.SetActive(true);
            Vector3 old_s = tex_refresh.transform.localScale;
            iTween.ScaleFrom(tex_refresh, old_s * 0.1f, 0.5f);
            yield return new WaitForSeconds(0.5f);

            iTween it = tex_refresh.GetComponent<iTween>();
            if (it != null)
            {
                Destroy(it);
            }
            tex_refresh.transform.localScale = old_s;
        }

        soundControl.playToolsRefresh();

        if (changeVortex != null)
        {
            changeVortex.startRotate(0);
        }

        for (int j = start_N; j < N; j++)
        {
            for (int i = 0; i < M; i++)
            {
                if (elements_self[i, j] != null && !(isObstacles[i, j]) && isActives[i, j] && !(spdi.boy.Contains(elements_self[i, j].tag)))
                {
                    CalSelf cs = elements_self[i, j];
                    if (calS.isProZhaDan && cs.eff_boomG != null)
                    {
                        continue;
                    }

                    elements_self[i, j].moveToTween(new Vector3(transform.position.x, transform.position.y, 0) + pos_elements_init[index_pos_element_init], i, j, 0);
                    yield return null;
                }
            }
        }

        refreshAgain_2();

        while (calProcedure.calculateUnableRemove())
        {
            yield return null;
            refreshAgain_2();
        }

        Debug.Log("dev --------------------------------- 已经刷新 !");
        StartCoroutine(rotateBack(0.1f));
    }

    bool canRefresh()
    {
        int[] count_tag = new int[7];
        int count_spet = 0;

        for (int i = 0; i < M; i++)
        {
            for (int j = start_N; j < N; j++)
            {
                if (isObstacles[i, j] || !isActives[i, j] || elements_self[i, j] == null ||
                    (calS.isProZhaDan && elements_self[i, j].eff_boomG != null))
                {
                    continue;
                }

                for (int k = 1; k < 7; k++)
                {
                    if (elements_self[i, j].CompareTag(spdi.elements_6_tag[k]))
                    {
                        count_tag[k]++;
                        if (count_tag[k] >= 3)
                        {
                            break;
                        }
                    }
                }
                CalSelf cs = elements_self[i, j];
                if (cs.effect == Effect.ExplodeElement || cs.effect == Effect.ReMoveElementH || cs.effect == Effect.ReMoveElementV
                    || cs.effect == Effect.RemoveOnekindElement)
                {
                    count_spet++;
                }

                if (count_spet >= 2)
                {
                    break;
                }
            }
        }

        if (count_spet >= 2)
        {
            if (judgeTwoSpetNotNull())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        for (int i = 1; i < 7; i++)
        {
            if (count_tag[i] >= 3)
            {
                if (judgeThreeNotNull())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }

    bool judgeThreeNotNull()
    {
        for (int i = 0; i < M; i++)
        {
            for (int j = start_N; j < N; j++)
            {
                if (isObstacles[i, j] || elements_self[i, j] == null || spdi.boy.Contains(elements_self[i, j].tag))
                {
                    continue;
                }
                if (isNormalElement(i + 1, j, 4, 0, 0) && isNormalElement(i + 2, j, 4, 0, 0))
                {
                    if (isNormalElement(i, j + 1, 0, i, j) || isNormalElement(i, j - 1, 1, i, j) ||
                        isNormalElement(i + 1, j + 1, 0, i + 1, j) || isNormalElement(i + 1, j - 1, 1, i + 1, j)
                        || isNormalElement(i + 2, j + 1, 0, i + 2, j) || isNormalElement(i + 2, j - 1, 1, i + 2, j) ||
                        isNormalElement(i + 3, j, 3, i + 2, j))
                    {
                        return true;
                    }
                }

                if (isNormalElement(i, j + 1, 4, 0, 0) && isNormalElement(i, j + 2, 4, 0, 0))
                {
                    if (isNormalElement(i - 1, j, 2, i, j) || isNormalElement(i + 1, j, 3, i, j) ||
                        isNormalElement(i - 1, j + 1, 2, i, j + 1) || isNormalElement(i + 1, j + 1, 3, i, j + 1) ||
                        isNormalElement(i - 1, j + 2, 2, i, j + 2) || isNormalElement(i + 1, j + 2, 3, i, j + 2)
                        || isNormalElement(i, j + 3, 0, i, j + 2))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    bool isNormalElement(int i, int j, int type, int p, int r)
    {
        if (i >= 0 && i < M && j >= start_N && j < N && !isObstacles[i, j] && elements_self[i, j] != null &&
            !spdi.boy.Contains(elements_self[i, j].tag))
        {
            switch (type)
            {
                case 0:
                    if (mapObsInfo.wallInfo[p, r].isUpWall || mapObsInfo.wallInfo[i, j].isDownWall)
                    {
                        return false;
                    }
                    break;
                case 1:
                    if (mapObsInfo.wallInfo[p, r].isDownWall || mapObsInfo.wallInfo[i, j].isUpWall)
                    {
                        return false;
                    }
                    break;
                case 2:
                    if (mapObsInfo.wallInfo[p, r].isLeftWall || mapObsInfo.wallInfo[i, j].isRightWall)
                    {
                        return false;
                    }
                    break;
                case 3:
                    if (mapObsInfo.wallInfo[p, r].isRightWall || mapObsInfo.wallInfo[i, j].isLeftWall)
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        return false;
    }

    bool judgeTwoSpetNotNull()
    {
        for (int i = 0; i < M; i++)
        {
            for (int j = start_N; j < N; j++)
            {
                if (isObstacles[i, j] || elements_self[i, j] == null || spdi.boy.Contains(elements_self[i, j].tag))
                {
                    continue;
                }

                if (i + 1 < M && !isObstacles[i + 1, j] && elements_self[i + 1, j] != null
                    && !spdi.boy.Contains(elements_self[i + 1, j].tag) && !mapObsInfo.wallInfo[i, j].isRightWall
                    && !mapObsInfo.wallInfo[i + 1, j].isLeftWall)
                {
                    return true;
                }
                if (j + 1 < N && !isObstacles[i, j + 1] && elements_self[i, j + 1] != null && !spdi.boy.Contains(elements_self[i, j + 1].tag) &&
                    !mapObsInfo.wallInfo[i, j].isUpWall && !mapObsInfo.wallInfo[i, j + 1].isDownWall)
                {
                    return true;
                }
            }
        }
        return false;
    }


    void setPromptingFuntion()
    {
        if (Input.anyKey)
        {
            stopPrompting();
        }
        else
        if (promptTime <= totalPromptTime)
        {
            if (isLinking_Remove)
            {
                promptTime = 0;
                return;
            }

            promptTime += Time.deltaTime;
            if (promptTime >= totalPromptTime)
            {
                #region 提示至少一种用于消除
                if (calProcedure.calculateUnableRemove())
                {
                    StartCoroutine(setRefresh(0.2f));
                }
                #endregion

                soundControl.playRemindTime();
                for (int i = 0; i < calProcedure.promptFacilitys.Count; i++)
                {
                    calProcedure.promptFacilitys[i].setPrompting();
                }

                isPrompting = true;
            }
        }
        else
        {
            promptTime += Time.deltaTime;
            if (((int)(promptTime - totalPromptTime) % 6 == 5) && remindTime < Time.time)
            {
                remindTime = Time.time + 2f;
                soundControl.playRemindTime();
            }
        }
    }

    public void stopPrompting()
    {
        promptTime = 0;
        if (!isPrompting)
        {
            return;
        }
        isPrompting = false;
        for (int i = 0; i < calProcedure.promptFacilitys.Count; i++)
        {
            if (calProcedure.promptFacilitys[i] != null)
            {
                calProcedure.promptFacilitys[i].clearPrompting();
            }
        }
        calProcedure.promptFacilitys.Clear();
    }

    public IEnumerator setElementUp(int n)
    {
        if (n == 0)
        {
            yield break;
        }

        calProcedure.isEarthUping = true;

        if (isLinking_Remove || !calProcedure.judgeIsOver())
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(setElementUp(n));
            yield break;
        }

        if (N - n < standard_N)
        {
            Debug.Log("no elements_self set up");
            yield break;
        }

        setCameraMove.setCameraDown(n * interval_y, 1);

        yield return new WaitForSeconds(1);

        int old_N = N;
        N = old_N - n;
        if (start_N - n >= 0)
        {
            start_N = start_N - n;
        }
        else
        {
            start_N = 0;
        }

        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < old_N; j++)
            {
                if (j < N)
                {
                    if (j >= (old_N - standard_N - n))
                    {
                        if (elements_self[i, j] == null)
                        {
                            isActives[i, j] = true;
                        }
                        else if (!elements_self[i, j].CompareTag(spdi.empty))
                        {
                            isActives[i, j] = true;
                        }
                    }
                }
                else if (j >= (old_N - n))
                {
                    pool.inIt(elements_self[i, j]);
                    elements_self[i, j] = null;

                    if (isProducings_normal[i, j] && !mapObsInfo.wallInfo[i, N - 1].isUpWall && !mapObsInfo.wallInfo[i, N].isDownWall)
                    {
                        isProducings_normal[i, N - 1] = true;
                    }
                    if (isProducings_mouse[i, j])
                    {
                        isProducings_mouse[i, N - 1] = true;
                    }
                    if (isProducings_zhadan[i, j])
                    {
                        isProducings_zhadan[i, N - 1] = true;
                    }
                    if (isProducings_selfChange[i, j])
                    {
                        isProducings_selfChange[i, N - 1] = true;
                    }
                }
            }
        }

        maxHeight = elementPos[0, N - 1].y + 0.5f;

        if (start_N == 0)
        {
            damper.SetActive(false);
        }

        pool.inIt_bg_enter_out();

        calProcedure.inItEarth();

        for (int i = 0; i < M; i++)
        {
            for (int j = start_N; j < start_N + 2; j++)
            {
                judgeRemoveElementAll(i, j);
            }
        }

        if (!isLinking_Remove)
        {
            List<int> insex_i_repeat = judgeIsRepeatRefresh();
            if (insex_i_repeat.Count != 0)
            {
                StartCoroutine(judgeRefreshAgain_i(insex_i_repeat));
                yield break;
            }
        }

        StartCoroutine(setRefresh(0.5f));
    }
    #endregion
}
