/*
 * Sets up one level button on the map. It turns the slot index in its name into a global level
 * number, locks or unlocks itself from the stored MaxLevel, fills in earned stars and schedules a
 * bubble effect. Clicking then hands that number to CalScore.
 */
using UnityEngine;

public class GoToLevel : MonoBehaviour {
		
		private int level;
		
		public UILabel mylevel;
			
		public GameObject myLock;
		
		
		private UIButton myButton;
	
		private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
		
		private CalScore mCaSC = CalScore.GetInstance;
	
		public UISprite[] myStars = new UISprite[3];

		public UISprite[] myStarsBack = new UISprite[3];

		public GameObject qiPaoAni;
		
		
		public void getMyLevel () {
				
				// Reads the global index that changeMyLevelNames wrote into name.
				mCaSC.curLevel = int.Parse(name);	
		}
		
		public void  changeMyLevelNames () {
			
				for(int i=0;i<3;i++){
						myStars[i].alpha=0f;
						myStarsBack[i].alpha =0.3f;
				}
			
				myButton = GetComponent<UIButton> ();
			
				mCaSC.MaxLevel = mGoDa.getInt("MaxLevel",0);
		
				level = int.Parse(name);
				// name starts as the slot index. With slot 3, myMaxOwnLevelNum 20 and CurrentMap
				// 2, the label shows "44" and name becomes "43". The offset is added again on each
				// call, so the method should run once per button.
				mylevel.text = (1+level+mGoDa.UICtrl.myMaxOwnLevelNum*mGoDa.CurrentMap).ToString ();
				name = (level+mGoDa.UICtrl.myMaxOwnLevelNum*mGoDa.CurrentMap).ToString();
				level = int.Parse(name);

				// Unlocked when the level has been reached (at most MaxLevel) and is below
				// CalControl.maxLevel. Locked buttons lose their collider and hide the label.
				if( level <= mCaSC.MaxLevel && level < CalControl.maxLevel){
					myLock.SetActive(false);
					mylevel.alpha=1;
					collider.enabled=true;
					myButton.SetState(UIButtonColor.State.Normal, true);
					showTheStarsBack(true);
				}else{
					myLock.SetActive(true);
					mylevel.alpha=0;
					collider.enabled=false;
					showTheStarsBack(false);		
				}
				
				setTheStarsState();
				
				// The delay is tan(level × 0.6): level 0 gives 0 s, level 1 about 0.68 s, and
				// level 2 about 2.57 s.
				Invoke("QiPaoAnimatorPlay",Mathf.Tan(level*0.6f));
		}
		
		private void  setTheStarsState () {
				// Only levels strictly below MaxLevel show filled stars. Each stored count must be
				// 0 to 3 to fit the three-slot arrays.
				if(level<mCaSC.MaxLevel && level < mGoDa.StarsInSignleLevel.Count){
					
						for(int i=0;i<mGoDa.StarsInSignleLevel[level];i++){
							myStars[i].alpha=1f;
							myStarsBack[i].alpha =0f;
						}
				}
		}
		
		private void  showTheStarsBack ( bool isShow) {
				for(int i=0;i<3;i++){
						myStarsBack[i].gameObject.SetActive(isShow);
				}
	
		}
		
		
		public void  QiPaoAnimatorPlay () {
				qiPaoAni.GetComponent<eff_qipao>().CreatNewAnimation();
		}
}
