using UnityEngine;

public class eff_out : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// The shader must expose _TintColor; reading material gives this renderer its own instance.
	transform.renderer.material.SetColor("_TintColor",Color.yellow);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
