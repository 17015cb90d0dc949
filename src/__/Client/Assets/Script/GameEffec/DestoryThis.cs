/*
 * Destroys its own game object t seconds after Start runs.
 */
using UnityEngine;

public class DestoryThis : MonoBehaviour {
	public float t;
	void Start(){
		Destroy(gameObject,t);
	}
}
