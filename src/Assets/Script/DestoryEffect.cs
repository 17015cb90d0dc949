using UnityEngine;

public class DestoryEffect : MonoBehaviour {

    public float time = 3.0f;
	// Use this for initialization
	void Start () {

        // Destroys the whole GameObject after time seconds, counted from Start.
        Destroy(this.gameObject, time);
	
	}
}
