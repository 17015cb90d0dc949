/*
 * Runs the in-game item tools (refresh, hammer, swap, row/column change and jewel) on the match
 * board held by calControl. A public select method toggles toolsType and the tool button state.
 * Update then turns the next touch or click into a raycast onto a board cell, and useSkillTools
 * acts according to the active tool. Each use lowers the stored count in gdu, records a statistic,
 * bumps a per-level use counter and refreshes the tool UI. Tools unlock once the player reaches
 * the level listed in openLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UseTools : MonoBehaviour {
	public ToolsType toolsType;
	public CalControl calControl;
	public CalProcedure calProcedure;
	public ChangeHV chv;
	public GameObject eff_exchangeState;//使用交换工具交换时左下角 提示效果  
	public GameObject eff_exchange;
	public ChuiZiEffect chuiZi_Script;
	private CalScore calS = CalScore.GetInstance;
	private GlobeData_UI gdu = GlobeData_UI.GetInstance;
	private Vector2 oldPos_vec2  = Vector2.zero;//上一帧鼠标位置
	private Vector2 newPos_vec2 =  Vector2.zero;
	private Vector2 diffPos_vec2 = Vector2.zero;
	/// <summary>
	/// The two cells picked for the swap tool; index 0 is the first click, index 1 the second.
	/// </summary>
	private ParameterVector2[] exchangeVec2 = new ParameterVector2[2];
	public UILabel[] toolsExplain = new UILabel[5];
	/// <summary>
	/// Per-tool use cap, indexed by the tool's KeyType value; a negative entry means no cap.
	/// judgeIsCanUseTools compares it against tools_Used.
	/// </summary>
	private int[] tools_CanUsed = {-1,5,2,3,1} ;
	/// <summary>
	/// Uses of each tool counted by this component; only Umeng_tools increments it.
	/// </summary>
	private int[] tools_Used = new int[5];
	private GameObject[] eff_exchangeState_two = new GameObject[4];
	private string[] tools_name = {"刷新","锤子","互换","闪电","钻石"};
	//解锁key
	private string[] keys_tool = {"shuaxin_","chuizi_","jiaohuan_","hengshu_","jewel"};
	/// <summary>
	/// Parallel to keys_tool: the level at which each tool unlocks. It is stored as text because
	/// setToolsUnlock compares it with (level+1).ToString().
	/// </summary>
	private string[] openLevel = {"9","9","15","13","18"};
	/// <summary>
	/// When set, judgeIsCanUseTools skips the per-tool cap entirely.
	/// </summary>
	public bool isInfiniteTools ;
	/// <summary>
	/// Swap-tool progress: 0 before the first pick, 1 after it; reset by useExchange and
	/// cancelExchange.
	/// </summary>
	private int selectedCount;

	#region hv 
	private int M,N;
	private Ray ray;
	private RaycastHit hit;
	private LayerMask mask;
	private Touch touch;
	/// <summary>
	/// Set only when a row/column drag starts on a valid cell; Update feeds drag input to
	/// changeHVSkill only while it is true.
	/// </summary>
	private bool isStartChangeHV = false;
	/// <summary>
	/// Set when the pointer leaves the central screen region, which ends the drag.
	/// </summary>
	private bool isBorder = false;
	/// <summary>
	/// Guards judgeHV so it runs once per press, even though its trigger conditions can hold over
	/// several frames.
	/// </summary>
	private bool isEnd = false;
	private int change_i ,change_j;
	private Vector2 centerPos_vec2;
	float dis_x, dis_y;
	float x,y;
	/// <summary>
	/// Direction currently chosen by the drag; NULL at the end means cancel, so nothing is
	/// consumed.
	/// </summary>
	private HV hv;
	#endregion
	#region hammer
	[HideInInspector]
	public bool isUsingTools = false;//是否在使用工具 
	#endregion
	/// <summary>
	/// The border region is measured from the screen centre. For a 1080-wide screen, dis_x is about
	/// 486, so x below about 54 or above about 1026 counts as the edge. dis_y is 0.4375 of the
	/// height.
	/// </summary>
	void Start () {
		centerPos_vec2 = new Vector2(Screen.width*1.0f/2, Screen.height*1.0f/2);
		dis_x = 0.45000002f * Screen.width;
		dis_y = 0.875f/2 * Screen.height;
		// Raycasts in useSkillTools only hit objects on the Default layer.
		mask = 1<<LayerMask.NameToLayer("Default");
	}

	void Update () {
		// No input is handled without an active tool, before the game starts, or while it is
		// waiting.
		if(toolsType==ToolsType.NULL || !calS.isStart || calS.isWaiting)	return;
		if(calS.isMobilePlatform)
		{
			if(Input.touchCount>=1)
			{
				touch = Input.GetTouch(0);//移动平台 此时touch就变成了鼠标
				if(touch.phase==TouchPhase.Began)
				{
					isEnd = false;
					isBorder = false;
					useSkillTools(touch.position);
				}
				if(toolsType==ToolsType.CHANGE_HV && isStartChangeHV)
				{
					if(touch.phase==TouchPhase.Moved && !isBorder)
					{
						changeHVSkill();
					}
					// On mobile, a second finger also ends the drag.
					if(touch.phase==TouchPhase.Ended || isBorder || Input.touchCount>1)
					{
						if(!isEnd)
						{
							judgeHV();
						}
					}
				}
			}
		}else//pc平台
		{
			if(Input.GetMouseButtonDown(0))
			{
				isEnd = false;
				isBorder = false;
				useSkillTools(Input.mousePosition);
			}	
			if(toolsType==ToolsType.CHANGE_HV && isStartChangeHV)
			{
				if(Input.GetMouseButton(0) && !isBorder)
				{
					changeHVSkill();
				}
				if(Input.GetMouseButtonUp(0) || isBorder)
				{
					if(!isEnd)
					{
						judgeHV();
					}
				}
			}
		}
	}
	/// <summary>
	/// 判断改为横或者竖 
	/// </summary>
	private void judgeHV()
	{
		// Set first so later frames of the same release don't apply the tool again. If the drag
		// hit the border, hv is NULL and neither branch runs. toolsType then stays CHANGE_HV so
		// the player can try again.
		isEnd = true;
		if(hv == HV.H)
		{
			toolsType = ToolsType.NULL;
			gdu.changeIntData(KeyType.TOOLS_HENGSHU,-1);
			Umeng_tools(KeyType.TOOLS_HENGSHU,1);
			refreshToolsUI();
			calControl.soundControl.playToolsBrush();
			// The last argument is true for a row change and false for a column change.
			calProcedure.change_HV_tools(change_i,change_j,true);//修改横数据
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.CHANGE_HV , false);
		}else if(hv == HV.V)
		{
			toolsType = ToolsType.NULL;
			gdu.changeIntData(KeyType.TOOLS_HENGSHU,-1);
			Umeng_tools(KeyType.TOOLS_HENGSHU,1);
			refreshToolsUI();
			calControl.soundControl.playToolsBrush();
			calProcedure.change_HV_tools(change_i,change_j,false);//修改竖数据
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.CHANGE_HV , false);
		}
		chv.over();
		isStartChangeHV = false;
		hv = HV.NULL;
	}
	/// <summary>
	/// 取消横竖
	/// </summary>
	private void cancelHV()
	{
		calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.CHANGE_HV , false);
	}
	/// <summary>
	/// 改变横或者竖 
	/// </summary>
	private void changeHVSkill()
	{

		if(calS.isMobilePlatform)
		{
			newPos_vec2 = touch.position;
		}else
		{
			newPos_vec2 = (Vector2)Input.mousePosition;
		}
		// oldPos_vec2 is fixed at the press, so this is the total drag from the start cell, not
		// the per-frame motion. Example: a drag of (30, -80) gives y 80 > x 30, so the choice is
		// V.
		diffPos_vec2 = newPos_vec2 - oldPos_vec2;//获得鼠标移动分量
		x = Mathf.Abs(diffPos_vec2.x);
		y = Mathf.Abs(diffPos_vec2.y);		
		if(y>x && hv!= HV.V)
		{
			hv = HV.V;
			chv.changeHV(HV.V);
		}else if(y <= x && hv!=HV.H)
		{
			hv = HV.H;
			chv.changeHV(HV.H);
		}

		//当处于边缘时 ，
		if(Mathf.Abs(newPos_vec2.x-centerPos_vec2.x) > dis_x || 
			Mathf.Abs(newPos_vec2.y-centerPos_vec2.y) > dis_y )
		{
			// Clearing hv here makes the judgeHV that follows a cancel rather than an apply.
			isBorder = true;
			hv = HV.NULL;
		}
	}
	private void useSkillTools(Vector3 ray_pos)
	{
		calControl.stopPrompting();
		M = calControl.M;N = calControl.N;
		ray = Camera.main.ScreenPointToRay(ray_pos);
		// Hits are only considered within 20 units of the camera.
		if(Physics.Raycast(ray,out hit,20,mask.value))
		{
			CalSelf cs = hit.transform.GetComponent<CalSelf>();
			if(cs == null)	return;
			int i = cs.i;int j = cs.j;
            //此位置不是正确的可用位置 return;
			if(j<calControl.start_N || j>=N)
			{
				return ;
			}
			if(calControl.isActives[i,j] && calControl.elements_self[i,j]!=null)
			{
				// Cells whose tag is in SpecialDataInfo.boy ignore every tool.
				if(SpecialDataInfo.GetInstance.boy.Contains(calControl.elements_self[i,j].tag))
					return;	
				//使用锤子 破坏 障碍物
				if(toolsType==ToolsType.SETMISS_OBS)
				{
					// The hammer can't target the body of an active password door.
					if(calControl.passWordDoor.isPassWordDoor && calControl.elements_self[i,j].effect == Effect.PassWordDoorBody)
					{
						Debug.Log("it is cannot use stick !");
						return;
					}
					// While the tutorial is leading, the hammer only works on the one cell stored
					// in the guide data.
					if(GuidetNovice.isLeading)
					{
						if(i!=(int)calControl.guidetN.plp_list[15][1].oK_list[0][0].x ||
						   j != (int)calControl.guidetN.plp_list[15][1].oK_list[0][0].y)
						   return;
					}
					// isUsingTools blocks a second hammer while the first animation plays.
					if(!isUsingTools) StartCoroutine(useChuiZi(i,j));
					return;
				}
				//使用横竖方块
				if(!calControl.isObstacles[i,j] && toolsType==ToolsType.CHANGE_HV)
				{
					CalSelf calSelf = calControl.elements_self[i,j];
					// Row/column change only applies to plain elements with no boom or change
					// effect attached.
					if(calSelf.eff_boomG == null && calSelf.eff_changeG  == null && calSelf.effect ==Effect.Normal)
					{
						change_i = i;change_j = j;
						isStartChangeHV = true;
						if(calS.isMobilePlatform)
						{
							oldPos_vec2 = touch.position;
						}else
						{
							oldPos_vec2 = Input.mousePosition;
						}
						// The drag starts as H, which matches the chv.changeHV(HV.H) call below.
						hv = HV.H;
						// Markers are laid out for the whole column j (tagged H) and the whole row
						// i (tagged V), each shifted 2 units along -z. chv then shows the set that
						// matches the drag.
						for(int iii=0;iii<M;iii++)
						{ //生成
							if(calS.calControl.isActives[iii,j])
							{
								chv.add(calS.calControl.elementPos[iii,j]- new Vector3(0,0,2),HV.H) ;
							}
						}
						for(int jjj=calS.calControl.start_N;jjj<N;jjj++)
						{
							if(calS.calControl.isActives[i,jjj])
							{
								chv.add(calS.calControl.elementPos[i,jjj]- new Vector3(0,0,2),HV.V) ;
							}
						}
						chv.changeHV(HV.H);
						chv.setCenter(calS.calControl.elementPos[i,j]-new Vector3(0,0,2));
					   return;
					}
				}
				// Any other tool clicked here must not leave a row/column drag pending.
				isStartChangeHV = false ;//当使用了别的 工具时，就必须不能让此操作有效
				if(!calControl.isObstacles[i,j])
				{
					switch(toolsType)
					{
					case ToolsType.NULL:break;
					case ToolsType.CHANGER_JEWEL://换 那个种类的宝石
						calProcedure.changeRemOneKindElement_Tool(i,j);
						toolsType = ToolsType.NULL;
						gdu.changeIntData(KeyType.TOOLS_JEWEL,-1);
						Umeng_tools(KeyType.TOOLS_JEWEL,1);
						refreshToolsUI();
						break;
					// This branch consumes no stored count and records no statistic.
					case ToolsType.CHANGE_EXP://变成曲奇
						calProcedure.changeExpElement_Tool(i,j);
						toolsType = ToolsType.NULL;
						break;
					case ToolsType.EXCHANGE_TWO://交换 相邻
						// The first click stores the cell and shows a marker. A second click on
						// the same cell is ignored and keeps the selection; any other cell starts
						// the swap.
						if(selectedCount==0)
						{ 
							selectedCount++;
							exchangeVec2[0] = new ParameterVector2(i,j);
							selectOne();   
						}else
						{
							exchangeVec2[1] = new ParameterVector2(i,j);	
							//两个相同的一样  就 不变化
							if(exchangeVec2[1].x == exchangeVec2[0].x && exchangeVec2[1].y == exchangeVec2[0].y)
								return;
							StartCoroutine(useExchange());
						}
						Debug.Log("start exchange");
						break;
					}
				}

			}
		}
	}
	//选择交换 工具，交换相邻两个 元素
	public void selectExchangeTools()
	{
		if(!judgeIsCanUseTools(KeyType.TOOLS_JIAOHUAN))
		{
			Debug.Log("it is cannot use !  it is used!");
			setToolsExplain(KeyType.TOOLS_JIAOHUAN);
			return;
		}
		// Runs while toolsType still holds the previous tool, so that tool's selection marker and
		// button state are cleared first.
		clearEffect();
		if(toolsType == ToolsType.EXCHANGE_TWO)
		{
			toolsType = ToolsType.NULL;
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.EXCHANGE_TWO , false);
		}else
		{
			toolsType = ToolsType.EXCHANGE_TWO ;
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.EXCHANGE_TWO , true);
		}
	}
	private void selectOne()
	{
		if(eff_exchangeState_two[0]== null)
		{
			// The marker is created on first use, parented to this object and reused later; it
			// sits 5 units along -z from the cell.
			eff_exchangeState_two[0] = Instantiate(eff_exchangeState,calControl.elementPos[exchangeVec2[0].x,exchangeVec2[0].y]-new Vector3(0,0,5),eff_exchangeState.transform.rotation)as GameObject;
			eff_exchangeState_two[0].transform.parent = transform;
		}else
		{
			eff_exchangeState_two[0].transform.position = calControl.elementPos[exchangeVec2[0].x,exchangeVec2[0].y]-new Vector3(0,0,5);
			eff_exchangeState_two[0].SetActive(true);
		}
		calControl.soundControl.playToolsJiaoHuan_Select();
	}
	IEnumerator useExchange()
	{
		//清除 选择状态
		for(int i=0;i<eff_exchangeState_two.Length;i++)
		{
			if(eff_exchangeState_two[i]!=null)
			eff_exchangeState_two[i].SetActive(false);
		}
		//点击第二次后改变
		calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.EXCHANGE_TWO , false);
		// State is reset and the count spent before the swap call, so a click during the swap
		// starts fresh.
		toolsType = ToolsType.NULL;
		selectedCount = 0;
		gdu.changeIntData(KeyType.TOOLS_JIAOHUAN,-1);
		Umeng_tools(KeyType.TOOLS_JIAOHUAN,1);
		refreshToolsUI();
		calControl.soundControl.playToolsJiaoHuan_use();
		calProcedure.exchangeElementPos(exchangeVec2[0],exchangeVec2[1],0.5f);
		yield return null;
	}
	private void cancelExchange()
	{
		for(int i=0;i<eff_exchangeState_two.Length;i++)
		{
			if(eff_exchangeState_two[i]!=null)
				eff_exchangeState_two[i].SetActive(false);
		}
		selectedCount = 0;
		calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.EXCHANGE_TWO,false);
	}
	//选择 锤子工具，使得 障碍物 消失
	public void selectMissObs()
	{
		if(!judgeIsCanUseTools(KeyType.TOOLS_CHUIZI))
		{
			Debug.Log("it is cannot use !  it is used!");
			setToolsExplain(KeyType.TOOLS_CHUIZI);
			return;
		}
		calControl.clearSelectFirst();
		clearEffect();
		if(toolsType==ToolsType.SETMISS_OBS)
		{
			toolsType = ToolsType.NULL;
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.SETMISS_OBS , false);
		}else
		{
			calControl.guidetN.leadChuizi();
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.SETMISS_OBS , true);
			toolsType = ToolsType.SETMISS_OBS;
		}
	}
	IEnumerator useChuiZi(int i, int j)
	{
		// Re-checked at use time because selecting the hammer and clicking a cell are separate
		// steps. If the stock is 0, the coroutine exits and toolsType stays SETMISS_OBS.
		if(gdu.pullIntData(KeyType.TOOLS_CHUIZI)==0 || !judgeIsCanUseTools(KeyType.TOOLS_CHUIZI))
			yield break;
		calControl.guidetN.leadChuizi();
		calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.SETMISS_OBS , false);
		ChuiZiEffect chuizi = Instantiate(chuiZi_Script)as ChuiZiEffect ;
		chuizi.transform.position = calControl.elementPos[i,j]- new Vector3(-1,0.5f ,3);
		chuizi.transform.eulerAngles = new Vector3(0,180,0);
		calControl.clearSelectFirst();
        isUsingTools = true ;
		//使用道具的个数减小
		gdu.changeIntData(KeyType.TOOLS_CHUIZI,-1);
		Umeng_tools(KeyType.TOOLS_CHUIZI,1);
		refreshToolsUI();
		yield return null;
		chuizi.PlayHitAnimation();
        // Waits for the hammer's own animation time. The object is destroyed one second later.
        yield return new WaitForSeconds(chuizi.time);
        Destroy(chuizi.gameObject, 1f);
        toolsType = ToolsType.NULL;

        yield return null;
		calControl.soundControl.playToolsChuiZi();
		// Obstacle removal runs as its own coroutine. isUsingTools clears 0.1 s later, whether or
		// not that removal has finished.
		StartCoroutine(calProcedure.setMissObstacleElement_Tool(i,j));//障碍物消失
		yield return new WaitForSeconds(0.1f);
        isUsingTools = false;
	}
	//取消 使得障碍物消失
	private void cancelChuiZi()
	{
		Debug.Log("cancel chui zi !");
		calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.SETMISS_OBS , false);
	}

	//选择刷新工具 
	public void selectRefresh()
	{
		if(!calS.isStart)	return;
		if(!judgeIsCanUseTools(KeyType.TOOLS_SHUAXIN))
		{
			Debug.Log("it is cannot use !  it is used!");
			setToolsExplain(KeyType.TOOLS_SHUAXIN);
			return;
		}
		calControl.clearSelectFirst();
		clearEffect();
		// Refresh acts at once, with no board click. While toolsType stays SET_REFRESH, further
		// calls do nothing.
		if(toolsType!= ToolsType.SET_REFRESH)
		{
			isUsingTools = true;
			calControl.stopPrompting();
			gdu.changeIntData(KeyType.TOOLS_SHUAXIN,-1);
			Umeng_tools(KeyType.TOOLS_SHUAXIN,1);
			refreshToolsUI();
			toolsType = ToolsType.SET_REFRESH;
			calProcedure.setRefreshAgain_Tool();
		}
	}
	//----------------------------hengshu
	public void selectHV()
	{
		if(!judgeIsCanUseTools(KeyType.TOOLS_HENGSHU))
		{
			Debug.Log("it is cannot use !  it is used!");
			setToolsExplain(KeyType.TOOLS_HENGSHU);
			return;
		}
		calControl.clearSelectFirst();
		clearEffect();
		// Same toggle as the other select methods: picking the active tool again switches it off.
		if(toolsType == ToolsType.CHANGE_HV)
		{
			toolsType = ToolsType.NULL;
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.CHANGE_HV , false);
		}else
		{
			toolsType = ToolsType.CHANGE_HV ;
			calS.gameUICtrl.changeTheStateOfUseTools((int)ToolsType.CHANGE_HV , true);
		}
	}
	//swap jewel
	public void changeJewel()
	{//换到一个宝石，换成另一个
		if(!judgeIsCanUseTools(KeyType.TOOLS_JEWEL))
		{
			Debug.Log("it is cannot use !  it is used!");
			setToolsExplain(KeyType.TOOLS_JEWEL);
			return;
		}
		calControl.clearSelectFirst();
		clearEffect();
		//是否可以换到宝石
		M = calControl.M;N = calControl.N;
		// Gives up before the random search if no cell meets the candidate test.
		if(!judgeCanChange())
		{
			Debug.Log("can not change");
			return;
		}
		StartCoroutine("toChangeJewel");
	}
	IEnumerator toChangeJewel()
	{
		isUsingTools = true ;
		int i,j;
		// Rejection sampling: random cells are drawn within one frame until one is active, free of
		// obstacles, not the boy tag, Normal and without a boom effect.
		while(true)
		{
			i = UnityEngine.Random.Range(0,M);
			j = UnityEngine.Random.Range(calControl.start_N,N);
			if(!calControl.isActives[i,j] || calControl.isObstacles[i,j] || calControl.elements_self[i,j]==null || calControl.elements_self[i,j].tag == SpecialDataInfo.GetInstance.boy ||	
				(calControl.elements_self[i,j].effect != Effect.Normal || calControl.elements_self[i,j].eff_boomG != null) )
			{
				continue;
			}else
			{
				break;
			}
		}
		calControl.soundControl.playToolsJewel();
		toolsType = ToolsType.NULL;
		gdu.changeIntData(KeyType.TOOLS_JEWEL,-1);
		Umeng_tools(KeyType.TOOLS_JEWEL , 1);
		refreshToolsUI();
		// The flying jewel is given 0.5f, and the code waits the same 0.5 s before changing the
		// element kind.
		calControl.pool.pullFlyToPos_jewel().flyToPos_jewel(calControl.elementPos[i,j]-new Vector3(0,0,3),0.5f );
		yield return new WaitForSeconds(0.5f);
		calProcedure.changeRemOneKindElement_Tool(i,j);
		isUsingTools = false ;
	}
	//------------------------
	private void changeExp()
	{//曲奇
		toolsType = ToolsType.CHANGE_EXP;
	}
	//刷新使用工具的UI
	private void refreshToolsUI()
	{
		calS.gameUICtrl.isToolsCanUse();//是否能使用道具
	}
	/// <summary>
	/// 统计使用工具的种类
	/// </summary>
	private void Umeng_tools(KeyType kt , int num)
	{
		// tools_name is indexed by the same KeyType value. The count logged is num, and each call
		// also adds one to tools_Used and shows the usage text.
		UmengStatistics.UseTools(tools_name[(int)kt] , num , 1);
		tools_Used[(int)kt]++;
		setToolsExplain(kt);
	}
	/// <summary>
	/// Scans the playable columns for at least one element the jewel tool may target.
	/// </summary>
	private bool judgeCanChange()
	{
		for(int i=0;i<calControl.M;i++)
		{
			for(int j=calControl.start_N;j<calControl.N;j++)
			{
				if(!calControl.isObstacles[i,j] && calControl.elements_self[i,j]!=null 
					&&calControl.elements_self[i,j].tag!=SpecialDataInfo.GetInstance.boy 
					&& !calControl.isObstacles[i,j]	&& calControl.elements_self[i,j].effect == Effect.Normal
					&& calControl.elements_self[i,j].eff_boomG == null)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// 判断是否可以使用道具
	/// </summary>
	/// <returns><c>true</c> if this instance is can use tools the specified kt; otherwise, <c>false</c>.</returns>
	/// <param name="kt">Key type ：道具的type</param>
	public bool judgeIsCanUseTools(KeyType kt)
	{
		if(this.isInfiniteTools)
		{
			Debug.Log("tools is infinite !");
			return true;
		}
		int index = (int)kt;
		// Example: with cap 5 and tools_Used 5, 5 >= 5 returns false; with cap -1, the tool is
		// always allowed.
		if(tools_CanUsed[index]<0)
		{
			return true;
		}else if(tools_Used[index]>=tools_CanUsed[index])
		{
			return false;
		}else
		{
			return true;
		}
	}
	//----------------全局

	//清除效果，为了把选中的效果去除
	private void clearEffect()
	{
		// Only the hammer, swap and row/column tools have a selection state to cancel.
		switch(toolsType)
		{
			case ToolsType.SETMISS_OBS:cancelChuiZi();break;
			case ToolsType.EXCHANGE_TWO:cancelExchange();break;
			case ToolsType.CHANGE_HV:cancelHV();break;
			default:break;
		}
	}
	/// <summary>
	/// 设置工具的说明
	/// </summary>
	public void setToolsExplain(KeyType kt)
	{
		// Text entry 50 is used for KeyType value 0 and 51 for all others. The letter a becomes
		// the cap and b the used count, so cap 5 and used 2 put 5 and 2 in the text.
		int textIndex = 50;
		if((int)kt != 0)	textIndex = 51;
		string str = CSVDataInfo.GetInstance.TextInfosLanguage[textIndex];
		Debug.Log("orgin Old : "+str);
		str = str.Replace("a",tools_CanUsed[(int)kt].ToString());
		str = str.Replace("b",tools_Used[(int)kt].ToString());
		Debug.Log("orgin new : "+str);
		toolsExplain[(int)kt].text = str;
		StartCoroutine(startChangeAlpha((int)kt));
	}
	IEnumerator startChangeAlpha(int index)
	{
		// A TweenAlpha is added on demand. If the label is already visible (alpha not 0), the call
		// returns so fades don't overlap.
		TweenAlpha ta = toolsExplain[index].GetComponent<TweenAlpha>();
		if(ta==null)
			ta = toolsExplain[index].gameObject.AddComponent<TweenAlpha>();
		if(ta.alpha!=0)	yield break;
		// Fades in over 0.5 s, holds for 2 s, then fades out over 0.5 s.
		ta.from = 0;	ta.to = 1;	ta.style = UITweener.Style.Once;	ta.duration = 0.5f;	ta.ResetToBeginning();
		ta.enabled = true;//播放一次
		yield return new WaitForSeconds(2);
		ta.from = 1;	ta.to = 0;	ta.duration = 0.5f; ta.ResetToBeginning();
		ta.enabled = true;
	}
	/// <summary>
	/// 得到道具解锁需要的等级。如果已经解锁，返回空
	/// </summary>
	public string getToolsLimitExplain(KeyType kt)
	{
		// Text entry 103 has its x replaced by the unlock level. An empty string means the tool is
		// already unlocked, i.e. its key exists in gdu.
		string str = CSVDataInfo.GetInstance.TextInfosLanguage[103];
		int index = (int)kt;
		if(gdu.hasKey(keys_tool[index]))
		{
			str = string.Empty;
		}else
		{
			str = str.Replace("x",openLevel[index]);
		}
		return str;
	}
	/// <summary>
	/// 设置道具解锁
	/// </summary>
	public void setToolsUnlock(int level)
	{
		for(int i=0;i<openLevel.Length;i++)
		{
			// Unlocks every tool whose level equals level+1. For example, level 8 matches "9" and
			// unlocks indices 0 and 1. The key's presence marks the unlock, and its stored value
			// is empty.
			if(openLevel[i] == (level+1).ToString() && !gdu.hasKey(keys_tool[i]))
			{
				gdu.setString(keys_tool[i] , string.Empty);//缓存
				calS.gameUICtrl.openTheToolsLock(getKeyType(i));
			}
		}
	}
	/// <summary>
	/// Maps openLevel/keys_tool indices to KeyType; any index outside 0 to 4 falls back to
	/// TOOLS_CHUIZI.
	/// </summary>
	private KeyType getKeyType(int i)
	{
		switch(i)
		{
			case 0:return KeyType.TOOLS_SHUAXIN;
			case 1:return KeyType.TOOLS_CHUIZI;
			case 2:return KeyType.TOOLS_JIAOHUAN;
			case 3:return KeyType.TOOLS_HENGSHU;
			case 4:return KeyType.TOOLS_JEWEL;
		}
		return KeyType.TOOLS_CHUIZI;
	}
}
