/*
 * Lazily loads the background material "Materials_bg/bg_N", where N is index + 1, caches it, and
 * applies it. changeBG always picks index 0.
 */
using UnityEngine;

public class ChangeBG : MonoBehaviour {

	bool isStart;
	int oldBG_index;
	Material[] bgMaterials=new Material[5];

	public void changeBG(int level){

		setBG(0);
	}
	
	void setBG(int index){

		if(index>bgMaterials.Length)return;
		// After the first call, asking for the current index again does nothing.
		if(isStart&&index==oldBG_index)return;

		isStart=true;
		oldBG_index=index;

		if(bgMaterials[index]==null){
			
			System.Text.StringBuilder sb=new System.Text.StringBuilder("bg_");
			sb.Append(index+1);
			bgMaterials[index]=Resources.Load<Material>("Materials_bg/"+sb);
			Resources.UnloadUnusedAssets();
		}
		renderer.material=bgMaterials[index];
	}
}
