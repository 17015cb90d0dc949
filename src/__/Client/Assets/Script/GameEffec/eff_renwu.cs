/*
 * Tints this object and its first child by setting _TintColor on both materials. A lowercase name
 * picks one of five preset colours, and any other name changes nothing.
 */
using UnityEngine;

public class eff_renwu : MonoBehaviour {

	public void ChangeColor (string color) {
		if(color =="green"){
			// Every preset uses alpha 0.655, and the Vector4 converts implicitly to a Color as r,
			// g, b, a.
			Color c = new Vector4(0.43529f,0.85f,0.0745f,0.655f);
			transform.renderer.material.SetColor("_TintColor",c);
			transform.GetChild(0).renderer.material.SetColor("_TintColor",c);
		}else if(color =="yellow"){
			Color c = new Vector4(0.9882f,0.898f,0.17647f,0.655f);
			transform.renderer.material.SetColor("_TintColor",c);
			transform.GetChild(0).renderer.material.SetColor("_TintColor",c);
		}else if(color =="orange"){
			Color c = new Vector4(0.8862f,0.3647f,0.1098f,0.655f);
			transform.renderer.material.SetColor("_TintColor",c);
			transform.GetChild(0).renderer.material.SetColor("_TintColor",c);
		}else if(color =="blue"){
			Color c =  new Vector4(0.502f,0.267f,0.85f,0.655f);
			transform.renderer.material.SetColor("_TintColor",c);
			transform.GetChild(0).renderer.material.SetColor("_TintColor",c);
		}else if(color =="pink"){
			Color c = new Vector4(0.9647f,0.55686f,0.7411f,0.655f);
			transform.renderer.material.SetColor("_TintColor",c);
			transform.GetChild(0).renderer.material.SetColor("_TintColor",c);
		}

	}
}
