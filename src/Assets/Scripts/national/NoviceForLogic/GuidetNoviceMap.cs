/*
 * Drives the map-screen novice guide. On Awake, init picks one flow (LeadType) from persisted keys
 * and the "MaxLevel" value, and fills handPos with one entry per step. The lead coroutine then
 * shows one step per call, using index_count, with a hand, a speech bubble and the dark mask from
 * GuidetNoviceBlack. When index_count reaches handPos.Length, lead writes the flow's completion
 * key instead. Steps advance through the public lead* methods, through key presses in Update, and
 * through breakOut/skip. breakOut makes Update rerun init later.
 */
using UnityEngine;
using System.Collections;

public class GuidetNoviceMap : MonoBehaviour 
{
	/// <summary>
	/// Persisted keys; their stored values record progress. For key_level_15, 2 means finished and
	/// 1 or 3 mean in progress.
	/// </summary>
	public static string key_firstEnterMap = "EnterMapFirst";
	public static string key_firstEnterMap2 = "EnterMapFirst2";
	public static string key_firstEnterMap3 = "EnterMapFirst3";
	public static string key_level_15 = "key_level_15";

	public static GuidetNoviceMap gNM; 

	/// <summary>
	/// 透明遮罩层 : 引导期间将不让点击地图 
	/// </summary>
	public GameObject transparentCollider;

	/// <summary>
	/// 引导的时候的背景组件
	/// </summary>
	public GuidetNoviceBlack gnb;
	public UIScrollView uisView;
	public enum LeadType
	{
		NULL,
		START, 
		TASK, 
		SGIN, 
		LEVEL_15, 
	}
	public LeadType lt = LeadType.START;

	/// <summary>
	/// 0 : hand;
	/// 1 : hand_scene;
	/// </summary>
	public Transform[] guidetGParents;
	public Transform[] shopGuidetParents;

	/// <summary>
	/// 引导的手
	/// </summary>
	public GameObject handG;
	public GameObject handG_Scene;

	/// <summary>
	/// 引导的时候分享的上方的可爱分享界面  
	/// </summary>
	public GameObject guidetG;

	public UILabel showLabel;
	public Transform levelOne;

	/// <summary>
	/// Step table for the current flow; its length is the number of visible steps. For example,
	/// START has three, so the fourth lead call completes it.
	/// </summary>
	Vector3[] handPos;

	GlobeData_UI gdu = GlobeData_UI.GetInstance;

	/// <summary>
	/// Index of the next step lead will show; it only increases, by one per shown step.
	/// </summary>
	int index_count;
	
	bool isCheck;
	/// <summary>
	/// Set by breakOut; Update clears it and reruns init once gdu.CameraStopNums is zero.
	/// </summary>
	bool isBreakOut;
	/// <summary>
	/// Set only by the TASK flow, so there any key press advances a step.
	/// </summary>
	bool isCorssThreeLevel;

	void Awake()
	{
		gNM = this;
		init();
	}
	
	void Update()
	{
		if (Input.anyKeyDown) 
		{
			if (isCorssThreeLevel && !isWaiting) 
			{
				StartCoroutine (lead ());
			}
			// Resuming LEVEL_15 at step 4 waits 0.2 s before lead. isDelay makes a burst of
			// presses schedule only one call.
			if(lt == LeadType.LEVEL_15 && index_count == 4)
			{
				if(isDelay)
				{
					return;
				}
				Invoke("delayLead",0.2f);
				isDelay = true;
			}
		}
		
		// Rerunning init resets index_count to 0, so an interrupted flow restarts from its first
		// step. LEVEL_15 is excluded.
		if(isBreakOut && gdu.CameraStopNums == 0 && lt != LeadType.LEVEL_15)
		{
			isBreakOut = false;
			init();
		}
	}

