using UnityEngine;

public class SelfEffect : MonoBehaviour {

	public Transform myTran;
	private Vector3 scale;
	public float speed = 1f;
	public float scale_p = 0.5f;

	bool isMove = true;
	// Use this for initialization
	void Start () {
		if (myTran == null) {
			myTran = transform;
		}
		scale = myTran.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (isMove) {
			// PingPong runs from 0 to scale_p, so with scale_p 0.5 the object swings between full
			// and half size.
			myTran.localScale = scale * (1- Mathf.PingPong(Time.time *speed,scale_p));
		}
	}

	public void stop(){
		isMove = false;
	}
}
