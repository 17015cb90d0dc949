/*
 * Slides the camera down in steps. Each setCameraDown adds to the total drop d and lerps from the
 * current position to oldPos lowered by d over t seconds. calScore.isWaiting is set to true for
 * the duration of the move.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	bool isMove=false;
	Vector3 oldPos=new Vector3(0,0,-10);
	Vector3 curPos;
	[HideInInspector]public float d;
	Vector3 tarPos;
	float speed=1;
	float useTime;
	float t;

	bool isFirstUp;

	CalScore calScore=CalScore.GetInstance;

	void Update(){

		
		if(isMove){

			if(useTime<t){
				useTime+=Time.deltaTime*speed;
				// Each key press raises speed, so the move finishes sooner; at speed 2 the
				// remaining time is halved.
				if(Input.anyKeyDown)speed++;
				useTime=Mathf.Clamp(useTime,0,t);
				transform.position=Vector3.Lerp(curPos,tarPos,useTime/t);
			}
			else{
				isMove=false;
				enabled=false;

				if(isFirstUp){
					isFirstUp=false;
					startGame();
				}
				calScore.isWaiting=false;
			}
		
		}
	}

	public void setCameraDown(float dis,float t){

		if(dis==0)return;

		calScore.isWaiting=true;
		enabled=true;
		this.t=t;
		useTime=0;
		speed=1;
		isMove=true;
		// The drop is cumulative: calls with 2 and then 3 give a target y of -5.
		d+=dis;
		curPos=transform.position;
		tarPos=oldPos+Vector3.down*d;
	}

	public void init(bool isUp){

		if(isUp){
			isFirstUp=true;
		}else startGame();
	}

	void startGame(){

		calScore.calControl.soundControl.playIn();
		calScore.gameUICtrl.showTaskTips();
	}
}
