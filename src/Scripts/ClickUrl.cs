/*
 * On an NGUI click, opens any link in the label under the last hit point.
 */
using UnityEngine;

public class ClickUrl : MonoBehaviour {

	void OnClick(){

		UILabel lab=GetComponent<UILabel>();
		if(lab!=null){
			string url=lab.GetUrlAtPosition(UICamera.lastHit.point);
			if(!string.IsNullOrEmpty(url)){
				Application.OpenURL(url);
			}
		}
	}

}
