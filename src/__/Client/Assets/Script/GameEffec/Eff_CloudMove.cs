/*
 * Gives each object in clouds an idle drift, which Start runs once. A ping-pong position tween
 * swings the cloud a random distance left and right of its starting point. A ping-pong scale tween
 * shrinks it slightly and grows it back.
 */
using UnityEngine;
using System;

public class Eff_CloudMove : MonoBehaviour {

	// Use this for initialization
	public GameObject[] clouds;
	void Start () {
		MoveClouds();
	}
	public void MoveClouds(){
		for(int i=0;i<clouds.Length;i++){
			clouds[i].AddComponent<TweenPosition>();
			// Range with int arguments returns an int, so x is a whole number from 2 to 14; a
			// cloud at local x 10 with x=5 swings between 5 and 15.
			float x = UnityEngine.Random.Range(2,15);
			clouds[i].GetComponent<TweenPosition>().from = clouds[i].transform.localPosition - new Vector3(x,0,0);
			clouds[i].GetComponent<TweenPosition>().to = clouds[i].transform.localPosition + new Vector3(x,0,0);
			clouds[i].GetComponent<TweenPosition>().duration = UnityEngine.Random.Range(2,5);
			clouds[i].GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
			clouds[i].AddComponent<TweenScale>();
			clouds[i].GetComponent<TweenScale>().from = clouds[i].transform.localScale;
			// Reduces x and y scale by 0.06 and keeps z; each duration is a whole number of 2 to 4
			// seconds.
			clouds[i].GetComponent<TweenScale>().to = clouds[i].transform.localScale - new Vector3(0.06f,0.06f,0);
			clouds[i].GetComponent<TweenScale>().duration = UnityEngine.Random.Range(2,5);
			clouds[i].GetComponent<TweenScale>().style = UITweener.Style.PingPong;
		}
	}
}
