/*
 * Spins the object about one local axis chosen by _XYZRoatation. It adds speed degrees per frame
 * to the Euler angles captured in Start, so the rate depends on frame rate.
 */
using UnityEngine;

public class RoataionXYZ : MonoBehaviour {

	public enum XYZRoatation{
		None=0,
		X=1,
		Y=2,
		Z=3,
	}
	public float speed=0.1f;
	public XYZRoatation _XYZRoatation = XYZRoatation.None;
	private float angle;
	float x;
	float y ;
	float z ;
	// Use this for initialization
	void Start () {

		x = this.transform.localRotation.eulerAngles.x;
		y = this.transform.localRotation.eulerAngles.y;
		z = this.transform.localRotation.eulerAngles.z;
		Debug.Log("x======"+this.transform.localRotation);
	}
	
	// Update is called once per frame
	void Update () {
		// angle grows every frame, including while None is selected, so choosing an axis later
		// jumps straight to the accumulated angle.
		angle += speed;
		if(_XYZRoatation == XYZRoatation.X){
			this.transform.localRotation = Quaternion.Euler(new Vector3(x + angle,y,z));
		}else if(_XYZRoatation == XYZRoatation.Y){
			this.transform.localRotation = Quaternion.Euler(new Vector3(x,y + angle,z));
		}else if(_XYZRoatation == XYZRoatation.Z){
			this.transform.localRotation = Quaternion.Euler(new Vector3(x,y,z+ angle));
		}

	}
}
