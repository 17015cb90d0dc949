/*
 * Counts moves, and every countOfFrame moves sets isProduce so that produceCount self-changing
 * elements can be produced, with produceOne counting them off. startChange calls changeElement on
 * each registered SelfChange and drops destroyed entries. One second later, if CalProcedure finds
 * no possible match, it schedules a board refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelfChangeControl : MonoBehaviour {

	CalControl calControl;

	[HideInInspector]
	public bool isProduce =false;
	int countOfFrame = 0;
	int produceCount = 0;

	int haveProducedCount = 0;
	int moveCount = 0;


	public List<SelfChange> changeSelf_List = new List<SelfChange>();

	CalScore calScore = CalScore.GetInstance;

	public void setChangeSelfTask(){
		isProduce = false;
		changeSelf_List.Clear ();
		
		int[] changeSelfTask = calScore.task_changeSelf_int;

		// Task indices 2 and 3 hold the move interval and the number to produce; indices 0 and 1
		// give the range SelfChange.setFirst uses.
		countOfFrame = changeSelfTask [2];
		produceCount = changeSelfTask [3];
	}

	public void cutDownCount(){

		moveCount++;

		if (moveCount >= countOfFrame) {

			haveProducedCount = 0;
			moveCount = 0;
			isProduce = true;
		}
	}
	public void produceOne(){

		haveProducedCount ++;
		if (haveProducedCount >= produceCount) {
			haveProducedCount = 0;
			isProduce = false;
		}
	}



	public void startChange(){
		StartCoroutine (changeWay ());
	}

	IEnumerator changeWay(){


		if(calControl == null){
			calControl = Camera.main.GetComponent<CalControl>();
		}
		calControl.stopPrompting ();
		yield return null;

		for (int i=0; i<changeSelf_List.Count; i++) {

			if(i< changeSelf_List.Count){
				if(changeSelf_List[i] == null){
					
					// Removing an entry shifts the rest down, so i steps back to check the same
					// slot again.
					changeSelf_List.RemoveAt(i);
					i--;
				}else{
					changeSelf_List [i].changeElement ();
				}
			}
		

		}

		Invoke ("judgeIsRefresh", 1f);//wait for remove.
	}

	void judgeIsRefresh(){

		if (calControl.calProcedure.calculateUnableRemove ()) {
			StartCoroutine(calControl.setRefresh(0.5f));
		} else {
			Debug.Log ("galsara ....  san xiao is ok ");
		}
	}
}
