/*
 * Runs a scripted tutorial for certain levels on top of the match board. judgeIsGuidetNovice maps
 * a level to a tutorial index and checks saved progress. startLead locks the tool buttons and
 * shows step 0. Each later step is reached through leadNext, which runs on any key press for text
 * steps, or through leadChuizi. When setBlackBg finds no steps left, leadAllEnd restores the tools
 * and saves the level as done. index_level and leadCount together pick the current step,
 * judgeIsOperation and judgeIsLight expose its cells, and Update animates a hand sprite that taps
 * or swipes between board cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuidetNovice : MonoBehaviour {
	/// <summary>
	/// Set by startMove and cleared by leadOneEnd; while true, Update animates tran_target.
	/// </summary>
	private bool isMove = false;
	/// <summary>
	/// Chooses whether the hand uses localPosition with an endless ping-pong (true) or world
	/// position with the timed show, press and swipe cycle (false).
	/// </summary>
	private bool isLocal = false;
	
	public Texture[] hand_textures;
	
	/// <summary>
	/// Three anchors used with indexes 0, 1 and 2, paired with pos_top_center_bottom by
	/// setGuidetPos; index 2 is also the parent for the index 15 overlay and hand.
	/// </summary>
	public Transform[] guidet_parent_top_c_b;
	
	public Transform topRightPanle;
	public Transform topLeftPanle;
	
	public Transform ui_hand;
	public Transform scene_hand;
	/// <summary>
	/// The hand currently animated, either ui_hand or scene_hand, as chosen in setBlackBg.
	/// </summary>
	private Transform tran_target;
	private int index_hand = 0;
	/// <summary>
	/// Phase of the world-space hand cycle in Update: 0 shows the hand and rotates it in, 1
	/// switches to the pressed texture, 2 restarts the clock, 3 swipes.
	/// </summary>
	private int frameCount = 0;
	/// <summary>
	/// Time.time that the current phase waits for, or, during the swipe, the moment the swipe
	/// began.
	/// </summary>
	private float time_TimeStart = 0;

	[HideInInspector]
	public int leadCount = -1;
	[HideInInspector]
	public static bool isLeading = false;
	/// <summary>
	/// Tutorial index from getLeadIndex, not the level number; selects the step list and the layout
	/// branches in setBlackBg.
	/// </summary>
	private int index_level = 0;
	
	private CalScore calScore = CalScore.GetInstance;
	private CSVDataInfo csvData = CSVDataInfo.GetInstance;
	private GlobeData_UI gdu = GlobeData_UI.GetInstance;

	/// <summary>
	/// One inner list per tutorial index, each entry one step; filled at the end of Start in the
	/// order getLeadIndex returns.
	/// </summary>
	public List<List<ParameterLeadPlayer>> plp_list = new List<List<ParameterLeadPlayer>>();

	public GuidetNoviceBlack guidetN_Black;
	public GameObject g_guiadet;
	public GameObject skipButton;
	public GameObject bg;
	public GameObject bg_2;
	public UILabel label_guidet;
	public UILabel label_clickAny;
	public Texture[] tex_lead;
	public UITexture[] tex_shows;
	
	private Vector3 pos_1 = Vector3.one; 
	private Vector3 pos_2 = Vector3.one;
	/// <summary>
	/// Local offsets for the three anchors in guidet_parent_top_c_b, in the same index order.
	/// </summary>
	private Vector3[] pos_top_center_bottom = new Vector3[]{new Vector3(0f, -225f, 0), new Vector3(0f, 0f, 0), new Vector3(0f, 200f, 0)};
	
	/// <summary>
	/// Key under which gdu keeps the last level whose tutorial finished; read by
	/// judgeIsGuidetNovice and written by guidetSuccessfull.
	/// </summary>
	private string key_guidetN = "guidetN";
	
	/// <summary>
	/// True while the current step is text only, so Update moves on at any key press.
	/// </summary>
	private bool isLeadingText = false;
	
	// Use this for initialization
	IEnumerator Start () {
		Debug.Log(skipButton.transform.parent.name);
		label_guidet.spacingX = 2;
		label_guidet.spacingY = 15;
		label_guidet.fontSize = 24;
		label_guidet.overflowMethod = UILabel.Overflow.ClampContent;
		bg.GetComponent<UITexture>().SetDimensions(530, 215);
		
		// The steps are built one frame later, so plp_list stays empty until then and setBlackBg
		// must not run before that.
		yield return null;
		//第一关
		List<ParameterLeadPlayer> plp_list_1 = new List<ParameterLeadPlayer>();
		// Each step holds a text entry, optional ok cells and optional light cells. With two ok
		// cells the hand swipes from the first to the second, and ok and light cells stay
		// uncovered on the board. Vector3 entries convert implicitly to Vector2 and lose z.
		ParameterLeadPlayer plp_1_1 = setParmeter(csvData.TextInfosLanguage[1], new Vector2[]{new Vector2(1, 4), new Vector2(1, 3)}, new Vector2[]{new Vector2(1, 1), new Vector3(1, 2)});
		ParameterLeadPlayer plp_1_2 = setParmeter(csvData.TextInfosLanguage[2], new Vector2[]{new Vector2(3, 3), new Vector2(4, 3)}, new Vector2[]{new Vector2(5, 3), new Vector3(6, 3)});
		// No ok and no light cells: a text-only step.
		ParameterLeadPlayer plp_1_3 = setParmeter(csvData.TextInfosLanguage[3], null, null);
		plp_list_1.Add(plp_1_1); 
		plp_list_1.Add(plp_1_2); 
		plp_list_1.Add(plp_1_3); 
		//第二关
		List<ParameterLeadPlayer> plp_list_2 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_2_1 = setParmeter(csvData.TextInfosLanguage[4], new Vector2[]{new Vector2(4, 4), new Vector2(4, 3)}, new Vector2[]{new Vector2(3, 3), new Vector2(5, 3), new Vector2(6, 3)});
		ParameterLeadPlayer plp_2_3 = setParmeter(csvData.TextInfosLanguage[6], new Vector2[]{new Vector2(4, 3), new Vector2(4, 2)}, new Vector2[]{new Vector2(4, 0), new Vector2(4, 1)});
		ParameterLeadPlayer plp_2_4 = setParmeter(csvData.TextInfosLanguage[7], null, null);
		plp_list_2.Add(plp_2_1); 
		plp_list_2.Add(plp_2_3); 
		plp_list_2.Add(plp_2_4); 
		//第三关
		List<ParameterLeadPlayer> plp_list_3 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_3_1 = setParmeter(csvData.TextInfosLanguage[8], new Vector2[]{new Vector2(4, 7), new Vector2(4, 6)}, new Vector2[]{new Vector2(4, 4), new Vector3(4, 5), new Vector2(2, 6), new Vector3(3, 6)});
		ParameterLeadPlayer plp_3_2 = setParmeter(csvData.TextInfosLanguage[9], new Vector2[]{new Vector2(4, 4), new Vector2(4, 3)}, new Vector2[]{new Vector2(5, 3), new Vector3(6, 3)});
		ParameterLeadPlayer plp_3_3 = setParmeter(csvData.TextInfosLanguage[10], null, null);
		plp_list_3.Add(plp_3_1); 
		plp_list_3.Add(plp_3_2); 
		plp_list_3.Add(plp_3_3); 
		//第四关
		List<ParameterLeadPlayer> plp_list_4 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_4_1 = setParmeter(csvData.TextInfosLanguage[11], new Vector2[]{new Vector2(4, 5), new Vector2(4, 4)}, new Vector2[]{new Vector2(2, 4), new Vector3(3, 4), new Vector2(5, 4), new Vector3(6, 4)});
		// With no light cells, only the two ok cells stay uncovered.
		ParameterLeadPlayer plp_4_2 = setParmeter(csvData.TextInfosLanguage[12], new Vector2[]{new Vector2(4, 4), new Vector2(4, 3)}, null);
		plp_list_4.Add(plp_4_1); 
		plp_list_4.Add(plp_4_2); 
		//第五关
		List<ParameterLeadPlayer> plp_list_5 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_5_1 = setParmeter(csvData.TextInfosLanguage[13], new Vector2[]{new Vector2(4, 4), new Vector2(3, 4)}, null);
		ParameterLeadPlayer plp_5_2 = setParmeter(csvData.TextInfosLanguage[14], null, null);
		plp_list_5.Add(plp_5_1); 
		plp_list_5.Add(plp_5_2); 
		//第六关
		List<ParameterLeadPlayer> plp_list_6 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_6_1 = setParmeter(csvData.TextInfosLanguage[15], new Vector2[]{new Vector2(4, 5), new Vector2(4, 4)}, null);
		ParameterLeadPlayer plp_6_2 = setParmeter(csvData.TextInfosLanguage[16], null, null);
		plp_list_6.Add(plp_6_1); 
		plp_list_6.Add(plp_6_2); 
		//第八关
		List<ParameterLeadPlayer> plp_list_8 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_8_1 = setParmeter(csvData.TextInfosLanguage[31], new Vector2[]{new Vector2(3, 5), new Vector2(3, 4)}, new Vector2[]{new Vector2(2, 4), new Vector2(4, 4)});
		ParameterLeadPlayer plp_8_2 = setParmeter(csvData.TextInfosLanguage[32], null, null);
		plp_list_8.Add(plp_8_1); 
		plp_list_8.Add(plp_8_2); 
		List<ParameterLeadPlayer> plp_list_11 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_11_1 = setParmeter(csvData.TextInfosLanguage[33], new Vector2[]{new Vector2(4, 6), new Vector2(4, 5)}, new Vector2[]{new Vector2(3, 5), new Vector2(5, 5), new Vector2(0, 4)});
		// No ok cells but nine light cells: a text step that still leaves a 3 by 3 block of cells
		// uncovered.
		ParameterLeadPlayer plp_11_2 = setParmeter(csvData.TextInfosLanguage[34], null, new Vector2[]{new Vector2(0, 4), new Vector2(1, 4), new Vector2(2, 4), new Vector2(0, 3), new Vector2(1, 3), new Vector2(2, 3), new Vector2(0, 5), new Vector2(1, 5), new Vector2(2, 5)});
		ParameterLeadPlayer plp_11_3 = setParmeter(csvData.TextInfosLanguage[98], null, null);
		plp_list_11.Add(plp_11_1); 
		plp_list_11.Add(plp_11_2); 
		plp_list_11.Add(plp_11_3); 
		//第13关
		List<ParameterLeadPlayer> plp_list_13 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_13_1 = setParmeter(csvData.TextInfosLanguage[35], new Vector2[]{new Vector2(2, 4), new Vector2(2, 3)}, new Vector2[]{new Vector2(2, 5), new Vector2(2, 6), new Vector2(2, 7)});
		ParameterLeadPlayer plp_13_2 = setParmeter(csvData.TextInfosLanguage[36], new Vector2[]{new Vector2(1, 0), new Vector2(2, 0)}, new Vector2[]{new Vector2(2, 1), new Vector2(3, 0), new Vector2(4, 0)});
		ParameterLeadPlayer plp_13_3 = setParmeter(csvData.TextInfosLanguage[37], null, null);
		plp_list_13.Add(plp_13_1); 
		plp_list_13.Add(plp_13_2); 
		plp_list_13.Add(plp_13_3); 
		//第16关
		List<ParameterLeadPlayer> plp_list_16 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_16_1 = setParmeter(csvData.TextInfosLanguage[38], null, null);
		plp_list_16.Add(plp_16_1); 
		//第21关
		List<ParameterLeadPlayer> plp_list_21 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_21_1 = setParmeter(csvData.TextInfosLanguage[39], new Vector2[]{new Vector2(3, 8), new Vector2(3, 7)}, new Vector2[]{new Vector2(1, 7), new Vector2(2, 7), new Vector2(1, 6), new Vector2(2, 6), new Vector2(6, 6), new Vector2(7, 6), new Vector2(1, 5), new Vector2(2, 5), new Vector2(6, 5), new Vector2(7, 5), new Vector2(1, 4), new Vector2(2, 4), new Vector2(6, 4), new Vector2(7, 4)});
		ParameterLeadPlayer plp_21_2 = setParmeter(csvData.TextInfosLanguage[40], null, null);
		plp_list_21.Add(plp_21_1); 
		plp_list_21.Add(plp_21_2); 
		List<ParameterLeadPlayer> plp_list_23 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_23_1 = setParmeter(csvData.TextInfosLanguage[41], new Vector2[]{new Vector2(6, 7), new Vector2(5, 7)}, new Vector2[]{new Vector2(5, 5), new Vector2(5, 6), new Vector2(5, 8)});
		plp_list_23.Add(plp_23_1); 
		//第51关
		List<ParameterLeadPlayer> plp_list_51 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_51_1 = setParmeter(csvData.TextInfosLanguage[42], null, new Vector2[]{new Vector2(1, 3), new Vector2(3, 3), new Vector2(3, 5), new Vector2(7, 3), new Vector2(1, 5), new Vector2(5, 3), new Vector2(5, 5), new Vector2(7, 5), new Vector2(0, 4), new Vector2(2, 4), new Vector2(4, 4), new Vector2(6, 4), new Vector2(8, 4)});
		plp_list_51.Add(plp_51_1); 
		//第102关
		List<ParameterLeadPlayer> plp_list_102 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_102_1 = setParmeter(csvData.TextInfosLanguage[43], null, new Vector2[]{new Vector2(3, 3), new Vector2(4, 3), new Vector2(5, 3), new Vector2(3, 4), new Vector2(4, 4), new Vector2(5, 4)});
		plp_list_102.Add(plp_102_1); 
		//第116关
		List<ParameterLeadPlayer> plp_list_116 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_116_1 = setParmeter(csvData.TextInfosLanguage[44], new Vector2[]{new Vector2(5, 10), new Vector2(4, 10)}, new Vector2[]{new Vector2(7, 7), new Vector2(4, 8), new Vector3(4, 9), new Vector2(6, 7), new Vector2(5, 8), new Vector2(6, 8)});
		plp_list_116.Add(plp_116_1); 
		//ui
		List<ParameterLeadPlayer> plp_list_15 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_15_1 = setParmeter(csvData.TextInfosLanguage[101], null, null);
		// A single ok cell: on index 15, setBlackBg starts the scene hand with equal start and
		// end, so it presses that cell instead of swiping.
		ParameterLeadPlayer plp_15_2 = setParmeter(csvData.TextInfosLanguage[102], new Vector2[]{new Vector2(0, 4) }, null);
		plp_list_15.Add(plp_15_1);
		plp_list_15.Add(plp_15_2);
		
		// Position in plp_list is the tutorial index and must match getLeadIndex; for example,
		// level 10 maps to index 7, which is plp_list_11 here. The last two entries are indexes 14
		// and 15.
		plp_list.Add(plp_list_1);//1
		plp_list.Add(plp_list_2);//2
		plp_list.Add(plp_list_3);//3
		plp_list.Add(plp_list_4);//4
		plp_list.Add(plp_list_5);//5
		plp_list.Add(plp_list_6);//6
		plp_list.Add(plp_list_8);//8
		plp_list.Add(plp_list_11);//11
		plp_list.Add(plp_list_13);//13
		plp_list.Add(plp_list_16);//16
		plp_list.Add(plp_list_21);//21
		plp_list.Add(plp_list_23);//23
		plp_list.Add(plp_list_51);//51
		plp_list.Add(plp_list_102);//102
		plp_list.Add(plp_list_116);
		plp_list.Add(plp_list_15);
	}
	
	// Update is called once per frame
	void Update () {
		//点击任意键关闭
		if (isLeading && isLeadingText && Input.anyKeyDown) {
			isLeadingText = false;
			leadNext();
			guidetN_Black.setMiss();
		}
		
		if (isMove) {
			if (!isLocal) {
				// Still waiting for the current phase's start time.
				if (time_TimeStart > Time.time) return;
				
				if (frameCount == 0 && time_TimeStart < Time.time) {
					// The parent sits half a unit right of and below the hand, so rotating in from
					// -40 degrees swings the hand around that point.
					tran_target.parent.position = pos_1 + new Vector3(0.5f, -0.5f, 0);
					tran_target.position = pos_1;
					tran_target.parent.eulerAngles = Vector3.zero;
					// Index 15 holds the first phase longer: 0.35 s instead of 0.25 s.
					if (index_level == 15) time_TimeStart = Time.time + 0.35f;
					else time_TimeStart = Time.time + 0.25f;
					++frameCount;
					tran_target.gameObject.SetActive(true);
					iTween.RotateFrom(tran_target.parent.gameObject, new Vector3(0f, 0f, -40), 0.25f);
					return;
				}
				else if (frameCount == 1 && time_TimeStart < Time.time) {
					// Second phase: show the pressed-hand texture, then wait 0.2 s before the
					// swipe.
					tran_target.renderer.material.mainTexture = hand_textures[1];
					++frameCount;
					time_TimeStart = Time.time + 0.2f;
					return;
				}
				else if (frameCount == 2) {
					// Third phase restarts the clock so the swipe is timed from here and falls
					// through to move at once.
					time_TimeStart = Time.time;
					++frameCount;
				}
				
				// PingPong with length 1 rises from 0 to 1 over the first second; for example, 0.5
				// s in, the hand is halfway from pos_1 to pos_2. The reset below stops it before
				// it turns back.
				tran_target.position = Vector3.Lerp(pos_1, pos_2, Mathf.PingPong(Time.time - time_TimeStart, 1f));
				// After one second, or at once on index 15 step 1 where both ends are the same
				// cell, hide the hand and restore the open texture. Then wait 0.5 s (1.3 s on
				// index 15) before starting again from phase 0.
				if (Time.time - time_TimeStart >= 1 || (index_level == 15 && leadCount == 1)) {
					tran_target.position = pos_1;
					if (index_level == 15) time_TimeStart = Time.time + 1.3f;
					else time_TimeStart = Time.time + 0.5f;
					tran_target.gameObject.SetActive(false);
					tran_target.renderer.material.mainTexture = hand_textures[0];
					frameCount = 0;
				}
			}
			else {
				// Local mode loops the ping-pong forever, going there and back every two seconds
				// with no hiding or texture change.
				tran_target.localPosition = Vector3.Lerp(pos_1, pos_2, Mathf.PingPong(Time.time, 1f));
			}
		}
	}
	
	/// <summary>
	/// Enables Update only when a tutorial will run, and clears any pending any-key step.
	/// </summary>
	public void init(bool isLead) {
		this.enabled = isLead;
		GuidetNovice.isLeading = isLead;
		isLeadingText = false;
	}
	
	public void skipLead() {
		leadAllEnd();
	}
	
	/// <summary>
	/// Before step 0, tool buttons 1 to 4 are disabled, and tool 0 too on any level but 8. On level
	/// 8, if the stored key is absent, one TOOLS_CHUIZI item is granted, tool 0 is enabled and the
	/// grant is logged. Then falseTheCollider runs, leadCount becomes 0 and step 0 is shown.
	/// </summary>
	public void startLead() {
		for (int i = 0; i < 5; ++i) {
			if (i == 0 && calScore.calControl.level == 8) {
				//XML修改道具订正
				if (!gdu.hasKey("key_lead_tools_chuizi")) {
					gdu.changeIntData(KeyType.TOOLS_CHUIZI, 1);
					calScore.gameUICtrl.isToolsCanUse();
					gdu.setString("key_lead_tools_chuizi", "1");
					calScore.gameUICtrl.changeTheColliderOfTools(i, true, UIButtonColor.State.Normal);
					UmengStatistics.getTools(UmengStatistics.tools_chuizi, 1);
				}
			}
			else {
				calScore.gameUICtrl.changeTheColliderOfTools(i, false, UIButtonColor.State.Disabled);
			}
		}
		calScore.gameUICtrl.falseTheCollider();
		leadCount = 0;
		StartCoroutine(setBlackBg());
	}
	
	/// <summary>
	/// Stops the hand and hides everything a step shows: hand, text panel, skip button, any-key
	/// prompt and the three pictures. It then calls inIt_LeadObs, the counterpart of setBlackBg's
	/// setLeadObs calls.
	/// </summary>
	public void leadOneEnd() {
		isMove = false;
		if (tran_target != null) tran_target.gameObject.SetActive(false);
		g_guiadet.SetActive(false);
		skipButton.SetActive(false);
		label_clickAny.gameObject.SetActive(false);
		for (int i = 0; i < 3; ++i) {
			tex_shows[i].gameObject.SetActive(false);
		}
		calScore.calControl.pool.inIt_LeadObs();
	}
	
	/// <summary>
	/// Returns false only on index 7 step 1 while leading, the step where setBlackBg starts
	/// findTarget; every other case returns true.
	/// </summary>
	public bool judgeIsMoveCat() {
		if (isLeading && index_level == 7 && leadCount == 1) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Acts only on index 15 (level 8) while leading, disabling tool 0 again before moving on; in
	/// any other state it does nothing.
	/// </summary>
	public void leadChuizi() {
		if (!isLeading || index_level != 15) return;
		
		calScore.gameUICtrl.changeTheColliderOfTools(0, false, UIButtonColor.State.Disabled);
		leadOneEnd();
		guidetN_Black.setMiss();
		
		leadNext();
		
	}
	
	/// <summary>
	/// Resetting frameCount makes the next hand cycle start at phase 0. leadOneEnd clears the old
	/// step before leadCount rises, and setBlackBg ends the tutorial if that was the last step.
	/// </summary>
	public void leadNext() {
		if (tran_target != null) frameCount = 0;
		leadOneEnd();
		++leadCount;
		StartCoroutine(setBlackBg());
	}
	
	/// <summary>
	/// Final teardown. It also disables this component so Update stops, saves the level through
	/// guidetSuccessfull and re-enables all five tools and the colliders that startLead locked.
	/// </summary>
	private void leadAllEnd() {
		leadOneEnd();
		g_guiadet.SetActive(false);
		skipButton.SetActive(false);
		GuidetNovice.isLeading = false;
		this.enabled = false;
		guidetSuccessfull();
		for (int i = 0; i < 5; ++i) {
			calScore.gameUICtrl.changeTheColliderOfTools(i, true, UIButtonColor.State.Normal);
		}
		
		calScore.gameUICtrl.trueTheCollider();
		guidetN_Black.setMiss();
	}
	
	/// <summary>
	/// Shows the any-key prompt (text entry 87) at the given local position, at double scale.
	/// </summary>
	private void setLabelAny(Vector3 pos) {
		label_clickAny.transform.localPosition = pos;
		label_clickAny.text = csvData.TextInfosLanguage[87];
		label_clickAny.gameObject.SetActive(true);
		label_clickAny.transform.localScale = Vector3.one * 2;
	}
	
	/// <summary>
	/// Sets up step leadCount of index_level. It ends the tutorial if the step is past the last
	/// one, and lays out text, panel and pictures by index and step. It then shows a text step or
	/// starts the hand, and covers every active board cell that is neither an ok nor a light cell.
	/// </summary>
	private IEnumerator setBlackBg() {
		if (leadCount >= plp_list[index_level].Count) {
			leadAllEnd();
			yield break;
		}
		label_guidet.text = plp_list[index_level][leadCount].text;
		// Defaults for every step; the branches below override size and position for the large
		// picture layouts.
		label_guidet.SetDimensions(330, 172);
		label_guidet.transform.localPosition = new Vector3(80, 0, 0);
		
		// Stays true in every branch, so the skip button appears on every step.
		bool isShowSkipButton = true;
		if (index_level == 0) {
			setGuidetPos(0);
			if (leadCount == 0) {
				setTexture(0, 0, new Vector2(35, 35), new Vector3(87, 30, 0));
				setTexture(1, 1, new Vector2(35, 35), new Vector3(145, 30, 0));
			}
			else if (leadCount == 2) {
				// Moves the panel 50 units below its anchor offset.
				g_guiadet.transform.localPosition -= new Vector3(0, 50, 0);
				setTexture(0, 0, new Vector2(35, 35), new Vector3(38, 10, 0));
			}
		}
		else if (index_level == 1) {
			if (leadCount == 0) {
				setGuidetPos(2);
				setTexture(0, 1, new Vector2(35, 35), new Vector3(33, 10, 0));
				setTexture(1, 0, new Vector2(35, 35), new Vector3(94, 10, 0));
			}
			else if (leadCount == 2) {
				skipButton.transform.localPosition = new Vector3(-150, -67, 0);
				label_guidet.transform.localPosition = new Vector3(0, 0, 0);
				label_guidet.SetDimensions(410, 550);
				// Switches from bg to bg_2 for the large picture layout.
				changeShowType(false);
				setGuidetPos(1);
				setTexture(0, 7, new Vector2(307, 272), new Vector3(75, -8, 0));
				isShowSkipButton = true;
			}
			else {
				setGuidetPos(0);
			}
		}
		else if (index_level == 2) {
			if (leadCount == 2) {
				skipButton.transform.localPosition = new Vector3(140, -230, 0);
				label_guidet.transform.localPosition = new Vector3(0, 0, 0);
				label_guidet.SetDimensions(410, 550);
				changeShowType(false);
				setGuidetPos(1);
				setTexture(0, 8, new Vector2(358, 130), new Vector3(0, 80, 0));
				setTexture(1, 9, new Vector2(200, 200), new Vector3(-60, -170, 0));
				isShowSkipButton = true;
			}
			else {
				setGuidetPos(2);
			}
		}
		else if (index_level == 3) {
			setGuidetPos(2);
		}
		else if (index_level == 4) {
			setGuidetPos(0);
			if (leadCount == 1) {
				g_guiadet.transform.localPosition -= new Vector3(0, 50, 0);
			}
		}
		else if (index_level == 5) {
			if (leadCount == 1) {
				skipButton.transform.localPosition = new Vector3(0, -280, 0);
				label_guidet.transform.localPosition = new Vector3(0, 25, 0);
				label_guidet.SetDimensions(410, 500);
				changeShowType(false);
				setGuidetPos(1);
				setTexture(0, 10, new Vector2(307, 185), new Vector3(0, 32, 0));
				isShowSkipButton = true;
			}
			else {
				setGuidetPos(0);
			}
		}
		else if (index_level == 6) {
			if (leadCount == 0) {
				setGuidetPos(2);
			}
			else {
				setGuidetPos(0);
			}
		}
		else if (index_level == 7) {
			if (leadCount == 0) {
				setGuidetPos(2);
			}
			else {
				if (leadCount == 2) {
					// Index 7 step 2 waits 0.1 s before the rest of its setup.
					yield return new WaitForSeconds(0.1f);
				}
				else if (leadCount == 1) {
					setLabelAny(new Vector3(-150, 220, 0));
				}
				setGuidetPos(0);
			}
		}
		else if (index_level == 8) {
			if (leadCount == 0) setGuidetPos(2);
			else setGuidetPos(1);
		}
		else if (index_level == 9) {
			setGuidetPos(1);
		}
		else if (index_level == 10) {
			if (leadCount == 1) setGuidetPos(1);
			else setGuidetPos(0);
		}
		else if (index_level == 11) {
			setGuidetPos(2);
		}
		else if (index_level == 15) {
			if (leadCount == 1) {
				setGuidetPos(0);
			}
			else {
				setGuidetPos(1);
			}
		}
		else {
			// Any remaining index (12, 13 or 14) uses anchor 0; 12 and 13 also show the any-key
			// prompt near the top.
			if (index_level == 12 || index_level == 13) {
				setLabelAny(new Vector3(-150, 220, 0));
			}
			setGuidetPos(0);
		}
		
		g_guiadet.SetActive(true);
		skipButton.SetActive(isShowSkipButton);
		
		//引导物品
		if (plp_list[index_level][leadCount].oK_list.Count == 0) {
			if (index_level != 15 || leadCount != 0) isLeadingText = true;
			// These cases use the UI hand and the dark overlay, then stop here without covering
			// board cells.
			if (index_level == 0 || index_level == 4 || index_level == 6 || (index_level == 7 && leadCount == 2) 
			    	|| index_level == 8 || index_level == 9 || index_level == 10 || (index_level == 15 && leadCount == 0)) {
				scene_hand.gameObject.SetActive(false);
				tran_target = ui_hand;
				if (index_level == 4) {
					// Index 4 parents the overlay to the top-right panel, 380 units left of its
					// origin.
					guidetN_Black.transform.parent = topRightPanle;
					guidetN_Black.transform.localPosition = new Vector3(-380, 0, 0);
				}
				else if (index_level == 15) {
					//第15关直接将高度设置到最顶端，无需解释
					guidetN_Black.transform.parent = guidet_parent_top_c_b[2];
					guidetN_Black.transform.localPosition = new Vector3(-63, 960, 0);
					tran_target.parent = guidet_parent_top_c_b[2];
					tran_target.localPosition = new Vector3(-100, 30, 0);
					tran_target.gameObject.SetActive(true);
				}
				guidetN_Black.startcreatBackPlane(index_level);
				if (index_level != 15) {
					setLabelAny(new Vector3(-150, 40, 0));
				}
				yield break;
			}
			else if (index_level == 1 || index_level == 2 || index_level == 5) {
				guidetN_Black.startcreatBackPlane(index_level);
				setLabelAny(new Vector3(-150, 40, 0));
				yield break;
			}
		}
		else {
			// One ok cell: on index 1 the step also ends on any key. On index 15 step 1 the scene
			// hand starts with both ends on the same cell.
			if (plp_list[index_level][leadCount].oK_list[0].Length == 1) {
				if (index_level == 1) {
					isLeadingText = true;
				}
				else if (index_level == 15 && leadCount == 1) {
					ui_hand.gameObject.SetActive(false);
					tran_target = scene_hand;
					startMove(calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][0].x, (int)plp_list[index_level][leadCount].oK_list[0][0].y], 
					          calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][0].x, (int)plp_list[index_level][leadCount].oK_list[0][0].y], false);
				}
			}
			// Two ok cells: the scene hand swipes from the first cell's world position to the
			// second's.
			if (plp_list[index_level][leadCount].oK_list[0].Length == 2) {
				ui_hand.gameObject.SetActive(false);
				tran_target = scene_hand;
				startMove(calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][0].x, (int)plp_list[index_level][leadCount].oK_list[0][0].y], 
				          calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][1].x, (int)plp_list[index_level][leadCount].oK_list[0][1].y], false);
			}
		}
		
		//引导所有可以删除的猫咪
		for (int i = 0; i < calScore.calControl.M; ++i) {
			for (int j = calScore.calControl.start_N; j < calScore.calControl.N; ++j) {
				if (!calScore.calControl.isActives[i, j]) continue;
				if (!judgeIsOperation(i, j) && !judgeIsLight(i, j)) {
					calScore.calControl.pool.setLeadObs(calScore.calControl.elementPos[i, j] + new Vector3(0, 0, -3f));
				}
			}
		}		
		
		// Index 7 also covers cell [8,4] on step 0, and on step 1 starts findTarget after 0.3 s.
		if (index_level == 7) {
			if (leadCount == 0) {
				calScore.calControl.pool.setLeadObs(calScore.calControl.elementPos[8, 4] + new Vector3(0, 0, -3f));
			}
			else if (leadCount == 1) {
				yield return new WaitForSeconds(0.3f);
				calScore.calControl.findTarget.startMove();
			}
		}
	}
	
	private void changeShowType(bool isTexture) {
		bg.SetActive(isTexture);
		bg_2.SetActive(!isTexture);
	}
	
	/// <summary>
	/// Reparents the text panel to anchor index and applies the matching offset; index must be 0, 1
	/// or 2.
	/// </summary>
	private void setGuidetPos(int index) {
		g_guiadet.transform.parent = guidet_parent_top_c_b[index];
		g_guiadet.transform.localPosition = pos_top_center_bottom[index];
	}
	
	/// <summary>
	/// Fills picture slot index_show (0 to 2, the slots leadOneEnd hides) with tex_lead[index_tex]
	/// at the given size and local position.
	/// </summary>
	private void setTexture(int index_show, int index_tex, Vector2 dim, Vector3 pos_local) {
		tex_shows[index_show].SetDimensions((int)dim.x, (int)dim.y);
		tex_shows[index_show].mainTexture = tex_lead[index_tex];
		tex_shows[index_show].transform.localPosition = pos_local;
		tex_shows[index_show].gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Both ends are shifted by the same offset; for example, a cell at (1, 2, 0) gives (1.2, 1.55,
	/// -6). World mode starts with the open hand, local mode with the pressed one, and phase 0
	/// begins 0.1 s later.
	/// </summary>
	private void startMove(Vector3 pos1, Vector3 pos2, bool islcoal) {
		isLocal = islcoal;
		Vector3 offset = new Vector3(-0.2f, 0.45f, 6);
		pos_1 = pos1 - offset;
		pos_2 = pos2 - offset;
		if (!islcoal) {
			tran_target.transform.position = pos_1;
			tran_target.renderer.material.mainTexture = hand_textures[0];
		}
		else {
			tran_target.transform.localPosition = pos_1;
			tran_target.renderer.material.mainTexture = hand_textures[1];
		}
		frameCount = 0;
		time_TimeStart = Time.time + 0.1f;
		isMove = true;
	}
	
	/// <summary>
	/// A null array leaves its list empty, which setBlackBg and the judge methods read as no ok or
	/// no light cells. Only element 0 of each list is read.
	/// </summary>
	private ParameterLeadPlayer setParmeter(string text, Vector2[] ok, Vector2[] light) {
		ParameterLeadPlayer plp = new ParameterLeadPlayer();
		plp.text = text;
		if (ok != null) {
			plp.oK_list.Add(ok);
		}
		if (light != null) {
			plp.light_list.Add(light);
		}
		return plp;
	}
	
	/// <summary>
	/// True when (i, j) is one of the current step's ok cells; false past the last step or on a
	/// step without ok cells.
	/// </summary>
	public bool judgeIsOperation(int i, int j) {
		Vector2 istj = new Vector2(i, j);
		if (leadCount >= plp_list[index_level].Count) return false;
		
		if (plp_list[index_level][leadCount].oK_list.Count == 0) return false;
		Vector2[] ok = plp_list[index_level][leadCount].oK_list[0];
		int count = ok.Length;
		for (int x = 0; x < count; ++x) {
			if (ok[x] == istj) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The same test against the current step's light cells.
	/// </summary>
	public bool judgeIsLight(int i, int j) {
		Vector2 istj = new Vector2(i, j);
		if (leadCount >= plp_list[index_level].Count) return false;
		
		if (plp_list[index_level][leadCount].light_list.Count == 0) return false;
		Vector2[] lights = plp_list[index_level][leadCount].light_list[0];
		int count = lights.Length;
		for (int x = 0; x < count; ++x) {
			if (lights[x] == istj) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Maps a level number to its plp_list index, for example 2 to 2, 4 to 5, 10 to 7 and 8 to 15.
	/// Any level not listed, such as 5, returns 0.
	/// </summary>
	private int getLeadIndex(int level) {
		if (level < 4) return level;
		if (level == 4) return 5;
		if (level == 6) return 6;
		if (level == 10) return 7;
		if (level == 12) return 8;
		if (level == 15) return 9;
		if (level == 20) return 10;
		if (level == 22) return 11;
		if (level == 49) return 12;
		if (level == 94) return 13;
		if (level == 106) return 14;
		if (level == 8) {
			return 15;
		}
		return 0;
	}
	
	/// <summary>
	/// Sets index_level and reports whether the level's tutorial should run. It returns false if
	/// stored progress is at or above this level (the default of -1 skips nothing); otherwise it
	/// returns true only for the listed levels. For example, with 6 stored, level 10 gives true and
	/// level 4 gives false.
	/// </summary>
	public bool judgeIsGuidetNovice(int level) {
		GuidetNovice.isLeading = false;
		
		index_level = getLeadIndex(level);
		
		if (gdu.getInt(key_guidetN, -1) >= level) {
			return false;
		}
		
		// Holds the same levels that getLeadIndex maps.
		int[] levels = new int[]{0, 1, 2, 3, 4, 6, 10, 12, 15, 20, 22, 49, 94, 106, 8};
		for (int i = 0; i < levels.Length; ++i) {
			if (levels[i] == level) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Saves the current level as the last finished tutorial. Because judgeIsGuidetNovice compares
	/// with &gt;=, finishing level 10 also skips every tutorial level below it.
	/// </summary>
	public void guidetSuccessfull() {
		gdu.setInt(key_guidetN, calScore.calControl.level);
	}
	
}
