/*
 * Runs the button's onClick delegates as soon as it is pressed down instead of waiting for
 * release; the UIButton is fetched once in Start.
 */
using UnityEngine;

public class OnTouchBeginDoCtrl : MonoBehaviour {
		private UIButton mButton;
	
		void Start () {
				mButton = transform.GetComponent<UIButton>();
		}
		
		void OnPress (bool pressed) {
				if(pressed){
						EventDelegate.Execute(mButton.onClick);
				}
		}
}
