/*
 * Drives one grid tile. It keeps the tile's grid coordinates i and j and switches its renderer
 * between normal and selected materials taken from the shared pool. It also shows a looping bubble
 * while the tile is being prompted, and moves the tile with SelfMoveing or an iTween path. When a
 * move finishes, endMoving branches on tag and name: boy-tagged tiles check whether they reached a
 * bottom slot, tiles named "234" or "345" trigger a skill, and all others ask the control to
 * remove matches at (i,j). inIt resets selection, prompting, movement and transform so the tile
 * can be reused from the pool.
 */
using UnityEngine;
using System.Collections;

public class CalSelf : MonoBehaviour {

	public Effect effect;
	public int i;
	public int j;
	public int index_element;
	public int index_map;
	public SelfMoveing selfM;

	public QiPao qp;

	/// <summary>
	/// Both singletons are fetched once, when the component is constructed, and shared by every
	/// method here.
	/// </summary>
	CalScore calS=CalScore.GetInstance;
	SpecialDataInfo spdi=SpecialDataInfo.GetInstance;
	
	public Transform eleTransform;
	public Renderer myRenderer;
	[HideInInspector]public GameObject eff_hv_state;
	[HideInInspector]public GameObject eff_exp_state;
	public GameObject eff_boomG;
	public GameObject eff_changeG;

	/// <summary>
	/// The two flags below make select, clear, setPrompting and clearPrompting no-ops unless the
	/// state actually changes.
	/// </summary>
	bool isSeclected;
	bool isPrompting;

	public bool isChangeOffset;
	float time;
	float time_total;
	Vector3 scale_old=Vector3.one;

	public void selectElement(){

		if(isSeclected)return;
		changeState(true);
	}
	
	public void clearSelectElement(){

		if(!isSeclected)return;
		changeState(false);
	}
	/// <summary>
	/// The shared isSelectedOne flag is overwritten with this tile's new state, so it reflects
	/// whichever tile changed last. eleTransform falls back to this transform if it was never
	/// assigned.
	/// </summary>
	void changeState(bool isSe){

		if(eleTransform==null){
			eleTransform=transform;
		}
		calS.calControl.isSelectedOne=isSe;
		isSeclected=isSe;
		switch(isSe){
		case(true):
			changeTexture(1);
			break;
		default:
			changeTexture(0);
			break;
		}
		
	}
	
	/// <summary>
	/// Type 0 shows the normal look and type 1 the selected look. Jewel-tagged tiles run an
	/// animated coroutine instead; other tiles index the material array by index_element and keep
	/// their current material when the index is out of range.
	/// </summary>
	void changeTexture(int type){

		if(myRenderer==null)return;
		switch(type){
		case 0:
			if(tag==spdi.jewel){
				normalJewel();
			}
			else if(index_element>=calS.calControl.pool.resourcesMats.Length){
				return;
			}
			else myRenderer.material=calS.calControl.pool.resourcesMats[index_element];
			break;
		case 1:
			if(tag==spdi.jewel)selectJewel();
			else if(index_element>=calS.calControl.pool.selectMats.Length){
				return;
			}
			else myRenderer.material=calS.calControl.pool.selectMats[index_element];
			break;
		}
		
	}

	public void normalJewel(){

		// The coroutines are started and stopped by name, because StopCoroutine(string) only stops
		// coroutines that were started with a string.
		StopCoroutine("selectJ");
		StartCoroutine("normalJ");
	}

