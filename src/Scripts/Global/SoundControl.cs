/*
 * Holds the game's audio sources and clips, with one play method for each effect; most call
 * PlayOneShot on this GameObject's own AudioSource. Background music uses two looping sources,
 * audioSourceBG and audioSourceBGLimit, whose volumes are kept in bgv_ and bgvl_. playBG_Limit
 * either crossfades between them over three seconds or sets both at once. A stored
 * MusicStateInformation value of 0 mutes BGLimit. Link and star sounds choose from arrays with
 * clamped indices, and grade sounds also fade a matching TweenAlpha in and then out.
 */
using UnityEngine;
using System.Collections;

public class SoundControl : MonoBehaviour 
{

	public AudioSource audioSourceBGLimit;
	public AudioSource 	audioSourceBG;
	public AudioSource 	audioSource;
	public AudioClip[]	bg_Clips;
	public AudioClip[] 	linking_3_Clips;//消除个数不同
	public AudioClip[] 	linking_Clips;//可选择消除个数含义
	public AudioClip[] 	star_Clips;//打星音乐
	public AudioClip 	fall_Clip;//元素落下音乐
	public AudioClip 	change_H_V_Clip;	
	public AudioClip 	change_Exp_Clip;		
	public AudioClip 	change_OneKind_Clip;
	public AudioClip 	h_V_Clip;
	public AudioClip 	exp_Clip;
	public AudioClip 	oneKind_Clip;
	public AudioClip 	exp_exp_Clip;
	public AudioClip 	exp_HV_Clip;
	public AudioClip 	exp_OneKind_Clip;
	public AudioClip 	oneKind_OneKind_Clip;
	public AudioClip 	oneKind_HV_Clip;
	public AudioClip 	zhaDan_Clip_Boom;
	public AudioClip 	mapFro_Clip;
	public AudioClip 	obs_Clip;//障碍物生成（处理）时的声音
	public AudioClip 	appear_Clip;
	public AudioClip 	exchange_Fail_Clip;
	public AudioClip 	refresh_In_Clip;
	public AudioClip 	boyGirl_Fall_Clip;
	public AudioClip 	win_Clip;
	public AudioClip 	lose_Clip;
	public AudioClip 	good_Clip;
	public AudioClip 	well_Clip;
	public AudioClip 	wonderful_Clip;

	//道具音乐
	public AudioClip	tools_refresh;
	public AudioClip 	tools_brush;
	public AudioClip 	tools_chuizi;
	public AudioClip 	tools_jiaohuan_select;
	public AudioClip 	tools_jiaohuan_use;
	public AudioClip 	tools_jewel;


	public AudioClip reward_Clip;//奖励时间的音乐
	public AudioClip catSmile;//touch cat
	public AudioClip change;//元素转换
	public AudioClip remind_time;//remindTime


	//good_grade
	public TweenAlpha[] tweenAlphaG;
	//boss stage
	public AudioClip boss;
	public AudioClip bossLater;

	/// <summary>
	/// bgv_ keeps the unclamped value passed to changeBGVolume; bgvl_ keeps the clamped BGLimit
	/// target that changeVBL fades toward.
	/// </summary>
	float bgv_ = 0f;
	float bgvl_= 0f;

	public void changeGameVolume(float v){
		
		audio.volume = v;
		Debug.Log ("set music ! : " +v);
	}

	public void changeBGVolume(float bgv){
		bgv_ = bgv;
		// bgv_ is stored before clamping: for 0.9, BG is set to 0.7 here, but playBG_Limit later
		// restores 0.9.
		bgv = Mathf.Clamp(bgv,0,0.7f);
		// With v of 0 this takes the direct path. It sets BGLimit to 0 and, unless a result is
		// being shown, sets BG to bgv_ before the next line applies the clamped value.
		playBG_Limit (0f,true);
		audioSourceBG.volume = bgv;
		Debug.Log ("set sound ! : " +bgv);
		if(!audioSourceBG.isPlaying)audioSourceBG.Play();
	}

