/*
 * Repeats a step while held. Every 0.05 s of NGUI real time, unaffected by time scale, it asks the
 * game UI controller to add or subtract a tool count, depending on isAdd. OnPress clears the timer
 * on press and on release, so the first step comes 0.05 s after pressing.
 */
using UnityEngine;
using System.Collections;

public class OnPressDoSomeThingAlways: MonoBehaviour {
	
		float heldTime;
		bool isPressed;
		public bool isAdd;
		
		private CalScore mCal = CalScore.GetInstance;
	
		void Update () {
				
				if(isPressed){
						heldTime +=RealTime.deltaTime;
						
						// At most one step per frame: at 30 fps (about 0.033 s per frame) a step
						// fires about every second frame, and leftover time is dropped when the
						// timer resets.
						if(heldTime>=0.05f){
							StartCoroutine("pressDown_Ai");
							heldTime=0;
						}
				}
		}

		void OnPress(bool pressed) {
				heldTime=0;
				if(pressed){
						isPressed =pressed; 
				}else{
						isPressed =false;
				}
		}
	
		IEnumerator pressDown_Ai ()
		{
				if(isAdd){
						mCal.gameUICtrl.addNumsOfToolsNeed();
				}else{
						mCal.gameUICtrl.cutDownNumsOfToolsNeed();
				}
			
				yield return null;		
		}
}
