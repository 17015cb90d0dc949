/*
 * Fills one leaderboard row from a KTUser: name, formatted score, a medal texture or a rank
 * number, a vertical slot set by rank, and a head image loaded from a URL.
 */
using UnityEngine;
using System.Collections;

public class RankCtrl : MonoBehaviour {
		
		public Texture textureDefalt;
		public UITexture heroTexture;
			
		private int myID;
		
		public UITexture numstexture;
		public Texture[] numTex = new Texture[3];
		
		public UILabel nameOfHero;
		public UILabel numsRank;
		public UILabel scoreLabel;
		
		
		public	void  setRankInformations ( KTUser user) {

				myID = (int)user.rank;
				
				nameOfHero.text = user.nickname;
		
				setMyPos();
				try {
						// The score text is parsed as an int and multiplied by 1000 before
						// grouping, so "12" shows "12,000". Text that doesn't parse, or that
						// overflows, falls to the catch and shows "0".
						scoreLabel.text = (int.Parse(user.score)*1000).ToString("#,###");
				}catch(System.Exception e){
						scoreLabel.text = "0   ";
						Debug.LogWarning("读取分数异常："+e);
				}
				
				// Ranks 1 to 3 swap the rank label for a fixed-size 67×70 medal image, and rank 3
				// uses numTex[2]. Any larger rank hides the image and prints the number.
				if(myID<4){
						numsRank.text =string.Empty;
						
						numstexture.mainTexture = numTex[myID-1];
						numstexture.alpha =1;
						numstexture.MakePixelPerfect();
						numstexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				
						numstexture.SetDimensions(67,70);
					
				}else {
						numstexture.alpha =0f;
						numsRank.text = user.rank.ToString();
			
				}
			
				StartCoroutine(getHeroTexture(user));
		}
		
		private IEnumerator getHeroTexture (KTUser user ) {
				if(user.headerUrl != null && !user.headerUrl.Equals(string.Empty)){
					WWW www = new WWW(user.headerUrl);
					// Yielding the WWW object suspends the coroutine until the download ends. A
					// null texture then falls back to textureDefalt.
					while(!www.isDone){
							
						yield return www;
						
						if(www.texture==null){
								heroTexture.mainTexture = textureDefalt;
						}else{
								heroTexture.mainTexture = www.texture;
						}					
					}
				}else{
					heroTexture.mainTexture = textureDefalt;	
				}
	
		}
		
		private void  setMyPos () {
			// Rows are stacked 115 units apart by rank: rank 1 sits at y 0 and rank 4 at y -345.
			transform.localPosition = new Vector3(0, -115*(myID-1), 0);
		}
}
