using UnityEngine;

public class RotationThis : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Absolute angle from Time.time, 100 degrees per second about Y; other rotation is
		// overwritten.
		transform.localRotation = Quaternion.Euler(new Vector3(0,100 * Time.time,0));
	}
}
