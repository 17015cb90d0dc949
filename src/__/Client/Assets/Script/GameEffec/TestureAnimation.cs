/*
 * Plays a sprite sheet by stepping the main texture offset across an X by Y grid, one cell every
 * 0.05 seconds, and loops; OnEnable restarts it from the first cell.
 */
using UnityEngine;
using System.Collections;

public class TestureAnimation : MonoBehaviour {
	public float X;
	public float Y;

	public float scrollSpeed = 0.5f;

	public IEnumerator AnimationPlay(){

		for(int i = 0 ;i<Y;i++){
			for(int j = 0;j<X;j++){
				float OffsetX = 1/X;
				float OffsetY = 1/Y;
				renderer.material.SetTextureOffset("_MainTex",new Vector2(j * OffsetX,OffsetY * i));
				yield return new WaitForSeconds(0.05f);
			}
		}

		StartCoroutine("AnimationPlay");
	}
	void OnEnable(){
		StopAllCoroutines();
		StartCoroutine("AnimationPlay");

	}
}