	void init()
	{
		index_count = 0;

		// START only on a first run, when neither the START key nor "MaxLevel" exists; it then
		// begins at step 0 at once.
		if(!gdu.hasKey(key_firstEnterMap) && !gdu.hasKey("MaxLevel"))
		{
			handPos = new Vector3[]{
				new Vector3(0f, 0f, 0f),
				new Vector3(-100f, 18f, 0f),
				new Vector3(35f, -280f, 0f)
			};
			isCheck = true;
			lt = LeadType.START;
			StartCoroutine(lead());
		}
		else if(gdu.getInt("MaxLevel",1) == 5 && !gdu.hasKey(key_firstEnterMap2))
		{
			Debug.Log ("lead ----------- 6");
			handPos = new Vector3[]{
				new Vector3(0f, -210f, 0f)
			};
			isCorssThreeLevel = true;
			isCheck = true;
			lt = LeadType.TASK;
			StartCoroutine(lead());
		}
		else if(gdu.getInt("MaxLevel",1) == 6 && !gdu.hasKey(key_firstEnterMap3))
		{
			Debug.Log ("lead ---------  7");
			handPos = new Vector3[]{
				new Vector3(42f, -300f, 0f)
			};

			gdu.setInt(key_firstEnterMap3,2);
			gdu.UICtrl.callTheEveryDayReward();

			isCheck = true;
			lt = LeadType.SGIN;
			StartCoroutine(lead());
		}
		else if(gdu.getInt("MaxLevel",1) == 9)
		{
			if(!gdu.hasKey(key_level_15))
			{
				lt = LeadType.LEVEL_15;
				handPos = new Vector3[]{
					new Vector3(0f, -40f,-1f),
					new Vector3(173f, -290f,-1f),
					new Vector3(40f, -200f,-1f),
					new Vector3(0f, 0f,-1f)
				};
				isCheck = true;
			}
			else if(gdu.getInt(key_level_15,0) != 2)
			{
				lt = LeadType.LEVEL_15;
				index_count = 4;
				handPos = new Vector3[]{
					new Vector3(0f, -40f,-1f),
					new Vector3(173f, -290f,-1f),
					new Vector3(40f, -200f,-1f),
					new Vector3(0f, 0f,-1f)
				};
				isCheck = true;

				StartCoroutine(lead());
			}
		}

		// With no flow chosen, the component disables itself, which stops Update.
		if(!isCheck)
		{
			Debug.Log ("None leading");
			enabled = false;
		}
	}

	void delayLead()
	{
		// A skip during the 0.2 s wait cancels the scheduled step.
		if(isSkip)
		{
			isDelay = false;
			return;
		}
		StartCoroutine(lead());
		isDelay = false;
	}

	public GameObject everyDayButton;

	/// <summary>
	/// 每日奖励判断:
	/// isOpenSign 为true 的时候,打开每天第一次会出来的每日奖励
	/// </summary>
	/// <returns><c>true</c>, if is open sign was judgeed, <c>false</c> otherwise.</returns>
	public bool judgeIsOpenSign()
	{
		// Stores 3 in the SGIN key whenever it returns true, so later leadSgin calls return at
		// once.
		if(gdu.hasKey(key_firstEnterMap3) || gdu.getInt("MaxLevel",1) > 6)
		{
			gdu.setInt(key_firstEnterMap3,3);

			return true;
		}
		return false;
	}

	/// <summary>
	/// Hides every guide element and re-enables map scrolling. lead calls it before each step so
	/// only the new step's elements stay visible.
	/// </summary>
	public void setUnActiveStart()
	{
		guidetG.SetActive(false);
		handG.SetActive(false);
		handG_Scene.SetActive(false);

		gnb.gameObject.SetActive(false);
		uisView.enabled = true;

		transparentCollider.SetActive(false);

		labelAny.gameObject.SetActive(false);
		if(TextureToolsExplain != null)
		{
			TextureToolsExplain.SetActive(false);
		}
	}