	IEnumerator normalJ(){

		int index_start=28;
		int index_end=29;
		int index=index_start;
		while(true){
			myRenderer.material=calS.calControl.pool.resourcesMats[index];
			// The index wraps within the pair: 28, 29, 28, and so on, one step every 0.1 seconds,
			// until stopped by name.
			index=index+1<=index_end?index+1:index_start;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void selectJewel(){
		
		StopCoroutine("normalJ");
		StartCoroutine("selectJ");
	}
	
	IEnumerator selectJ(){
		
		int index_start=30;
		int index_end=31;
		int index=index_start;
		while(true){
			myRenderer.material=calS.calControl.pool.resourcesMats[index];
			index=index+1<=index_end?index+1:index_start;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void setPrompting(){
		
		if(isPrompting)return;
		isPrompting=true;
		qp.CreatNewAnimation(WrapMode.Loop,JumpState.Jump);
	}
	public void clearPrompting(){
		
		if(!isPrompting)return;
		isPrompting=false;
		// Returns the bubble to scale_old, which inIt resets to one.
		qp.initState(scale_old);
	}





	public void moveTo(Vector3 pos,float t,int i,int j){

		// The new coordinates are stored before the move starts, so endMoving later acts on the
		// destination cell.
		this.i=i;
		this.j=j;
		if(isSeclected)clearSelectElement();
		selfM.moveTo(pos,t);
	}

	public void moveToTween(Vector3 pos,int i,int j,int type){
		
		this.i=i;
		this.j=j;
		if(isSeclected)clearSelectElement();
		// Type 0 follows the forward path and any other type the back path, in both cases over 0.5
		// seconds at linear speed.
		iTween.MoveTo(gameObject,iTween.Hash("path",type==0?RefreshEffect.getPathForward(transform.position,pos):RefreshEffect.getPathBack(transform.position,pos),
		                                     "time",0.5f,"easetype",iTween.EaseType.linear,"ignoretimescale",false));
	}

	public void endMoving(){

		if(tag==spdi.boy){
			checkFall();
		}else
			if(name=="234"||name=="345"){
			calS.calControl.calProcedure.useSkill(i,j,0);
		}
		else{
			calS.calControl.judgeRemoveElementAll(i,j);
		}
	}

	public void checkFall(){

		Vector2 pos=new Vector2(i,j);
		// Nothing happens unless this cell is one of the bottom slots. Otherwise it scores, counts
		// the task, returns the tile to the pool, empties the cell and then refreshes column i.
		if(!calS.calControl.pool.boy_low_indexs.Contains(pos))return;
		int score_local=CSVDataInfo.GetInstance.RemoveScores[0].xiaoji;
		calS.addScore(score_local);
		calS.HashAdd(calS.taskHashNew,calS.key_xiaoji_boy);
		calS.calControl.xiaoji.checkBoy();
		
		
		calS.calControl.soundControl.playBoyGirlFall();
		calS.calControl.pool.inIt(calS.calControl.elements_self[i,j]);
		calS.calControl.elements_self[i,j]=null;
		calS.calControl.refreshElemet_i_2(i);
	}

	/// <summary>
	/// Disables SelfMoveing and scrolls the texture's vertical offset from 0 to 1 over t seconds.
	/// isChangeOffset prevents a second run from starting.
	/// </summary>
	public void setOffset_enter(float t){
		
		if(myRenderer==null)return;
		if(isChangeOffset)return;
		selfM.enabled=false;
		isChangeOffset=true;
		time_total=t;
		StartCoroutine("startChange");
	}

	IEnumerator startChange(){

		time=0;
		while(true){

			time+=Time.deltaTime;
			time=Mathf.Clamp(time,0,time_total);
			// For example, with t = 0.5, after 0.25 seconds the offset is 0.5.
			float offy=Mathf.Lerp(0.00f,1.00f,time/time_total);
			myRenderer.material.SetTextureOffset("_MainTex",new Vector2(0.00f,offy));
			if(time>=time_total){
				// Restoration is delayed by roughly one frame through Invoke rather than done
				// inline.
				Invoke("setOffsetInit",Time.deltaTime);
				break;
			}
			yield return null;
		}
	}

	public void setOffsetInit(){
		StopCoroutine("startChange");
		if(myRenderer==null)return;
		// Reassigning the pooled material discards the per-instance copy that reading .material
		// created while scrolling.
		myRenderer.material=calS.calControl.pool.resourcesMats[index_element];
		isChangeOffset=false;
	}
	public void changeAlaph(float t){

		// Fades the tile to fully transparent over t seconds.
		iTween.ColorTo(eleTransform.gameObject,Color.clear,t);
	}

	public void inIt(){
		clearSelectElement();
		clearPrompting();
		selfM.enabled=false;
		scale_old=Vector3.one;
		if(eleTransform!=null){
			eleTransform.transform.localScale=scale_old;
			eleTransform.transform.localPosition=Vector3.zero;
		}
	
	}
	void OnEnable(){

		// Coroutines stop when a GameObject is deactivated, so a tile with element index 7
		// restarts its jewel animation each time it is enabled.
		if(index_element==7){
			normalJewel();
		}
	}
}