	public void playBG_Limit(float v,bool isLoop){
		bgvl_ = v;
		bgvl_ = Mathf.Clamp(bgvl_,0,0.7f);
		if (audioSourceBGLimit == null) {
						return;
				}
		if(GlobeData_UI.GetInstance.getInt("MusicStateInformation", 1)==0){
			audioSourceBGLimit.volume =0;
		}
		else if(v != 0){
			audioSourceBGLimit.volume = bgv_;
			StartCoroutine("changeVB");
			audioSourceBGLimit.volume = 0;
			StartCoroutine("changeVBL");
		}else{
			audioSourceBGLimit.volume =bgvl_;
			if(!CalScore.GetInstance.isGetResult){
				
				audioSourceBG.volume = bgv_;
			}
		}

		audioSourceBGLimit.loop = isLoop;
		if(!audioSourceBGLimit.isPlaying)
			audioSourceBGLimit.Play();
	}

	IEnumerator changeVB(){
		// t/t_total reaches 1 on the frame t passes 3 seconds, so the last value set is exactly
		// the end volume.
		float t_total =3f;
		float t = 0f;
		float v = audioSourceBG.volume ;
		while (true) {

			t+= Time.deltaTime;
			audioSourceBG.volume = Mathf.Lerp(v,0,Mathf.Clamp01(t/t_total));
			if(t>=t_total)break;
			yield return null;
		}
	}

	IEnumerator changeVBL(){
		float t_total =3f;
		float t = 0f;
		float v = audioSourceBG.volume ;
		while (true) {
			
			t+= Time.deltaTime;
			
			audioSourceBGLimit.volume = Mathf.Lerp(v,bgvl_,Mathf.Clamp01(t/t_total));
			if(t>=t_total)break;
			yield return null;
		}
	}

	public void playBGMusic(int level){
		Debug.Log ("play sound !");

		// Always plays bg_Clips[1], so the array needs at least two entries.
		audioSourceBG.clip = bg_Clips [1];
		audioSourceBG.Play ();

	}

	public void playExchange(){
		audio.PlayOneShot (exchange_Fail_Clip);
	}

	public void playLinking_grade(int linkCount_grade){

		// More than 6 plays wonderful with tween 2, 5 or 6 plays well with tween 1, and 3 or 4
		// plays good with tween 0. The tween is skipped while GuidetNovice.isLeading is set.
		if (linkCount_grade > 6) {
			audio.PlayOneShot (wonderful_Clip);
			if (!GuidetNovice.isLeading)
				StartCoroutine (playGradgeG (2));
		} else if (linkCount_grade > 4) {
			
			audio.PlayOneShot (well_Clip);
			if(!GuidetNovice.isLeading)
				StartCoroutine(playGradgeG(1));
		} else if (linkCount_grade > 2) {
			audio.PlayOneShot (good_Clip);
			if(!GuidetNovice.isLeading)
				StartCoroutine(playGradgeG(0));
		}
	}

	public void playLinking(int index){

		// Indices below linking_3_Clips.Length, negative ones included, use that array. Larger
		// ones are shifted into linking_Clips and clamped: with 3 and 4 clips, index 9 becomes 6
		// and then 3.
		if (index < linking_3_Clips.Length) {
			play_linking_3(index);
			return;
		}

		if(linking_Clips == null )return;
		index -= linking_3_Clips.Length;
		index = Mathf.Clamp(index,0,linking_Clips.Length - 1);
		audio.PlayOneShot(linking_Clips[index]);
	}

	void play_linking_3(int index){
		index =  Mathf.Clamp(index,0,linking_3_Clips.Length - 1);
		audio.PlayOneShot(linking_3_Clips[index]);
	}

	public void playStart(int index){

		// An out-of-range index plays the first or the last clip.
		if(star_Clips == null || star_Clips.Length == 0){return;}
		index =  Mathf.Clamp(index,0,star_Clips.Length - 1);
		audio.PlayOneShot(star_Clips[index]);
	}

	public void playIn(){
		audio.PlayOneShot(refresh_In_Clip);
	}

	public void playChangeHV(){
		audio.PlayOneShot(change_H_V_Clip);
	}

	public void playChangeExp(){
		audio.PlayOneShot(change_Exp_Clip);
	}

