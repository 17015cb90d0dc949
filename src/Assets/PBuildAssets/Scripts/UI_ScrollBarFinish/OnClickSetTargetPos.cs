/*
 * On click, moves myTarget to this object's world position and sets myOrigin's local position to
 * the negative of myTarget's new local position. A target at local (120, -40, 0) puts the origin
 * at (-120, 40, 0).
 */
using UnityEngine;

public class OnClickSetTargetPos : MonoBehaviour {

	public Transform myTarget;
	public Transform myOrigin;
	
	private Vector3 pos;
	
	public void  OnClick () {
			pos = transform.position;
			myTarget.position =pos;
			
			myOrigin.localPosition = new Vector3(-myTarget.localPosition.x,-myTarget.localPosition.y,-myTarget.localPosition.z);
		
	}
}
