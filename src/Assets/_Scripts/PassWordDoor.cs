/*
 * Handles password-door heads on the calControl grid. When a registered head at (i,j) is cleared,
 * it probes the neighbour on each of the four sides and floods outward through connected
 * PassWordDoorBody cells. Each visited body is renamed "over" so it is not collected twice. A
 * side's branch is kept only if none of its bodies borders a PassWordDoor cell. The clear
 * coroutine then destroys the head and the kept bodies one by one, adding score for each piece,
 * and finally asks calControl to refresh. Call inIt before a round and addHeads for each head
 * before calling clearUpPassWordDoor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PassWordDoor : MonoBehaviour {
	
	public CalControl calControl ;
	
	//~~~~~~~~~~~~~~~~密码门~~~~~~~~~~~~~~~~
	
	[HideInInspector]
	public bool isPassWordDoor = false ; // 当前状态下是否有密码门
	/// <summary>
	/// Indexed by getIndex of the head's tag. Index 0 is also the effect used for every body cell
	/// and for any unmatched tag.
	/// </summary>
	public GameObject[] eff_doors = new GameObject[7] ; // 密码门消除特效
	
	List<HeadBodys> heads = new List<HeadBodys>() ;
	public class HeadBodys{
		public int i ;
		public int j ;
		public List<Vector2> bodys = new List<Vector2>() ;
	}

	/// <summary>
	/// Holds every body cell renamed "over" during a search, including cells in discarded branches,
	/// so that clear can rename them all back.
	/// </summary>
	List<CalSelf> overG = new List<CalSelf>() ; //消除的选项做标记
	private enum Direction{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}
	
	List<Vector2> left = new List<Vector2>() ;
	List<Vector2> right = new List<Vector2>() ;
	List<Vector2> up = new List<Vector2>() ;
	List<Vector2> down = new List<Vector2>() ;
	/// <summary>
	/// Index order is 0 left, 1 right, 2 up (j+1), 3 down (j-1); isOtherHeads uses the same
	/// indices.
	/// </summary>
	List<List<Vector2>> fourDir = new List<List<Vector2>>() ;
	private bool[] isOtherHeads = new bool[4] ;
	
	private SpecialDataInfo spdi = SpecialDataInfo.GetInstance ;
	

	public void inIt(){ // 初始化
		isPassWordDoor = false ;
		heads.Clear() ;
		overG.Clear() ;
	}

	
	public void addHeads(int i, int j){ // 一个新的密码头
		
		HeadBodys h = new HeadBodys() ;
		h.i = i ;
		h.j = j ;
		heads.Add(h) ;
	}

	/// <summary>
	/// Does nothing but reset the flag when no heads are registered. If several heads share (i,j),
	/// only the first one is processed.
	/// </summary>
	public void clearUpPassWordDoor(int i, int j){ //消除同类型的密码子
		
		int count = heads.Count ;
		if (count <= 0) {
			isPassWordDoor = false ;
			return ;
		}

		for(int k = 0 ; k < count ; k ++){
			if (i == heads[k].i && j == heads[k].j) {
				checkHeadsBodys(k) ;
				break ;
			}
		}
	}
	
	private void checkHeadsBodys(int m){
		
		for (int i = 0; i < isOtherHeads.Length; i++) {
			isOtherHeads[i] = false ;
		}
		
		fourDir.Clear() ;
		left.Clear() ;
		right.Clear() ;
		up.Clear() ;
		down.Clear() ;
		fourDir.Add(left) ;
		fourDir.Add(right) ;
		fourDir.Add(up) ;
		fourDir.Add(down) ;
		
		forFourDir(heads[m].i, heads[m].j) ;
		// A branch that touched another head is dropped in full, although its cells stay marked
		// until clear resets them.
		for (int i = 0; i < isOtherHeads.Length; i++) {
			if(!isOtherHeads[i]){
				for (int j = 0; j < fourDir[i].Count; j++) {
					heads[m].bodys.Add(fourDir[i][j]) ;
				}
			}
		}
					    
		StartCoroutine(clear(m)) ;
	}
	
	private void forFourDir(int i, int j){
		
		forLeft(i, j) ;
		forRight(i, j) ;
		forUp(i, j) ;
		forDown(i, j) ;
		
		
	}
	
	/// <summary>
	/// The Direction passed names the side the cell was reached from; a cell left of the head has
	/// the head on its RIGHT, so that side is not checked for another head.
	/// </summary>
	private void forLeft(int i, int j){
		
		int n = 1;
			if(i-n >= 0){
				if(isBodyForTheHead(i-n, j, Direction.RIGHT,0)){
					fourDir[0].Add(new Vector2(i-n, j)) ;
					add_Head_Bodys(0, i-n, j) ;
					
				}
			}
		
	}
	
	private void forRight(int i, int j){
		
		int n = 1;
			if(i+n < calControl.M){
				if(isBodyForTheHead(i+n, j, Direction.LEFT,1)){
					fourDir[1].Add(new Vector2(i+n, j)) ;
					add_Head_Bodys(1, i+n, j) ;
					
				}
			}
		
		
	}
	
	private void forUp(int i, int j){
		
		int n = 1;
			if(j+n < calControl.N){
				if(isBodyForTheHead(i, j+n, Direction.DOWN,2)){
					fourDir[2].Add(new Vector2(i, j+n)) ;
					
					add_Head_Bodys(2, i, j+n) ;
				}
			}
	}
	
	private void forDown(int i, int j){
		
		int n = 1;
		
		if(j-n >= 0){
			if(isBodyForTheHead(i, j-n, Direction.UP,3)){
				fourDir[3].Add(new Vector2(i, j-n)) ;
				
				add_Head_Bodys(3, i, j-n) ;
			}
		}
	}
	
	/// <summary>
	/// Depth-first recursion into all four neighbours, adding each qualifying body to branch m.
	/// Marking cells "over" stops revisits; for example, with bodies at (2,3) and (1,3), the step
	/// from (1,3) back to (2,3) returns false, which ends the recursion.
	/// </summary>
	private void add_Head_Bodys(int m, int i, int j){
		int n = 1;
		
		for (int k = 0; k < 4; k++) {
			n = 1;
			if(k == 0){
				if(i+n < calControl.M){
					if(isBodyForTheHead(i+n, j, Direction.LEFT, m)){
						fourDir[m].Add(new Vector2(i+n, j)) ;
						
						add_Head_Bodys(m, i+n, j) ;
					}
				}
			}else if(k == 1){
				n = 1;
				if(i-n >= 0){
					if(isBodyForTheHead(i-n, j, Direction.RIGHT, m)){
						fourDir[m].Add(new Vector2(i-n, j)) ;
						
						add_Head_Bodys(m, i-n, j) ;
					}
				}
			}else if(k == 2){
				n = 1;
				if(j+n < calControl.N){
					if(isBodyForTheHead(i, j+n, Direction.DOWN, m)){
						fourDir[m].Add(new Vector2(i, j+n)) ;
						
						add_Head_Bodys(m, i, j+n) ;
					}
				}
			}else if(k == 3){
				n = 1;
				if(j-n >= 0){
					if(isBodyForTheHead(i, j-n, Direction.UP, m)){
						fourDir[m].Add(new Vector2(i, j-n)) ;
						
						add_Head_Bodys(m, i, j-n) ;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Null and already-marked cells fail without any change, and so do cells that are not bodies.
	/// A body fails if any of its three sides other than the one it was entered from holds a
	/// PassWordDoor cell. Otherwise it is marked and recorded in overG.
	/// </summary>
	private bool isBodyForTheHead(int i, int j, Direction dir, int m){
		
		
		if (calControl.elements_self[i,j] == null || calControl.elements_self[i,j].name == "over") {
			return false ;
		}
		if (calControl.elements_self[i,j].effect == Effect.PassWordDoorBody) {
			
			if(dir == Direction.UP){
				if(judgeIsOtherHead(i-1, j, m) || judgeIsOtherHead(i+1, j, m) || judgeIsOtherHead(i, j-1, m)){
					return false ;
				}
			}else if(dir == Direction.DOWN){
				if(judgeIsOtherHead(i-1, j, m) || judgeIsOtherHead(i+1, j, m) || judgeIsOtherHead(i, j+1, m)){
					return false ;
				}
			}else if(dir == Direction.LEFT){
				if(judgeIsOtherHead(i+1, j, m) || judgeIsOtherHead(i, j-1, m) || judgeIsOtherHead(i, j+1, m)){
					return false ;
				}
				
			}else if(dir == Direction.RIGHT){
				if(judgeIsOtherHead(i-1, j, m) || judgeIsOtherHead(i, j-1, m) || judgeIsOtherHead(i, j+1, m)){
					return false ;
				}
			}
			calControl.elements_self[i,j].name = "over" ;
			overG.Add(calControl.elements_self[i,j]) ;
			return true ;
		}else{
			return false ;
		}
	}

	private bool judgeIsOtherHead(int i, int j, int m){
		if (judgeIsOutBound(i, j)) {
			return false ;
		}
		if (calControl.elements_self[i, j] == null) {
			return false ;
		}
		
		// Any PassWordDoor cell counts here, and finding one flags branch m as a side effect.
		if (calControl.elements_self[i, j].effect == Effect.PassWordDoor) {
			isOtherHeads[m] = true ;
			return true ;
		}
		
		return false ;
	}
	
	
	private bool judgeIsOutBound(int i, int j){
		if (i < 0 || i >=  calControl.M || j < 0 || j >=  calControl.N) {
			return true ;
		}else{
			return false ;
		}
	}

	
	/// <summary>
	/// Scoring uses CSVDataInfo RemoveScores[0].password, once for the head and once per body. The
	/// sound plays once at the start and for at most the first five bodies. Bodies are removed 0.1
	/// s apart, so four bodies take about 0.4 s before the refresh.
	/// </summary>
	IEnumerator clear(int m){
		
		calControl.soundControl.playObs() ;
		
		// 消除头部
		string missTag = string.Empty ;
		if (calControl.elements_self[heads[m].i, heads[m].j] != null) {
			missTag = calControl.elements_self[heads[m].i, heads[m].j].tag ;
		}
		
		int index = getIndex(missTag) ;
		
		calControl.calProcedure.destoryElemet(heads[m].i , heads[m].j, eff_doors[index]) ;
		calControl.isObstacles[heads[m].i, heads [m].j] = false ;
		
		int score =  CSVDataInfo.GetInstance.RemoveScores[0].password ;
		calControl.calProcedure.addScore(score) ;
		
		// 头部周围身体标记的取消
		for (int i = 0; i < overG.Count; i++) {
			if (overG[i] != null) {
				overG[i].name = "notOver" ;
			}
		}
		overG.Clear() ;
		
		int soundCount = 0 ;
		for (int i = 0; i < heads[m].bodys.Count; i++) {
			
			int x = (int)heads[m].bodys[i].x ;
			int y = (int)heads[m].bodys[i].y ;
			
			calControl.calProcedure.destoryElemet(x ,y, null) ;
			calControl.isObstacles[x, y] = false ;
			
			
			calControl.calProcedure.addScore(score) ;
			soundCount++ ;
			if (soundCount <= 5) {
				calControl.soundControl.playObs() ;
			}
			
			if (eff_doors[0] != null) {
				// The effect is spawned at the cell position shifted 2 units along -z.
				Instantiate(eff_doors[0], calControl.elementPos[x ,y] - Vector3.forward*2f, eff_doors[0].transform.rotation) ;
			}
			
			yield return new WaitForSeconds(0.1f) ;
		}
		
		checkToRefreshElemet() ;
	}
	
	
	private void setTailMove(GameObject go, Vector3[] paths ,float t){
		
		Hashtable ha = new Hashtable() ;
		ha.Add("path", paths) ;
		ha.Add("easeType",  iTween.EaseType.easeInOutSine) ;
		ha.Add("time" , t) ;
		
		iTween.MoveTo(go, ha) ;
		
		Destroy(go, t) ;
	}
	
	private int getIndex(string tag_){
		
		// The search starts at 1, so element 0 of the tag table is never matched; a tag that
		// matches nothing returns 0.
		for (int i = 1; i < spdi.elements_6_tag.Length; i++) {
			if (tag_ == spdi.elements_6_tag[i]) {
				return i ;
			}
		}
		return 0 ;
	}

	private void checkToRefreshElemet(){ //  检查并刷新元素  可以复用
		
		List<int> index_i = calControl.judgeIsRepeatRefresh() ;
		
		// The refresh coroutine runs on this component, so StopAllCoroutines here would also stop
		// it.
		StartCoroutine(calControl.judgeRefreshAgain_i(index_i)) ;
	}
}
