/*
 * Builds a line of text from CalScore's boss flag or level number (curLevel + 1), score and stars,
 * and shares it to WeChat Moments through ShareSDK. The result shows as a success or failure tip
 * through the GameUICtrl on the same object.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

//beside GameUICtrl: shares the result of the level just played
public class ShareCtrl : MonoBehaviour {

	private CalScore calScore = CalScore.GetInstance;

	public void shareNow(){
		Hashtable content = new Hashtable ();
		content ["text"] = "我在" + (calScore.isBoss ? "BOSS关" : "第" + (calScore.curLevel + 1) + "关") + "得了" + calScore.integral + "分，获得" + calScore.starNumber + "颗星！";
		ShareSDK.shareContent (PlatformType.WeChatMoments, content, onShareResult);
	}

	private void onShareResult(ResponseState state, PlatformType type, Hashtable error){
		GetComponent<GameUICtrl> ().showLabelTips (state == ResponseState.Success ? "分享成功" : "分享失败");
	}
}
