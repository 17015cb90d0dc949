/*
 * Blocks repeat clicks: each click turns off the button's collider, then turns it back on and
 * resets the button to Normal after 25 end-of-frame waits.
 */
using UnityEngine;
using System.Collections;

public class OnClickDelayClick : MonoBehaviour {
		private UIButton myBox;
		int delayTime=25;
	
		public void  OnClick () {
				myBox = GetComponent<UIButton>();
				myBox.collider.enabled=false;
				StartCoroutine("backButtonState");
				
		}
		

		IEnumerator backButtonState () {
				
				int i=0;
				
				// The wait counts frames, not seconds: about 0.4 s at 60 fps and about 0.8 s at 30
				// fps.
				while(i<delayTime){
					yield return new WaitForEndOfFrame();
					i++;
				}
				
				myBox.collider.enabled=true;
				myBox.SetState(UIButtonColor.State.Normal, true);
		}
}
