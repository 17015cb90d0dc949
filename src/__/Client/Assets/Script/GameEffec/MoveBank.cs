/*
 * Pushes this object and its first child apart with opposing forces, horizontally after turning 90
 * degrees when isHeng is set and otherwise vertically. The object is destroyed after one second.
 */
using UnityEngine;

public class MoveBank : MonoBehaviour {

	public bool isHeng;
	float speed=500;
	// Use this for initialization
	void Start () {
		Destroy(gameObject,1.0f);
	}
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate(){
		speed -= 0.1f;
		if(isHeng){
			transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			rigidbody.AddForce(-speed,0,0);
			transform.GetChild(0).rigidbody.AddForce(speed,0,0);
		}else{
			rigidbody.AddForce(0,speed,0);
			transform.GetChild(0).rigidbody.AddForce(0,-speed,0);
		}

	}
}
