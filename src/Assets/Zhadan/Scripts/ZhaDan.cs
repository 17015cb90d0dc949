/*
 * Runs the countdown shown on one bomb cell. init copies the start value from
 * calControl.prozhadan, each cutDownBoomCount lowers it while the cell is active, and reaching
 * zero calls prozhadan.zhaDanBoom and then polls for a result. Buying more time, or disabling the
 * component at zero, calls zhaDanBoomBack so the boom count stays balanced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZhaDan : MonoBehaviour {

	CalScore calScore = CalScore.GetInstance;

	public TextMesh showText;

	[HideInInspector]
	public int tempCount;
	CalControl calControl;
	int i, j;

	[HideInInspector]
	public CalSelf cs;

	int buyCount;

	public void init(CalControl calc,CalSelf cs){
		calControl = calc;
		this.cs = cs;
		
		tempCount = calControl.prozhadan.countDown;
		showText.text = "" + calControl.prozhadan.countDown;
	
		i = cs.i;
		j = cs.j;

		buyCount = 0;
		oldScale = showText.transform.localScale;
	}

	public void buyBoomCountContinue(){
		if(calControl.isActives[i,j]){
			if(tempCount <= 0){
			Debug.Log("galsara ... boom back 2");
				calControl.prozhadan.zhaDanBoomBack();
			}

			// The first six purchases add 5 each; the seventh and later add 15.
			if(buyCount >= 6){
				tempCount += 15;
			}else{
				tempCount += 5;
			}

			buyCount++;

			showText.text = "" + tempCount;
		}
	}

	public void cutDownBoomCount(){	

		if(calControl.isActives[i,j]){
			tempCount --;

			// Held at 0, so each later call while the cell is active repeats the boom branch.
			tempCount = tempCount < 0 ? 0:tempCount;

			showText.text = "" + tempCount;

			if(tempCount == 5){
				calScore.calCondition.startPrompTools();
			}

			if(tempCount <= 0){
				Debug.Log("zhaDan  ........... boom : game over !");
				calControl.prozhadan.zhaDanBoom();
				
				Invoke("getResult",0.5f);
			}
			
			StartCoroutine(changeColor());
		}
	}

	private void getResult(){

		// Retries every 0.5 s while the result is still pending, and then does nothing if the
		// round was already won.
		if(calControl.winOrLost.judgeIsWait(false)){
			Invoke("getResult",0.5f);
			Debug.Log("zhadan ......... boom  waitting!");
			return;
		}

		if(calScore.isWin){
			Debug.Log("galsara ... zhadan boom late , have win");
			return;
		}

		calScore.isBoomed = true;

		// A boom counts as a loss unless the task is non-integral and already complete.
		if(!calScore.isIntegralTask && calScore.calCondition.checkIsCompleteTask()){
			Debug.Log("boom , but has complete task !");
		}else{
			calScore.isLose = true;
		}

		if(!calScore.isGetResult){
			calControl.winOrLost.getResult();
		}
	}

	bool isChanging;
	Vector3 oldScale;

	/// <summary>
	/// Only one flash loop runs at a time. It pulses colour and scale (up to 1.5x) every 2/3 s
	/// while the count is 1 to 3 and the game is started, then restores both.
	/// </summary>
	IEnumerator changeColor(){
		if(isChanging){
			yield break;
		}
		Color c = Color.red;
		float time = 0f;

		while(tempCount <= 3 && tempCount >0 && calScore.isStart){
			time = Mathf.PingPong(Time.time * 3f, 1.0F);

			c = Color.Lerp(Color.black,Color.red,time);

			showText.color = c;
			isChanging = true;
			
			showText.transform.localScale = Vector3.Lerp(oldScale,oldScale * 1.5f,time);

			yield return null;
		}

		showText.color = Color.black;
		showText.transform.localScale = oldScale;

		isChanging = false;
	}

	void OnDisable(){
		if(tempCount <= 0){
			Debug.Log("galsara ... boom back 1");
			calControl.prozhadan.zhaDanBoomBack();
		}
	}
}
