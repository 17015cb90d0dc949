/*
 * After a three-second delay, every waitTime seconds while CalScore reports the game started,
 * moves the particle emitter to a random board cell and emits there.
 */
using UnityEngine;
using System.Collections;

public class SamllStar : MonoBehaviour {

	ParticleEmitter particleEmitter_star;
	CalControl calControl;
	Transform myTransform;

	CalScore calScore = CalScore.GetInstance;
	float waitTime = 1f;

	IEnumerator Start () {
		yield return new WaitForSeconds(3f);
		StartCoroutine (Emit());
		yield break;
	}
	IEnumerator Emit(){

		particleEmitter_star = particleEmitter;
		
		if(calControl == null){
			
			calControl = Camera.main.GetComponent<CalControl>();
		}
		
		if(calControl == null){
			
			// Without a CalControl on the main camera the emit loop never starts.
			yield break;
		}
		
		myTransform = transform;

		while(true){
			yield return new WaitForSeconds(waitTime);
			if(calScore.isStart){
				startEmit();
			}
		}
	}

	void startEmit(){

		int i,j;

		// Integer Random.Range excludes the upper bound, so i covers 0 to M-1 and j covers start_N
		// to N-1.
		i = UnityEngine.Random.Range(0, calControl.M);
		
		j = UnityEngine.Random.Range(calControl.start_N, calControl.N);

		// Empty cells and obstacles are skipped, so some ticks emit nothing.
		if (calControl.elements_self [i, j] != null && !calControl.isObstacles [i, j]) {
			myTransform.position = calControl.elementPos[i,j] -new Vector3(0f,0f,2.5f);
			particleEmitter_star.Emit();
		}


	}
}