	public void leadStart()
	{
		if (gdu.hasKey (key_firstEnterMap) || gdu.hasKey ("MaxLevel")) 
		{
			return;
		}

		if(!isCheck || isBreakOut)
		{
			return;
		}

		StartCoroutine(lead());
	}

	public void leadSgin()
	{
		if(gdu.getInt(key_firstEnterMap3,0) == 3)
		{
			return;
		}

		if(!isCheck)
		{
			return;
		}

		StartCoroutine(lead());
	}

	public void leadShopFirst()
	{
		if (!gdu.hasKey (key_level_15)) 
		{
			StartCoroutine (lead ());
		}
	}

	/// <summary>
	/// When LEVEL_15 was never set up here and MaxLevel is not 9, the flow starts at step 1
	/// (skipping step 0), stores 3 and re-enables Update. Otherwise it continues only while
	/// judgeIsLeadShop allows.
	/// </summary>
	public void leadShop()
	{
		if(!gdu.hasKey(key_level_15) && gdu.getInt("MaxLevel",1) != 9)
		{
			gdu.setInt(key_level_15,3);
			lt = LeadType.LEVEL_15;
			handPos = new Vector3[]{
				new Vector3(0f, -40f,-1f),
				new Vector3(173f, -300f,-1f),
				new Vector3(40f, -200f,-1f),
				new Vector3(0f, 0f,-1f)
			};
			isCheck = true;
			index_count = 1;
			enabled = true;
		}
		else
		{
			if(!judgeIsLeadShop())
			{
				return;
			}
		}

		StartCoroutine(lead());
	}

	bool isFree;
	/// <summary>
	/// isFree and isSure limit these steps to one call per component instance.
	/// </summary>
	public void leadShopFree()
	{
		if(isFree || !judgeIsLeadShop())
		{
			return;
		}
		isFree = true;
		StartCoroutine(lead());
	}
	
	bool isSure;
	public void leadShopSure()
	{
		if(isSure || !judgeIsLeadShop())
		{
			return;
		}
		isSure = true;
		
		setUnActiveStart();
		
		// Unlike the other steps, this one places the hand in world space beside topRight without
		// calling lead, so index_count is unchanged.
		handG.transform.position = topRight.position + new Vector3(-0.08f,-0.2f,-0.1f);
		handG.SetActive(true);		
	}

	/// <summary>
	/// False once LEVEL_15 is stored as finished (2), or when the active flow is not LEVEL_15.
	/// </summary>
	private bool judgeIsLeadShop()
	{
		if(gdu.hasKey(key_level_15) && gdu.getInt(key_level_15,0) == 2)
		{
			return false;
		}
		
		if(!isCheck || lt != LeadType.LEVEL_15)
		{
			return false;
		}
		return true;
	}
	public GameObject TextureToolsExplain;
	public Transform topRight;
	bool isSkip;
	bool isWaiting;
	bool isDelay;
	public UILabel labelAny;

