/*
 * Plays a looping loading animation in which label letters and a row of cat objects hop up and
 * back down in a rolling wave. startAnimation caches rest positions once, shows the parent object
 * and starts two endless coroutines that launch a two-step tween for each object in turn.
 * stopAnimation halts them and snaps everything back to rest before hiding the parent.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	public GameObject[] cat_textures ; // the model that loading
	public GameObject[] loading_label ; // "l" "o" "a" "d" "i" "n" "g" "."

	private Vector3[] oldPos_Label ; //loading_label's localposition
	private Vector3[] oldPos_Cat ; // cat_textures's localposition

	private bool isInit  ;
	private float time_up = 0.2f ;  // move up time

	/// <summary>
	/// Runs only once. Cats are laid out in a row from x = -200 with a spacing of 140, so three
	/// cats sit at -200, -60 and 80, and those positions are stored as their rest positions.
	/// </summary>
	private void init(){
		if (isInit) {return ;}
		isInit = true ;

		if (loading_label != null) {
			oldPos_Label = new Vector3[loading_label.Length] ;
			for(int i = 0 ; i < loading_label.Length ; i ++){
				oldPos_Label[i] = loading_label[i].transform.localPosition ;
			}
		}
		
		if (cat_textures != null) {
			oldPos_Cat = new Vector3[cat_textures.Length] ;
			for(int i = 0 ; i < cat_textures.Length ; i ++){
				cat_textures[i].transform.localPosition = new Vector3(-200f, -50f, 0f) + Vector3.right * (float)i * 140f ; 
				oldPos_Cat[i] = cat_textures[i].transform.localPosition ;
			}
		}
	}

	public void startAnimation(){
		init() ;
		transform.parent.gameObject.SetActive(true) ;
		StartCoroutine("startLoadingLabel") ;
		StartCoroutine("startLoadingCatTexture") ;
	}

	public void stopAnimation(){
		StopAllCoroutines() ;
		// Stopping the coroutines can leave objects in the middle of a hop, so their positions are
		// reset here.
		setOld() ;
		transform.parent.gameObject.SetActive(false) ;
	}

	private void setOld(){ // origin position

		if (loading_label != null) {
			for(int i = 0 ; i < loading_label.Length ; i ++){
				loading_label[i].transform.localPosition = oldPos_Label[i] ;
			}
		}
		
		if (cat_textures != null) {
			for(int i = 0 ; i < cat_textures.Length ; i ++){
				// Recomputes the same layout that init stored instead of reading oldPos_Cat.
				cat_textures[i].transform.localPosition = new Vector3(-200f, -50f, 0f) + Vector3.right * (float)i * 140f ; 
			}
		}
	}

	IEnumerator startLoadingLabel(){

		while (true) {
			for(int i = 0 ; i < loading_label.Length ; i ++){
				StartCoroutine(startMove(loading_label[i], oldPos_Label[i], Vector3.up * 50f, 1f)) ;
				// A new letter hop starts every 0.1 s plus a frame, while each hop takes about 0.4
				// s, so several letters are in the air at once.
				yield return new WaitForSeconds(time_up * 0.5f) ;
				yield return null ;
			}
		}
	}

	IEnumerator startLoadingCatTexture(){

		while (true) {
			for(int i = 0 ; i < cat_textures.Length ; i ++){
				StartCoroutine(startMove(cat_textures[i], oldPos_Cat[i], Vector3.up * 50f, 1.5f)) ;
				yield return new WaitForSeconds(time_up*1) ;
				yield return null ;
			}
		}
	}


	/// <summary>
	/// Tweens to pos + upDis, waits for the tween time, then tweens back to pos. The targets are
	/// absolute rest positions, so every completed hop ends at rest. With timeFactor 1.5 each half
	/// of the hop takes 0.3 s.
	/// </summary>
	IEnumerator startMove(GameObject g, Vector3 pos, Vector3 upDis, float timeFactor){

		bool isFirst = true ;

		while (true) {

			iTween.MoveTo(g, iTween.Hash("position", pos + (isFirst ? upDis : Vector3.zero),
			              "easeType", iTween.EaseType.easeOutSine,
			              "islocal", true,
			              "time", time_up*timeFactor)) ;

			yield return new WaitForSeconds(time_up*timeFactor) ;
			yield return null ;

			if (isFirst == true) {
				isFirst = !isFirst ;
			} else {
				break ;
			}
		}

	}

}
