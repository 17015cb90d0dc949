/*
 * Controls one cell of a daily sign-in grid. Each cell takes its index from its GameObject name
 * and registers itself in mGoDa.myRewardInEveryDayCtrl. It places itself in a grid that runs back
 * and forth row by row, and marks whether its day has been claimed. canConnectMySever checks the
 * network and a 30-day window in PlayerPrefs before asking ConnectServer to sign in. getTheReward
 * takes a SignInfo, keeps the window start, restores or resets the month count, and grants the
 * items named in the cell's reward description. It then records today's date and refreshes the
 * shared menu UI.
 */
using UnityEngine;
using System.Collections;

public class RewardInEveryDayCtrl : MonoBehaviour {
		
		private int myID;
		public UIButton myButton;
		private string reward;
		
		public UISprite mySprite;
		public UISprite rewardSprite;
		public UISprite mySureSprite;
		public UISprite myArrow;
		
		public UITexture myLine;
		public UITexture myCat;
		
		public UILabel myLabel;
		public UILabel rewardDescription;
		
		public GameObject getMyRewardObjs;
		
		public UISprite rewardGetSprite_2;
		public UILabel rewardGetDescription_2;
		
		public UISprite tips_Reward_2;
		public UILabel tips_Reward_Label_2;
		public UISprite tips_Reward_1;
		public UILabel tips_Reward_Label_1;
		public GameObject tips_Reward_Objs;
		
		public UILabel failLabe;
		
		/// <summary>
		/// PlayerPrefs key for the window start: the decimal text of SignInfo.LastSignTimes,
		/// converted with AboutTimeParameter.getTicksJavaToCsharp whenever it is read as a date.
		/// </summary>
		public static string key_firstSginTime = "firstSginTime";
		
		private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
		private CalScore cSore = CalScore.GetInstance;
	
		
		void  Start () {
			failLabe.alpha=0;
		}
		
		/// <summary>
		/// With isMiss true, any pending hide is cancelled and a new one set 2 s out, so the latest
		/// message stays a full 2 s. With false, no hide is scheduled, but one still pending from
		/// an earlier message can hide the label.
		/// </summary>
		public void showFailLabe(string tip,bool isMiss){
			
			if(isMiss){
				CancelInvoke("falseFailLabel");
			}
			
			failLabe.alpha=1;
			failLabe.text = tip;
			
			if(isMiss){
				Invoke("falseFailLabel",2f);
			}
		}
		void falseFailLabel () {
			failLabe.alpha=0;
		}
		
		public void canConnectMySever () {
			
				// With no network, only the message is shown; no stored state is read or changed.
				if(Application.internetReachability == NetworkReachability.NotReachable){
					showFailLabe("请检查网络......", true);
					return;
				}
			
				// The 30-day check needs a stored window start. If the window has expired, the
				// view is reset and the method returns without calling the server.
				if(PlayerPrefs.HasKey(key_firstSginTime)){
					
					if(judgeIsRefreshSginUI(System.DateTime.Now.Ticks)){
							return;
					}
				}
			
				showFailLabe("请等待......",false);
				
				mGoDa.GloUICtrl.GetComponent<ConnectServer>().connectSign(this);	
		}
		
