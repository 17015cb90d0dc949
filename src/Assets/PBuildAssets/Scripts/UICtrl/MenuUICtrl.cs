/*
 * Runs the main menu. On Awake it asks the shared GlobeData_UI to do its start-of-game setup and
 * sets the music and sound toggles from the stored states. On Start it restores normal time scale
 * and decides whether the first-cash panel and the daily panel should open. The static flags make
 * each of those two decisions once per run. goNextLevel and the two toggle handlers are the menu's
 * button targets.
 */
using UnityEngine;

public class MenuUICtrl : MonoBehaviour {
			
		private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
		private CalScore calScore = CalScore.GetInstance;
		
		public UIToggle myMusic;
		public UIToggle mySound;
		
		/// <summary>
		/// Static, so it outlives scene reloads: after the first menu visit in a run,
		/// canGetFirstCash leaves IsOpenFirstCash as it was.
		/// </summary>
		public static bool isFirst;
		public static bool isShowEvery;
		/// <summary>
		/// Set true only when mGoDa.isToday() is false on the first menu visit of the run; later
		/// visits keep that value.
		/// </summary>
		public static bool isShowEveryDay;
		public static string hadSignToday="HadSignToday";
		
		private void  Awake () {

				mGoDa.beginOnStartGame();

				changeTheSoundAndMusic();
				
		}
		
		private void  Start () {
				Time.timeScale=1f;

				canGetFirstCash();
				canCallEveryDay();
				
				GlobelUICtrl.isFirstTimePlay=false;
		}
		
		private void canGetFirstCash () {
				if(!isFirst){
					if(mGoDa.IsFirstCash){
						mGoDa.IsOpenFirstCash=true;
					}else{
						mGoDa.IsOpenFirstCash=false;
					}
					isFirst=true;
				}
		}		
		
		private void canCallEveryDay () {
				if(!isShowEvery){
					if(!mGoDa.isToday()){
						isShowEveryDay = true;
					}else{
						isShowEveryDay = false;
					}
					isShowEvery = true;
				}	
		}
		
		public void goNextLevel () {
				
				// Key_animationStart works as a marker. Without it the key is written and
				// AnimationScene loads. With it, the scene at the next build index after the
				// current one loads.
				if(!mGoDa.hasKey("Key_animationStart")){
						mGoDa.setString("Key_animationStart","0");
						StartLoading.sl.load("AnimationScene");
				}else{
						StartLoading.sl.load(Application.loadedLevel+1);
				}
		}

		
		private void  changeTheSoundAndMusic () {
				
				// A stored state of 1 makes the toggle start inactive, and any other value makes
				// it start active.
				if(mGoDa.MusicState ==1){
					myMusic.startsActive=false;
				}else{
					myMusic.startsActive=true;
				}
				
				if(mGoDa.SoundState ==1){
					mySound.startsActive=false;
				}else{
					mySound.startsActive=true;
				}
		}

		public void  changTheMusic () {
				// Flips 0 to 1 and anything else to 0, applies the new value to the background
				// volume, then persists both states.
				mGoDa.MusicState =(mGoDa.MusicState ==0)?1:0;
				DontDestroyObj.ddo.changeBgVolume(mGoDa.MusicState);
				
				mGoDa.setTheMusicAndSoundState();
				
		}
		
		public void  changTheSound () {
				mGoDa.SoundState =(mGoDa.SoundState ==0)?1:0;
				
				mGoDa.setTheMusicAndSoundState();

		}
}
