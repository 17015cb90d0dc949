/*
 * Configures the bomb task and drives every ZhaDan in its list. setZhaDanTask reads
 * task_zhadan_int entries 1 to 4 into maxCount, countDown, refreshFps and refreshCount. Each
 * calMoveCout call counts a move, opens a production window every refreshFps moves while curCount
 * is below maxCount, and ticks every bomb; produceOne closes the window after refreshCount
 * productions. loseCount tracks booms not yet reversed: isStart is cleared on each boom and set
 * again once the count drops to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhaDanProduce : MonoBehaviour {

	CalScore calScore = CalScore.GetInstance;

	public List<ZhaDan> zhaDan_Scripts = new List<ZhaDan>();

	CalControl calControl;

	int tempMoveCount;

	[HideInInspector]
	public int maxCount;
	[HideInInspector]
	public int refreshFps;
	[HideInInspector]
	public int refreshCount;
	
	[HideInInspector]
	public int countDown;
	
	[HideInInspector]
	public bool isProduceZhadan;
	

	[HideInInspector]
	public int produceCount;
	
	[HideInInspector]
	public int curCount;
	
	[HideInInspector]
	public int loseCount;
	
	public GameObject eff_boomed;
	
	public void produceOne(){
		produceCount ++;

		if(produceCount >= refreshCount || curCount >= maxCount){
			produceCount = 0;
			isProduceZhadan = false;
		}
	}
	
	


	public void setZhaDanTask(){
		
		if(calControl == null){
			calControl = calScore.calControl;
		}

		loseCount = 0;
		curCount = 0;
		produceCount = 0;
		isProduceZhadan = false;
		
		zhaDan_Scripts.Clear();

		maxCount = calScore.task_zhadan_int[1];
		countDown = calScore.task_zhadan_int[2];
		refreshFps = calScore.task_zhadan_int[3];
		refreshCount = calScore.task_zhadan_int[4];
	}
	
	
	public void calMoveCout(){

		tempMoveCount ++;
		if(curCount < maxCount){
			// Example: with refreshFps 3, the third move opens the window and restarts the move
			// count.
			if(tempMoveCount >= refreshFps){
				produceCount = 0;
				tempMoveCount = 0;
				isProduceZhadan = true;
			}
		}
		
		for(int a=0;a<zhaDan_Scripts.Count;a++){
			
			if(zhaDan_Scripts[a] == null){
				// Destroyed bombs compare equal to null in Unity. Stepping a back after RemoveAt
				// makes the loop visit the element that shifted into this slot.
				zhaDan_Scripts.RemoveAt(a);
				a--;
				Debug.Log("scripts null.............................");
				continue;
			}
			
			zhaDan_Scripts[a].cutDownBoomCount();
		}
	}

	public void buyBoomCountContinue(){
		for(int a=0;a<zhaDan_Scripts.Count;a++){
			
			if(zhaDan_Scripts[a] == null){
				zhaDan_Scripts.RemoveAt(a);
				a--;
				Debug.Log("scripts null.............................");
				continue;
			}
				
			zhaDan_Scripts[a].buyBoomCountContinue();
		}

		calScore.isBoomed = false;
	}
	
	
	//zhaDan Boom
	public void zhaDanBoom(){
		loseCount ++;

		calScore.isStart = false;

		if(calControl == null){
			calControl = calScore.calControl;
		}
		
		calControl.soundControl.playZhaDan_Boom();

		Debug.Log("galsara ... zhadan boom");
	}

	public void zhaDanBoomBack(){
		loseCount --;

		// Two booms need two boom-backs before isStart is restored.
		if(loseCount <= 0){
		Debug.Log("galsara ... zhandan boom back");
			calScore.isStart = true;
		}
	}

	public void boomed(){
		for(int a=0;a<zhaDan_Scripts.Count;a++){
			if(zhaDan_Scripts[a].tempCount <= 0 && zhaDan_Scripts[a].cs != null && eff_boomed != null){
				
				// Spawns the effect at each bomb whose count reached 0, offset 2 units toward
				// negative z.
				Instantiate(eff_boomed,calControl.elementPos[zhaDan_Scripts[a].cs.i,zhaDan_Scripts[a].cs.j] - new Vector3(0,0,2), eff_boomed.transform.rotation);
			}
		}
	}
}