		private bool judgeIsRefreshSginUI (long theTime) {
				// A missing key reads as "0"; text that is not a number makes long.Parse throw.
				string lastTime = PlayerPrefs.GetString(key_firstSginTime,"0");
				long firstSignTime = long.Parse(lastTime);
					
				// theTime must already be in .NET ticks, while the stored value is converted here.
				// That is why getTheReward converts LastSignTimes before passing it.
				System.TimeSpan offsetSpan = new System.DateTime(theTime) 
					                             - new System.DateTime(AboutTimeParameter.getTicksJavaToCsharp(firstSignTime));
				double days = offsetSpan.TotalDays;
				Debug.Log("距离第一次签到已经有 ： "+(int)days+"天了！");
				// Only strictly more than 30 days resets. A first sign 31 days ago deletes the
				// window start and TimesOfTheMonth, rebuilds the button list and returns true.
				if(days>30){
					Debug.Log("距离第一次签到超过30天了！"+days);
					showFailLabe("刷新签到界面，请稍等......", true);
					
					PlayerPrefs.DeleteKey(key_firstSginTime);
					mGoDa.deleteKey("TimesOfTheMonth");
					mGoDa.UICtrl.setTheEveryDayUIButtonList();
					
					
					return true;
				}
				
				return false;
		}
					
		
		public	void  getTheReward( SignInfo signInfo ) {
					
				// First sign-in seen on this device: the server's last sign time becomes the
				// window start.
				if(!PlayerPrefs.HasKey(key_firstSginTime)){
					PlayerPrefs.SetString(key_firstSginTime,signInfo.LastSignTimes.ToString());
							
					int times = signInfo.TotalTimes30;

					// A server total other than 1 means earlier sign-ins already count. The local
					// month count is replaced with it and the buttons are rebuilt.
					if(times!=1){
						Debug.Log("还原数据！");
						
						mGoDa.setInt("TimesOfTheMonth",times);
						mGoDa.UICtrl.setTheEveryDayUIButtonList();
					}
					
				}else{
					
						
						// Expired window: it restarts at this sign time, and after 0.5 s the same
						// SignInfo is replayed through the cell registered as 0. On that pass the
						// stored start equals LastSignTimes, the check finds 0 days, and the grant
						// goes ahead.
						if(judgeIsRefreshSginUI(AboutTimeParameter.getTicksJavaToCsharp(signInfo.LastSignTimes))){
								PlayerPrefs.SetString(key_firstSginTime,signInfo.LastSignTimes.ToString());
								StartCoroutine(refreshRewardEveryDay(0.5F, signInfo));		
								return ;
						}
					
						if(signInfo.TotalTimes30 == 30){
							Debug.Log("刷新界面！");
						}
				}
			
				falseFailLabel();
			
				// Each item is matched by substring, so one description naming several items
				// grants each of them. Tool and energy amounts come from rewardNums, coins from
				// rewardNums2.
				if(mGoDa.RewardOfEveryDay[myID].rewardDescrition.Contains("shuaxin")){
						mGoDa.changeIntData(KeyType.TOOLS_SHUAXIN ,mGoDa.RewardOfEveryDay[myID].rewardNums);				
						UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN),mGoDa.RewardOfEveryDay[myID].rewardNums);
				}
				
				if(mGoDa.RewardOfEveryDay[myID].rewardDescrition.Contains("chuizi")){
						mGoDa.changeIntData(KeyType.TOOLS_CHUIZI ,mGoDa.RewardOfEveryDay[myID].rewardNums);
						UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI),mGoDa.RewardOfEveryDay[myID].rewardNums);
				}
				
				if(mGoDa.RewardOfEveryDay[myID].rewardDescrition.Contains("hengshu")){
						mGoDa.changeIntData(KeyType.TOOLS_HENGSHU ,mGoDa.RewardOfEveryDay[myID].rewardNums);
						UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU),mGoDa.RewardOfEveryDay[myID].rewardNums);
				}
				
				if(mGoDa.RewardOfEveryDay[myID].rewardDescrition.Contains("jiaohuan")){
						mGoDa.changeIntData(KeyType.TOOLS_JIAOHUAN ,mGoDa.RewardOfEveryDay[myID].rewardNums);
						UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN),mGoDa.RewardOfEveryDay[myID].rewardNums);
				}
				
				if(mGoDa.RewardOfEveryDay[myID].rewardDescrition.Contains("money")){
						// The coin event is logged with the balance read before this grant is
						// added.
						UmengStatistics.sendCoin("签到奖励获得喵币："+mGoDa.RewardOfEveryDay[myID].rewardNums2,
						                         	mGoDa.RewardOfEveryDay[myID].rewardNums2,mGoDa.pullIntData(KeyType.MONEY));
						mGoDa.changeIntData(KeyType.MONEY ,mGoDa.RewardOfEveryDay[myID].rewardNums2);
				}
				
				if(mGoDa.RewardOfEveryDay[myID].rewardDescrition.Contains("energy")){
						mGoDa.changeIntData(KeyType.ENERGY ,mGoDa.RewardOfEveryDay[myID].rewardNums);
				
						DontDestroyObj.ddo.toCheckInternetTime();
				
						// Energy is reported in units of 5 using integer division: 10 gives 2, 7
						// gives 1.
						UmengStatistics.getTools(UmengStatistics.tools_TiLi_5,mGoDa.RewardOfEveryDay[myID].rewardNums/5);
				}
				
				if(mGoDa.RewardOfEveryDay[myID].rewardDescrition.Contains("wuxiao")){
						mGoDa.changeIntData(KeyType.TOOLS_JEWEL ,mGoDa.RewardOfEveryDay[myID].rewardNums);
						UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JEWEL),mGoDa.RewardOfEveryDay[myID].rewardNums);
				}
				
				// The month count becomes index + 1, so claiming cell 4 makes
				// setInformationOfReward tick cells 0 to 4.
				mGoDa.setInt("TimesOfTheMonth",(myID+1));
				
				mGoDa.setString(MenuUICtrl.hadSignToday, System.DateTime.Now.ToString("yyyy-MM-dd"));
				
				// The second icon's sprite comes from entry 0, while its count comes from this
				// cell's entry.
				rewardGetSprite_2.spriteName = mGoDa.RewardOfEveryDay[0].rewardNameOfSprite2;
				rewardGetDescription_2.text ="x"+mGoDa.RewardOfEveryDay[myID].rewardNums2;
				
				// With a first reward, both icons show and the second moves 35 to the right.
				// Without one, only the second shows, centered, sized with 80 instead of 65.
				if(mGoDa.RewardOfEveryDay[myID].rewardNums > 0	){
						rewardSprite.gameObject.SetActive(true);
						rewardGetSprite_2.transform.localPosition =new Vector3(35,0,0);
						mGoDa.changeTheSpriteSize(rewardGetSprite_2,1,65);
				
						rewardSprite.spriteName = mGoDa.RewardOfEveryDay[myID].rewardNameOfSprite;
						mGoDa.changeTheSpriteSize(rewardSprite,1,65);
			
						rewardDescription.text ="x"+mGoDa.RewardOfEveryDay[myID].rewardNums;
						
				}else{
						rewardGetSprite_2.transform.localPosition =new Vector3(0,0,0);
						mGoDa.changeTheSpriteSize(rewardGetSprite_2,1,80);
						rewardSprite.gameObject.SetActive(false);
				}
			
				getMyRewardObjs.SetActive(true);
				
				mGoDa.UICtrl.showTheUIData();	
				
				mGoDa.UICtrl.nameOfGetEveryReard.text =CSVDataInfo.GetInstance.TextInfosLanguage[80];				
				mGoDa.UICtrl.setTheEveryDayUIButtonList();	
				
				mySureSprite.alpha =1f;
		}
		
		private IEnumerator refreshRewardEveryDay ( float time, SignInfo signInfo) {
			 //刷新每日签到按钮状态
			 	yield return new WaitForSeconds(time);
				mGoDa.myRewardInEveryDayCtrl[0].getTheReward(signInfo);
		}
		
		public void closeTheObjs () {
				getMyRewardObjs.SetActive(false);
			//点击关闭后，避免每天签到再弹出一次。
				mGoDa.UICtrl.closeTheEveryDayNow();
		}
		
		/// <summary>
		/// Needs a numeric GameObject name: "7" gives index 7, and anything else makes int.Parse
		/// throw.
		/// </summary>
		public void setInformationOfReward () {
			
				myID = int.Parse(name);
			
				// The first cell with a given index is the one kept; a later duplicate is not
				// registered.
				if(!mGoDa.myRewardInEveryDayCtrl.ContainsKey(myID)){
						mGoDa.myRewardInEveryDayCtrl.Add(myID,this);
				}
				
				mGoDa.TimesOfTheMonth = mGoDa.getInt("TimesOfTheMonth",0);
			
				if(myID == mGoDa.RewardOfEveryDay.Count-1){
						myArrow.gameObject.SetActive(false);
				}
			
				// The cell whose index equals the month count is the next to claim. It shows the
				// line and takes the cat as its child at its center.
				if(myID != mGoDa.TimesOfTheMonth){
						myLine.gameObject.SetActive(false);
				}else{		
						myLine.gameObject.SetActive(true);
						myCat.transform.parent = transform;
						myCat.transform.localPosition = new Vector3(0,0,0);
				}

				// Cells below the month count are already claimed and show the tick.
				if(myID < mGoDa.TimesOfTheMonth){
					mySureSprite.alpha=1;
				}else{
					mySureSprite.alpha =0;
				}
			
				myButton.normalSprite = mGoDa.RewardOfEveryDay[myID].rewardNameOfSprite2;
				
				if(mySprite.spriteName.Contains("jiangli_liwu")){
						mGoDa.changeTheSpriteSize(mySprite,0,64);
				}else{
						mGoDa.changeTheSpriteSize(mySprite,0,48);
				}
				
				myButton.enabled=true;
				
				setMyPos();
		}
		
		private void setMyPos () {
			
				// Five cells per row, 93 apart, with rows 82 apart. -myID/5 truncates toward zero,
				// so index 7 is in row y = -1.
				int x = myID%5;
				int y = -myID/5;
			
				
				// Mathf.Pow(-1, y) is 1 on even rows and -1 on odd ones, so the y component is 0
				// or -360. The quaternion is assigned raw, not built from Euler angles.
				myArrow.transform.localRotation = new Quaternion(0f,-180f+180f*Mathf.Pow(-1,y),0f,1f);
			
				// Odd rows run right to left: index 7 (x 2) sits at (186, -82) with its arrow at
				// -45, while index 2 sits at (186, 0) with its arrow at +45.
				if(y ==-1 || y== -3 || y ==-5 ){
						transform.localPosition =new Vector3((4-x)*93 , y*82,0);
					
						// The fifth cell of a row hides its arrow, since the next cell is in the
						// row below.
						if(x == 4){
								myArrow.gameObject.SetActive(false);
						}else{
								myArrow.transform.localPosition = new Vector3(-45, 0,0);
						}
				}else{
						transform.localPosition =new Vector3(x*93,y*82,0);

						if(x == 4){
								myArrow.gameObject.SetActive(false);
						}else{
								myArrow.transform.localPosition = new Vector3(45, 0,0);
						}
				}
		}
		
		/// <summary>
		/// Fills the hover tip with the same icon layout as the claim popup, using 32 and 0 offsets
		/// instead of 35 and 0.
		/// </summary>
		public void showTheRewardsGoods () {
				
				tips_Reward_Objs.SetActive(true);
			
				if(mGoDa.RewardOfEveryDay[myID].rewardNums> 0	){
						tips_Reward_2.transform.localPosition =new Vector3(32,32,0);
						tips_Reward_1.gameObject.SetActive(true);
						
						tips_Reward_1.spriteName = mGoDa.RewardOfEveryDay[myID].rewardNameOfSprite;
						mGoDa.changeTheSpriteSize(tips_Reward_1,1,65);
			
						tips_Reward_Label_1.text = "x"+mGoDa.RewardOfEveryDay[myID].rewardNums;
			
				}else{
						tips_Reward_1.gameObject.SetActive(false);
						tips_Reward_2.transform.localPosition =new Vector3(0,32,0);
				}
			
				tips_Reward_2.spriteName = mGoDa.RewardOfEveryDay[0].rewardNameOfSprite2;
				mGoDa.changeTheSpriteSize(tips_Reward_2,1,65);
				tips_Reward_Label_2.text ="x"+mGoDa.RewardOfEveryDay[myID].rewardNums2;
		}
		
		public void closeTheRewardsGoods(){
				tips_Reward_Objs.SetActive(false);
		}
}