	/// <summary>
	/// isBreak is true when index_count &gt;= handPos.Length; it writes the completion key instead
	/// of showing a step. The one-frame yield after hiding lets the hidden state take effect before
	/// the new step is shown. index_count only advances when a step is shown.
	/// </summary>
	public IEnumerator lead()
	{
		Debug.Log ("index ; " + index_count);
		if(handPos == null)
		{
			yield break;
		}

		bool isBreak = false;
		if(handPos.Length <= index_count)
		{
			isBreak = true;
		}

		setUnActiveStart();

		yield return null;

		if(lt == LeadType.START)
		{
			if(isBreak)
			{
				gdu.setInt(key_firstEnterMap,1);
				yield break;
			}

			if(index_count == 1)
			{
				yield return new WaitForSeconds(0.5f);
			}
			if(index_count == 0)
			{
				handG_Scene.transform.localPosition = handPos[index_count];
				handG_Scene.transform.localScale = Vector3.one * 1.2f;
				
				handG_Scene.SetActive(true);
			}
			else if(index_count == 1)
			{
				// Step 1 puts the scene hand at the levelOne button's world position plus an
				// offset.
				handG_Scene.transform.position = levelOne.transform.position + new Vector3(10f,-30f,-1f);
				handG_Scene.transform.localScale = Vector3.one * 0.5f;

				handG_Scene.SetActive(true);
			}
			else
			{
				// The offset moves the hand when the screen aspect differs from 9:16; see
				// getOffset.
				handG.transform.localPosition = handPos[index_count] + getOffset(new Vector3(0f, -200f, 0f),Screen.width,Screen.height,9f,16f);
				handG.SetActive(true);
			}
		}
		else if(lt == LeadType.TASK)
		{
			// TASK completion also triggers the seven-day task button and ends guiding on this
			// map.
			if(isBreak)
			{
				gdu.setInt(key_firstEnterMap2,2);
				gdu.UICtrl.callSevenDayTaskButton();
				isCheck = false;
				enabled = false;
				yield break;
			}

			if(index_count == 0)
			{
				showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[45];
				setBlack();
				gnb.transform.parent = transform;
			}
			
			guidetG.transform.localPosition = handPos[index_count];
			guidetG.SetActive(true);
		}
		else if(lt == LeadType.SGIN)
		{
			if(isBreak)
			{
				gdu.setInt(key_firstEnterMap3,3);
				yield break;
			}
			
			handG.transform.localPosition = handPos[index_count] + getOffset(new Vector3(0f, -200f, 0f),Screen.width,Screen.height,9f,16f);
			handG.SetActive(true);
		}
		else if(lt == LeadType.LEVEL_15)
		{
			// Without "MaxLevel" the component shuts down. Otherwise lt becomes NULL, which stops
			// the LEVEL_15 checks in Update and judgeIsLeadShop.
			if(isBreak)
			{
				gdu.setInt(key_level_15,2);
				if(!gdu.hasKey("MaxLevel"))
				{
					isCheck = false;
					enabled = false;
				}
				else
				{
					lt = LeadType.NULL;
				}
				yield break;
			}
			
			if(index_count == 0)
			{
				transparentCollider.SetActive(false);
				// Step 0 first stores 1 and then 3 below, so after step 0 the saved value is 3 and
				// init treats the flow as resumable.
				gdu.setInt(key_level_15,1);
			} 
			if(index_count == 0)
			{
				guidetG.transform.parent = guidetGParents[1].transform;
				handG.transform.parent = shopGuidetParents[0].transform;
				gnb.transform.parent = shopGuidetParents[0].transform;
				gnb.transform.localPosition = new Vector3(0f,3f,0f);
				
				
				
				// Frames the first shop target: a 1536-wide mask with the gap between the up and
				// down panels.
				gnb.showBlack(new Vector3[]{new Vector3(0f, 69f,-1f),new Vector3(0f,-101f, 0f),new Vector3(-75f, 5f, 0f),new Vector3(75f,-16f, 0f)},
				              new Vector2[]{new Vector2(1536f, 1000f),new Vector2(1536f, 1536f),new Vector2(1536f, 144f), new Vector2(1536f, 170f)});
				
				gdu.setInt(key_level_15,3);
			}
			else if(index_count == 1)
			{
				guidetG.transform.parent = guidetGParents[0].transform;
				handG.transform.parent = transform;
				
				gnb.transform.parent = shopGuidetParents[1].transform;
				gnb.transform.localPosition = Vector3.zero;
				
				gnb.showBlack(new Vector3[]{new Vector3(0f, -46f, -1f),new Vector3(0f, -310f, 0f),new Vector3(16f, -178f, 0f),new Vector3(235f, -178f, 0f)},
				              new Vector2[]{new Vector2(1536f, 1536f),new Vector2(1536f, 1536f),new Vector2(1536f, 264f), new Vector2(1536f, 264f)});
				
				uisView.enabled = false;
			}
			else if(index_count == 2)
			{
				guidetG.transform.parent = guidetGParents[0].transform;
				handG.transform.parent = transform;
			}
			
			if(index_count <= 1)
			{
				// Step 0 shows text 83 and step 1 shows text 84.
				showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[83 + index_count];
			}
			else if(index_count == 3)
			{
				showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[85];
				setBlack();
			}	
			
			// Step 3 shows the tools explanation texture instead of the hand.
			if(index_count != 3)
			{
				handG.transform.localPosition = handPos[index_count];
				handG.SetActive(true);
			}
			else if(TextureToolsExplain != null)
			{
				TextureToolsExplain.SetActive(true);
			}
			
			// The speech bubble appears only on steps 0 and 1.
			if(index_count != 2 && index_count != 3)
			{
				guidetG.transform.localPosition = new Vector3(0f,-210f,0f);
				guidetG.SetActive(true);
			}
		}

		index_count ++;
	}

