/*
 * One second after enable, turns on this object's alpha and scale tweens.
 */
using UnityEngine;

public class eff_Win : MonoBehaviour {

	void OnEnable(){
		Invoke("StartWin",1.0f);
	}
	public void StartWin(){
		transform.GetComponent<TweenAlpha>().enabled = true;
		transform.GetComponent<TweenScale>().enabled=true;
	}
}
