/*
 * Spins LoopObjs as a loading indicator while this object is enabled, stopping the coroutine by
 * name on disable and starting it again from step 0 on enable.
 */
using UnityEngine;
using System.Collections;

public class RefreshCircleCtrl : MonoBehaviour {
		
		public Transform LoopObjs;
		
		private void  OnEnable () {
				StartCoroutine("runLoop");
		}
		
		private void  OnDisable () {
				StopCoroutine("runLoop");
		}
		
		
		IEnumerator  runLoop () {
			
				int i = 0;
			
				while (true)
				{
						i++;
						// Each step sets an absolute angle 30 degrees further clockwise, about
						// every 0.03 s, so 12 steps make one full turn.
						LoopObjs.rotation =	Quaternion.Euler(new Vector3 (0, 0, -30*i));		
						yield return new WaitForSeconds(0.03f);
				}
		}
}