	void setBlack()
	{
		gnb.transform.parent = shopGuidetParents[0].transform;
		gnb.transform.localPosition = Vector3.zero;
		
		// Fixed mask layout parented at shopGuidetParents[0]. Used by the TASK step and LEVEL_15
		// step 3 together with the larger labelAny text.
		gnb.showBlack(new Vector3[]{new Vector3(0f, -1000f, -1f),new Vector3(0f,-2000f, 0f),new Vector3(235f, -2000f, 0f),new Vector3(235f,-2000f, 0f)},
		              new Vector2[]{new Vector2(1536f, 1536f),new Vector2(1536f, 1536f),new Vector2(1536f, 264f), new Vector2(1536f, 264f)});

		setLabelAny ();
	}

	void setLabelAny()
	{
		labelAny.text = CSVDataInfo.GetInstance.TextInfosLanguage[87];
		labelAny.transform.localScale = Vector3.one * 2f;
		labelAny.transform.localPosition = new Vector3(-150f,100f,0f);
		labelAny.gameObject.SetActive(true);
	}

	/// <summary>
	/// Stores the current flow's completion value, so init will not restart it. isSkip also cancels
	/// a pending delayLead. Guiding stops for good only when "MaxLevel" exists.
	/// </summary>
	public void skip()
	{
		setUnActiveStart();

		isSkip = true;
		
		if(lt == LeadType.START)
		{
			gdu.setInt(key_firstEnterMap,1);
		}
		else if(lt == LeadType.TASK)
		{
			gdu.setInt(key_firstEnterMap2,2);
		}
		else if(lt == LeadType.SGIN)
		{
			gdu.setInt(key_firstEnterMap3,3);
		}
		else if(lt == LeadType.LEVEL_15)
		{
			gdu.UICtrl.cancleTheGuideOfShopPurchse();
			gdu.setInt(key_level_15,2);
			
			lt = LeadType.NULL;
		}
		
		if(gdu.hasKey("MaxLevel"))
		{
			isCheck = false;
			enabled = false;
		}
	}

	/// <summary>
	/// Ignored during LEVEL_15. The TASK flow simply stops accepting steps. Other flows hide the
	/// hand and bubble and wait for Update to rerun init.
	/// </summary>
	public void breakOut()
	{
		if(!isCheck || lt == LeadType.LEVEL_15)
		{
			return;
		}

		guidetG.SetActive(false);
		handG.SetActive(false);
		handG_Scene.SetActive(false);

		if(isCorssThreeLevel)
		{
			isCheck = false;
			return;
		}
		isBreakOut = true;
	}
	
	/// <summary>
	/// Scales offset by (screen aspect ÷ reference aspect − 1). At 1080x1920 this is 0. At
	/// 1080x2160 it is 0.5/0.5625 − 1 ≈ −0.111, so (0,−200,0) becomes about (0,22.2,0).
	/// </summary>
	Vector3 getOffset(Vector3 offset,float w,float h,float sw,float sh)
	{
		return offset * ((w / h) / (sw / sh) - 1);
	}
}