	public void playChangeOneKind(){
		audio.PlayOneShot(change_OneKind_Clip);
	}

	public void play_HV(){
		audio.PlayOneShot(h_V_Clip);
	}

	public void playExp(){
		audio.PlayOneShot(exp_Clip);
	}

	public void playOneKind(){
		audio.PlayOneShot(oneKind_Clip);
	}

	public void playExp_Exp(){
		audio.PlayOneShot(exp_exp_Clip);
	}

	public void playExp_OneKind(){
		audio.PlayOneShot(exp_OneKind_Clip);
	}

	public void playExp_HV(){
		audio.PlayOneShot(exp_HV_Clip);
	}

	public void playOneKindOneKind(){
		audio.PlayOneShot(oneKind_OneKind_Clip);
	}

	public void playOneKind_HV(){
		audio.PlayOneShot(oneKind_HV_Clip);
	}

	public void playBoyGirlFall(){
		audio.PlayOneShot(boyGirl_Fall_Clip);
	}

	public void playElementFall(){
		audio.PlayOneShot(fall_Clip);
	}

	public void playZhaDan_Boom(){
		audio.PlayOneShot(zhaDan_Clip_Boom);
	}

	public void playMapFrozen(){
		audio.PlayOneShot(mapFro_Clip);
	}

	public void playWinGame(){
		audio.PlayOneShot(win_Clip);
	}

	public void playLoseGame(){
		audio.PlayOneShot(lose_Clip);
	}

	#region 道具音乐

	public void playToolsRefresh(){
		audio.PlayOneShot(tools_refresh);
	}

	public void playToolsBrush(){
		audio.PlayOneShot(tools_brush);
	}

	public void playToolsChuiZi(){
		audio.PlayOneShot(tools_chuizi);
	}

	public void playToolsJiaoHuan_Select(){
		audio.PlayOneShot(tools_jiaohuan_select);
	}
	
	public void playToolsJiaoHuan_use(){
		audio.PlayOneShot(tools_jiaohuan_use);
	}

	public void playToolsJewel(){
		audio.PlayOneShot(tools_jewel);
	}

	#endregion


	//奖励时间的音乐
	public void playRewardTime(){
		audio.PlayOneShot(reward_Clip);
	}


	//色纹切换
	public void playChange(){
		audio.PlayOneShot(change);	
	}
		
	//remind time
	public void playRemindTime(){
		audio.PlayOneShot(remind_time);	
	}
	
	//障碍物生成（处理）
	public void playObs(){
		audio.PlayOneShot(obs_Clip);	
	}
	
	public void playVirusesShow(){
		audio.PlayOneShot (appear_Clip);	
	}
	
	//猫喵喵
	public void playCat(){

		audio.PlayOneShot (catSmile);	

	}

	//boss
	public void playBoss(){
		audio.PlayOneShot (boss);
	}


	/// <summary>
	/// bossLater starts when half of boss has played, so the two overlap.
	/// </summary>
	IEnumerator playBossAndHaHa(){
		
		audio.PlayOneShot (boss);
		yield return new WaitForSeconds (boss.length * 0.5f);
		audio.PlayOneShot (bossLater);
		yield break;
	}

	//吃到好
	IEnumerator playGradgeG(int index){
		
		if (tweenAlphaG == null) {
			yield break;
		}
		// Fades in over 0.5 s, stays visible until 0.8 s, fades out over 0.5 s, then hides the
		// object; index must lie within tweenAlphaG.
		setParpTweenA (index,0, 1, 0.5f);
		tweenAlphaG [index].gameObject.SetActive (true);
		yield return new WaitForSeconds(0.8f);
		setParpTweenA (index,1, 0, 0.5f);
		yield return new WaitForSeconds(0.5f);

		tweenAlphaG [index].gameObject.SetActive (false);
	}

	void setParpTweenA(int index,float from,float to,float duration){

		tweenAlphaG [index].from = from;
		tweenAlphaG [index].to = to;
		tweenAlphaG [index].duration = duration;

		tweenAlphaG[index].ResetToBeginning ();
		tweenAlphaG [index].enabled = true;
	}
}
