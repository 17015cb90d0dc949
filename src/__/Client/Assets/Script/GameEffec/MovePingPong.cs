/*
 * Bobs the object 0.08 local units up or down from its first-recorded height and back, in 0.01
 * steps every 0.04 seconds, repeating indefinitely. OnEnable records the height only on the first
 * enable, then starts the coroutine for the chosen direction; None starts nothing.
 */
using UnityEngine;
using System.Collections;

public class MovePingPong : MonoBehaviour {
	float posY ;
	float posYStart ;
	public enum state{
		None=0,
		Up=1,
		Down=2,
	}
	public state _state= state.None;
	private float localY;

	bool isStart=true;
	void Move(){

		if(_state == state.Up){
			posYStart =localY;
			posY = localY +0.08f;
			StartCoroutine(MoveUp());
		}
		if(_state == state.Down){
			posYStart =localY;
			posY = localY -0.08f;
			StartCoroutine(MoveDown());
		}
	}



	
	public IEnumerator MoveUp () {
		while(this.transform.localPosition.y < posY){
			this.transform.localPosition += new Vector3(0,0.01f,0) ;
			yield return new WaitForSeconds(0.04f);
		}
		
		while(this.transform.localPosition.y > posYStart){
			this.transform.localPosition -= new Vector3(0,0.01f,0) ;
			yield return new WaitForSeconds(0.04f);
		}
		// Restarting itself keeps the loop going; coroutines stop when the game object is
		// deactivated, and OnEnable starts the loop again.
		StartCoroutine(MoveUp());
	}
	
	public IEnumerator MoveDown () {
		while(this.transform.localPosition.y >posY){
			this.transform.localPosition -= new Vector3(0,0.01f,0) ;
			yield return new WaitForSeconds(0.04f);
		}
		
		while(this.transform.localPosition.y < posYStart){
			this.transform.localPosition += new Vector3(0,0.01f,0) ;
			yield return new WaitForSeconds(0.04f);
		}
		StartCoroutine(MoveDown());

	}





	void OnEnable(){
		// Reading the height only once keeps the baseline fixed even if the object was deactivated
		// partway through a bob.
		if(isStart){
			localY = this.transform.localPosition.y;
			isStart=false;
		}
		Move();
	}
}
