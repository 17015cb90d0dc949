/*
 * Rotates the object from its current Euler angles to a target over t seconds by spherical
 * interpolation, then disables itself; a t of zero sets the angles at once.
 */
using UnityEngine;

public class SelfRotation : MonoBehaviour{

	bool isRotate = false;

	Transform myTransform;

	ParameterLerp lerp_Euler = new ParameterLerp();
	
	// Update is called once per frame
	void Update () {
		if (isRotate) {
			if(lerp_Euler.useTime< lerp_Euler.totalTime){
				
				lerp_Euler.useTime += Time.deltaTime;
				// The clamp makes the last frame land exactly on lerpTime 1, the target rotation.
				lerp_Euler.useTime = Mathf.Clamp(lerp_Euler.useTime,0,lerp_Euler.totalTime);
				lerp_Euler.lerpTime = lerp_Euler.useTime/lerp_Euler.totalTime;
				myTransform.rotation = Quaternion.Slerp(Quaternion.Euler(lerp_Euler.old_vec3),Quaternion.Euler(lerp_Euler.new_vec3),lerp_Euler.lerpTime);
			}else{
				isRotate = false;
				enabled = false;
			}
		}
	}
	
	public void rotateTo(Vector3 euler_angle, float t){
		if(myTransform == null)
			myTransform = transform;
		if (t == 0) {
			myTransform.eulerAngles = euler_angle;
			enabled = false;
			return;
		} else {
			enabled = true;
		}

		lerp_Euler.useTime = 0f;
		lerp_Euler.totalTime = t;
		// Start angles are read at call time, so a call during a rotation carries on from the
		// current pose.
		lerp_Euler.old_vec3 = myTransform.eulerAngles;
		lerp_Euler.new_vec3 = euler_angle;
		isRotate = true;

	}
	
}
