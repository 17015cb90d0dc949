using UnityEngine;

public class Rotation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Absolute angle from Time.time: 100 degrees per second about Z, with Y fixed at 180.
		transform.localRotation = Quaternion.Euler(new Vector3(0,180,100 * Time.time));
	}
}
