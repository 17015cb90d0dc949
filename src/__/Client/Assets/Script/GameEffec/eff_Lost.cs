/*
 * When enabled, turns on every Animator in eff_Ani after 0.5 seconds, then tilts mao with a
 * 0.1-second rotation tween at 0.8 seconds.
 */
using UnityEngine;

public class eff_Lost : MonoBehaviour {

	public GameObject[] eff_Ani;

	public Transform mao;

	void OnEnable(){
		Invoke("StartAnimation",0.5f);
		Invoke("setMaoPos",0.8f);
	}
	public void StartAnimation(){
		for(int i =0;i<eff_Ani.Length;i++){
			eff_Ani[i].GetComponent<Animator>().enabled =true;
		}
	}

	void setMaoPos(){
		TweenRotation.Begin(mao.gameObject,0.1f,new Quaternion(0,0,0.06f,1));
	}
}
