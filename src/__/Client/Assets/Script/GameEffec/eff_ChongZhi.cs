using UnityEngine;

public class eff_ChongZhi : MonoBehaviour {
	// Use this for initialization
	void Start () {
		;
	}
	/// <summary>
	/// Immediate-mode test button at fixed screen coordinates that calls AwakeChongZhiAnimation.
	/// </summary>
	void OnGUI(){
		if(GUI.Button(new Rect(80,120,80,20),"test")){
			AwakeChongZhiAnimation();
		}
	}
	// Update is called once per frame
	void Update () {

	}
	public void AwakeChongZhiAnimation () {
	}
}
