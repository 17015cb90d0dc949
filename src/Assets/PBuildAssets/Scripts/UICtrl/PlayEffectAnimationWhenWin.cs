/*
 * Shakes this object in local space for 0.2 seconds through iTween, scaling the shake amount from
 * its own local position.
 */
using UnityEngine;

public class PlayEffectAnimationWhenWin : MonoBehaviour {
			
		private Transform[] mChildren;
		private int count;
		
		private TweenScale[] mTweenScale;
		private TweenPosition[] mTweenPos;
	
		private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;		
	
		public void  playTheShake () {
				// The amount is 2% of the local position on each axis. An object at (100, -50, 0)
				// gets an amount of (2, -1, 0), and one at the origin gets none.
				iTween.ShakePosition(transform.gameObject, iTween.Hash("amount",transform.localPosition*0.02f ,"time",0.2f, "islocal", true));
		}
}
