/*
 * Moves the object to a target with a spring ease on x and y over 90% of the given time, and z
 * takes the target's value at once. If the start is above CalControl.maxHeight, the renderer stays
 * hidden until the eased y reaches that height. At the end the component disables itself and,
 * after a short wait, calls CalSelf.endMoving unless it was enabled again or the object has one of
 * two names.
 */
using UnityEngine;
using System.Collections;

public class SelfMoveing : MonoBehaviour {

	bool isMove = false;

	CalSelf cs;

	Transform myTransform;

	bool isVisible = true;

	ParameterLerp plerp = new ParameterLerp ();
	
	// Update is called once per frame
	void Update () {
		if (isMove) {
			if(plerp.useTime< plerp.totalTime){

				plerp.useTime += Time.deltaTime;
				plerp.useTime = Mathf.Clamp(plerp.useTime,0,plerp.totalTime);
				plerp.lerpTime = plerp.useTime/plerp.totalTime;
				plerp.x = iTweenLerp.spring(plerp.old_vec3.x ,plerp.new_vec3.x ,plerp.lerpTime);
				plerp.y = iTweenLerp.spring(plerp.old_vec3.y ,plerp.new_vec3.y ,plerp.lerpTime);
				
				myTransform.position = new Vector3(plerp.x,plerp.y,plerp.z);

				if(!isVisible){
					if(plerp.y <= CalControl.maxHeight){
							cs.myRenderer.enabled =true;
							isVisible = true;
					}
				}
			}else{
				isMove = false;
				enabled = false;
				StartCoroutine(endMoving());
			}
		}
	}

	public void moveTo(Vector3 pos,float t){
		if(myTransform == null){
			myTransform = transform;
			cs = GetComponent<CalSelf>();
		}

		// A zero duration places and shows the object at once and never reaches endMoving.
		if(t ==0){
			enabled = false;
			myTransform.position = pos;
			cs.myRenderer.enabled =true;
			return;
		}
		isMove = true;
		plerp.useTime = 0f;

		plerp.old_vec3 = myTransform.position;
		plerp.new_vec3 = pos;
		plerp.z = pos.z;
		plerp.totalTime = t*0.9f;

		enabled = true;

		if (plerp.old_vec3.y > CalControl.maxHeight) {
			isVisible = false;
		}

		if (!isVisible) {
			cs.myRenderer.enabled =false;
		}else{
				cs.myRenderer.enabled =true;
		}
	}

	IEnumerator endMoving(){
		yield return new WaitForSeconds (0.01f);
		// enabled here means moveTo began a new move during the wait, so this move's end is
		// dropped.
		if (enabled || name.Equals("234")) {
			yield break;
		}

		if(name.Equals("123")){
			name = "missing";
			yield break;
		}

		cs.endMoving ();
	}
}
