/*
 * Destroys its GameObject time_destroy seconds after Start.
 */
using UnityEngine;

public class DestroyTime : MonoBehaviour {

	public float time_destroy=2f;

	void Start () {
	
		Destroy(gameObject,time_destroy);
	
	
	}

}
