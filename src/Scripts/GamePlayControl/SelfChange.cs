/*
 * Cycles one board element through a list of element kinds. setFirst fills tags_index with the
 * element's current kind and then distinct random kinds, with the total drawn from the first two
 * task values. Each changeElement shakes the element, moves which on around the list, and swaps in
 * that kind's material and tag. A frame later it has CalControl check for matches at the element's
 * cell. isChanging stops a second change from overlapping a running one, and OnDisable clears it
 * when coroutines stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelfChange : MonoBehaviour {

	private int which = 0;

	public int i,j;

	public CalControl calControl;
	public CalSelf calSelf;

	public List<int> tags_index = new List<int>();


	SpecialDataInfo spet = SpecialDataInfo.GetInstance;
	CalScore calScore = CalScore.GetInstance;
	CalData calData = CalData.GetInstance;

	private bool isChanging = false;

	float changeTime = 0.3f;

	public void init(CalControl calc,CalSelf cs){
		calControl = calc;
		calSelf = cs;
	}




	public void changeElement(){

		StartCoroutine (changeWay ());

	}

	IEnumerator changeWay(){

		if (isChanging)
			yield break;
		isChanging = true;

		if (calSelf == null) {
			calControl = calScore.calControl;
			calSelf = GetComponent<CalSelf>();
		}

		i = calSelf.i;
		j = calSelf.j;
		if (calControl.elements_self [i, j] != null) {
			calSelf.clearSelectElement();

			iTween.ShakeScale(calControl.elements_self [i, j].gameObject, Vector3.one * 0.25f, changeTime);

			yield return new WaitForSeconds(changeTime);

			// Cell indices are read again after the wait in case the element moved during the
			// shake.
			i = calSelf.i;
			j = calSelf.j;

			if (calControl.elements_self [i, j] != null) {
				iTween.ShakeScale(calControl.elements_self [i, j].gameObject, Vector3.one * 0.25f, changeTime);
				which = which+1;
				// With three kinds, which runs 1, 2, 0, 1 and so on.
				which = which>= tags_index.Count?0:which;

				int elementIndex = tags_index[which];
				calSelf.index_element = elementIndex;
				calSelf.myRenderer.material =calControl.pool.resourcesMats[elementIndex];
				
				calControl.elements_self [i, j].tag =spet.elements_6_tag[elementIndex];

				yield return null;

				calControl.judgeRemoveElementAll(i,j);
			}

		}

		isChanging = false;
	}

	public void setFirst(){
		if (calSelf == null) {
			calControl = Camera.main.GetComponent<CalControl>();
			calSelf = GetComponent<CalSelf>();
		}
		tags_index.Clear ();
		// Only tag indices 1 to 6 are tried; if none matches, the list starts without the current
		// kind.
		for (int i=1;i<7;i++) {
			if(tag == spet.elements_6_tag[i]){
				tags_index.Add(i);
				break;
			}
		}

		int[] changeSelfTask = calScore.task_changeSelf_int;

		// Adding 1 makes the upper task value inclusive; count-1 more kinds are added because the
		// current kind already fills one slot.
		int count = UnityEngine.Random.Range(changeSelfTask[0],changeSelfTask[1]+1);
		
		for (int i=0;i<count-1;i++) {
			int elementIndex = calData.setRandomNumber(calControl.level);
			// Draws again until the kind is not yet in the list, so the entries stay distinct.
			while(tags_index.Contains(elementIndex)){
				elementIndex = calData.setRandomNumber(calControl.level);
			}
			tags_index.Add(elementIndex);
		}


		which = 0;
	}
	
	void OnDisable(){
		StopAllCoroutines ();
		isChanging = false;
	}
}
