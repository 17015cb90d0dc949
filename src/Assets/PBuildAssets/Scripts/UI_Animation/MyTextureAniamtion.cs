/*
 * Blinks the UITexture after delay seconds by switching its alpha between 0 and 1 every duration
 * seconds, for as long as target stays active.
 */
using UnityEngine;
using System.Collections;

public class MyTextureAniamtion : MonoBehaviour {
			
		
		private UITexture mTex;
		public float delay;
		public GameObject target;
		public float duration = 0.2f;
		
		/// <summary>
		/// The coroutine is started on every enable, so each activation waits out the delay again.
		/// </summary>
		void OnEnable () {		
				mTex = GetComponent<UITexture>();
				StartCoroutine("playAnimation");
		}
		
		
		IEnumerator playAnimation () {
				
				int i=0;
				yield return new WaitForSeconds(delay);
				
				while(target.activeSelf){
						// i runs 0, 1, 0, 1… so alpha alternates between fully hidden and fully
						// shown. When target goes inactive the loop ends and leaves the last alpha
						// in place.
						mTex.alpha = i;
						i++;
					
						if(i ==2){
								i=0;
						}
						
						yield return new WaitForSeconds(duration);
				}
		}
}
