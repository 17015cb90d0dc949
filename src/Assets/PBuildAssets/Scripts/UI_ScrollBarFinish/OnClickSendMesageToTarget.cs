/*
 * Forwards a button event through Unity's SendMessage to the method named in methodname on
 * CalScore's game UI controller.
 */
using UnityEngine;

public class OnClickSendMesageToTarget : MonoBehaviour {
		
		//private components
		private GlobeData_UI mGoda = GlobeData_UI.GetInstance;
		private CalScore calScore = CalScore.GetInstance;
		public string methodname;
		
		public void  startEventDelegate () {
				calScore.gameUICtrl.SendMessage(methodname);
		}
}
