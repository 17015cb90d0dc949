/*
 * On press-down rather than release, closes the daily reward popup through the
 * RewardInEveryDayCtrl found on target in Start, then plays the general sound.
 */
using UnityEngine;

public class OnClickToCloseTheEveryDayRewardObjs : MonoBehaviour {
			
		
		public GameObject target;
		RewardInEveryDayCtrl myRewardCtrl;
	
		private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
	
		void Start () {
				myRewardCtrl = target.GetComponent<RewardInEveryDayCtrl>();				
		}
	
		private void OnPress (bool pressed) {
				if(pressed){
						myRewardCtrl.closeTheObjs();
						mGoDa.playSound(mGoDa.general);
				}
		}
}
