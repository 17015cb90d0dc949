using UnityEngine;
using System.Collections;

public class OnPressDoSomeThingAlways: MonoBehaviour {
	
		float i;
		bool isPressed;
		public bool isAdd;
		
		private CalScore mCal = CalScore.GetInstance;
	
		void Update () {
				
				if(isPressed){
						i +=RealTime.deltaTime;
						
						if(i>=0.05f){
							StartCoroutine("pressDown_Ai");
							i=0;
						}
				}
		}

		void OnPress(bool pressed) {
				i=0;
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
