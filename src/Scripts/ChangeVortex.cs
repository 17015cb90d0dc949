/*
 * Spins the object about the z axis, accelerating by 15 each frame from 200 up to 800 degrees per
 * second. Key presses raise Time.timeScale by 0.2 while it is under 2.5, and endRotate resets it
 * to 1 only if it was raised.
 */
using UnityEngine;

public class ChangeVortex : MonoBehaviour {

	bool isrotate;
	float rotateSpeed=200;
	float maxRotateSpeed=800;
	float addSpeed=15;
	Vector3 rotateDir=new Vector3(0,0,1);
	bool isAddSpeed;

	void Update(){

		if(isrotate==false)return;

		if(Input.anyKeyDown&&Time.timeScale<2.5f){
			isAddSpeed=true;
			Time.timeScale+=0.2f;
			Debug.Log("Time.timeScale == "+Time.timeScale);
		}

		if(rotateSpeed<maxRotateSpeed)rotateSpeed+=addSpeed;
		transform.Rotate(rotateDir,Time.deltaTime*rotateSpeed);
	}

	public void startRotate(int type){

		isrotate=true;
		// Type 0 spins about back, and any other type about forward.
		rotateDir=type==0?Vector3.back:Vector3.forward;
		rotateSpeed=200;
		gameObject.SetActive(true);
	}
	public void endRotate(){
		if(isAddSpeed){
			Time.timeScale=1.0f;
			isAddSpeed=false;
		}
		gameObject.SetActive(false);
	}

	public void activeG(){
		gameObject.SetActive(true);
	}
}
