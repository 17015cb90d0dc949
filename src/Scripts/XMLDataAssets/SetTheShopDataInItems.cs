/*
 * Drives one list entry in the shop, gift-box, top-up and seven-day task panels; the entry's
 * GameObject name is parsed as an integer and used as its row in the matching data list held by
 * GlobeData_UI. One of the setItemsData overloads, or setMyWeekTask, fills the entry's sprites and
 * labels and places it in its grid; the shop and top-up overloads also register the entry in
 * GlobeData_UI collections. Purchases go through purchMyGoods, which spends coins and adds tool
 * counts for shop and box rows, or sends a pay request for top-up rows and credits coins later in
 * getPayNow. Task rows need setMyWeekTask before init, because init reads the index and isDone
 * values it sets; askSeverToday and succeed then claim and grant the rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetTheShopDataInItems : MonoBehaviour {
		/// <summary>
		/// Row of this entry in the data lists, parsed from the GameObject name by the setItemsData
		/// overloads, setMyWeekTask and the purch*Goods handlers. showMyGoodsGet and the week-task
		/// methods also read it, so it must be set before they run.
		/// </summary>
		private int index ;
		//购买按钮图片
		public UISprite myGoods;
		public UISprite myMoney;
		//物品名称说明
		public UILabel numDescription;
		/// <summary>
		/// Filled by canShowTheFirstCashTips with a copy of the description text.
		/// </summary>
		public UILabel doubelOnFirstNumCash;
		public UILabel label_TipsWhenCanNotGet;
		//价格
		public UILabel numPrice ;
		//表示道具价格的动画（星光）
		public eff_qipao myEff_Qipao;

		public GameObject firstCashTips;
		public GameObject goodsAllObjs;
		public GameObject goosAllGet;
		//对于是否购买的界面
		public GameObject sureToPurch;

		//在购买成功后
		public GameObject getGoodsObjs;
		//折扣
		public GameObject discountObjs_0;
		public GameObject discount_1;
		public UISprite myGoodsSure;
		public UISprite myMoneySure;
		public UISprite myGetGoodsSprite;

		public UILabel numDescriptionSure;
		public UILabel numPriceSure;
		public UILabel myGetDescription;

		public UILabel nameDiscount;
		public UILabel oldPrice;
		public UILabel discountLabel;

		/// <summary>
		/// Which list the pending confirmation belongs to; purchDealOrNot sets it and
		/// surePurchButton dispatches on it. It stays Null until the first purchDealOrNot, so a
		/// confirm press before that does nothing.
		/// </summary>
		private GoodsTypes goodTypes;
		/// <summary>
		/// Row given to the latest purchDealOrNot call; it can differ from index because
		/// purchDealOrNot takes the row as an argument.
		/// </summary>
		private int dex;

		public UILabel numOfDayIndex;
		public UILabel lableOfTimeLast;

		public UIButton myButtonGetReward;
		public GameObject myLock;
		public GameObject myKouZi;
		public GameObject myLock_Lock;
		public UITexture myBack;
		public UISprite goods_1;
		public UISprite goods_2;

		public UISprite hadGet_0;
		public UISprite hadGet_1;
        public UISprite hadGet_2;
        public UISprite goodGet_0;
        public UISprite goodGet_1;
        public UISprite goodGet_2;

        public UILabel[] numLabel = new UILabel[3];
        public UILabel[] myGetDescriptionOfWeek = new UILabel[3];

		public UISprite[] myGood = new UISprite[5];
		public UILabel[] myLabelOfNums = new UILabel[6];
		/// <summary>
		/// True when a past task row's task number is below CalScore.MaxLevel. setMyWeekTask
		/// computes it only for rows before today, and it gates claiming in init and askSeverToday.
		/// </summary>
		bool isDone = false;
		/// <summary>
		/// Day index passed to setMyWeekTask; closeTheShowOfWeekRewardsGet compares it with 7.
		/// </summary>
		int lastDay = 0;

		/// <summary>
		/// Singletons captured once at field initialisation; every purchase and grant reads and
		/// writes coin and tool counts through mGoDa.
		/// </summary>
		private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
		private CalScore calSco = CalScore.GetInstance;
		private CSVDataInfo chinese = CSVDataInfo.GetInstance;
		public GameObject button;

		/// <summary>
		/// Kind of item awaiting confirmation; Null means purchDealOrNot has not been called yet.
		/// </summary>
		enum GoodsTypes
    {
            Null = 0,Shop, Box,Cash
    };

		/// <summary>
		/// Registers this entry in mySetShopDataLists under its index, and skips when the index is
		/// already present, so a second setItemsData for the same row keeps the first registration.
		/// </summary>
		void setTheListsOfThisItems(){
				if (!mGoDa.mySetShopDataLists.ContainsKey (index)) {
						mGoDa.mySetShopDataLists.Add (index,this);
				} else {
						return;
				}
		}

		/// <summary>
		/// Fills a shop entry from myList[index], sizes its icon, sets the discount tips, places it
		/// in the two-column grid and registers it and its sparkle animation.
		/// </summary>
		public void setItemsData(List<DataOfShop> myList){
				index = int.Parse (name);
				myGoods.spriteName = myList [index].spriteName;
				myMoney.spriteName = myList [index].moneySpriteName;
				numDescription.text = myList [index].informationDescription;
				// Row 3 shows localized text 81 instead of its price while the string_FirsInShop
				// key is absent and key_level_15 (read with default 5) is 5 or 3; purchMyGoods
				// applies the same test to make that first buy free.
				if(index == 3 && !mGoDa.hasKey(GlobelUICtrl.string_FirsInShop))
                {
						if(mGoDa.getInt(GuidetNoviceMap.key_level_15,5) == 5 || mGoDa.getInt(GuidetNoviceMap.key_level_15,5) == 3)
                        {
								numPrice.text = chinese.TextInfosLanguage[81];
                        }
						else
						numPrice.text = myList[index].pricesNow;
                }
				else
						numPrice.text = myList[index].pricesNow;

				mGoDa.changeTheSpriteSize (myGoods,0,98);
				showTheDiscountTips (myList [index].pricesOld, myList [index].pricesDiscount);
				setMyPositionOfShop ();
				setTheListsOfThisItems ();
				mGoDa.myAnimationShop.Add (index, myEff_Qipao);
		}

		/// <summary>
		/// Fills a top-up entry. Unlike the shop overload, it calls MakePixelPerfect on the icon
		/// instead of changeTheSpriteSize and adds itself to mySetCashDataLists without a presence
		/// check.
		/// </summary>
		public void setItemsData(List<DataOfCash> myList){
				index = int.Parse (name);
				myGoods.spriteName = myList [index].spriteName;
				myMoney.spriteName = myList [index].moneySpriteName;
				myGoods.MakePixelPerfect ();
				numDescription.text = myList [index].informationDescription;
				numPrice.text = myList [index].pricesNow;
				showTheDiscountTips (myList [index].pricesOld, myList [index].pricesDiscount);
				setMyPositionOfCash ();
				mGoDa.mySetCashDataLists.Add (index,this);
				mGoDa.myAnimationCash.Add (index, myEff_Qipao);
				// Must run after numDescription is set, because the tip copies that text.
				canShowTheFirstCashTips ();
		}

		/// <summary>
		/// Fills a box entry whose icons come from setMyGoodsSprite. Unlike the other overloads, it
		/// neither repositions the entry nor registers it in a data collection; only its animation
		/// is added.
		/// </summary>
		public void setItemsData(List<DataOfBox> myList){
				index = int.Parse (name);
				setMyGoodsSprite (myList);
				myMoney.spriteName = myList [index].moneySpriteName;
				numDescription.text = myList [index].informationDescription;
				numPrice.text = myList [index].pricesNow;
				showTheDiscountTips (myList [index].pricesOld, myList [index].pricesDiscount);
				mGoDa.myAnimationBox.Add (index, myEff_Qipao);
		}

		/// <summary>
		/// Visible box contents in the order enegry, shuaxin, chuizi, hengshu, jiaohuan, wuxiao.
		/// setMyGoodsSprite appends to it without clearing, and this order decides each sprite's
		/// layout slot in setMyGoodsSizeNow.
		/// </summary>
		private List<UISprite> goodsAll = new List<UISprite>();
		/// <summary>
		/// goodsName is matched by substring, so one box name can switch on several icons. Each
		/// matched slot gets its own goods_N_Name sprite but the same informationDescription text.
		/// The wuxiao item reuses myGoods and label 5, so a box without wuxiao hides the main icon.
		/// </summary>
		public void setMyGoodsSprite(List<DataOfBox> myList){
				if (myList [index].goodsName.Contains ("enegry")) {
						myGood [0].gameObject.SetActive (true);
						goodsAll.Add(myGood[0]);
						myGood [0].spriteName = myList [index].goods_0_Name;
						mGoDa.changeTheSpriteSize(myGood[0],1,80);
						myLabelOfNums [0].text = myList [index].informationDescription;
				} else {
						myGood [0].gameObject.SetActive (false);
				}
				if (myList [index].goodsName.Contains ("shuaxin")) {
						myGood [1].gameObject.SetActive (true);
						goodsAll.Add(myGood[1]);
						myGood [1].spriteName = myList [index].goods_1_Name;
						mGoDa.changeTheSpriteSize(myGood[1],1,80);
						myLabelOfNums [1].text = myList [index].informationDescription;
				} else {
						myGood [1].gameObject.SetActive (false);
				}
				if (myList [index].goodsName.Contains ("chuizi")) {
						myGood [2].gameObject.SetActive (true);
						goodsAll.Add(myGood[2]);
						myGood [2].spriteName = myList [index].goods_2_Name;
						mGoDa.changeTheSpriteSize(myGood[2],1,80);
						myLabelOfNums [2].text = myList [index].informationDescription;
				} else {
						myGood [2].gameObject.SetActive (false);
				}
				
				if (myList [index].goodsName.Contains ("hengshu")) {
						myGood [3].gameObject.SetActive (true);
						goodsAll.Add(myGood[3]);
						myGood [3].spriteName = myList [index].goods_3_Name;
						mGoDa.changeTheSpriteSize(myGood[3],1,80);
						myLabelOfNums [3].text = myList [index].informationDescription;
				} else {
						myGood [3].gameObject.SetActive (false);
				}
				if (myList [index].goodsName.Contains ("jiaohuan")) {
						myGood [4].gameObject.SetActive (true);
						goodsAll.Add(myGood[4]);
						myGood [4].spriteName = myList [index].goods_4_Name;
						mGoDa.changeTheSpriteSize(myGood[4],1,80);
						myLabelOfNums [4].text = myList [index].informationDescription;
				} else {
						myGood [4].gameObject.SetActive (false);
				}
				if (myList [index].goodsName.Contains ("wuxiao")) {
						myGoods.gameObject.SetActive (true);
						goodsAll.Add(myGoods);
						myGoods.spriteName = myList [index].goods_5_Name;
						mGoDa.changeTheSpriteSize(myGoods,1,80);
						myLabelOfNums [5].text = myList [index].informationDescription;
				} else {
						myGoods.gameObject.SetActive (false);
				}
				setMyGoodsSizeNow ();
		}

		/// <summary>
		/// Scales every icon by changeNum / count, so more items take less room: 2 items give 1.0,
		/// 3 give 2.6/3 ≈ 0.87, 4 give 0.75, 5 give 0.7. Only 4 and 5 items also get fixed
		/// positions. A single item keeps the default 2.0 and is drawn at double size, and with no
		/// items the loop does nothing.
		/// </summary>
		void setMyGoodsSizeNow(){
				int mNum = goodsAll.Count;
				float changeNum = 2.0f;
				if (mNum == 2) {
						changeNum = 2.0f;
				} else if (mNum == 3) {
						changeNum = 2.6f;
				} else if (mNum == 4) {
						goodsAll [0].transform.localPosition = new Vector3 (-65,30,0);
						goodsAll [1].transform.localPosition = new Vector3 (0,60,0);
						goodsAll [2].transform.localPosition = new Vector3 (65,30,0);
						goodsAll [3].transform.localPosition = new Vector3 (0,-10,0);
						changeNum = 3.0f;
				} else if (mNum == 5) {
						changeNum = 3.5f;
						goodsAll [0].transform.localPosition = new Vector3 (-55,45,0);
						goodsAll [1].transform.localPosition = new Vector3 (0,65,0);
						goodsAll [2].transform.localPosition = new Vector3 (65,35,0);
						goodsAll [3].transform.localPosition = new Vector3 (-40,-20,0);
						goodsAll [4].transform.localPosition = new Vector3 (30,-20,0);
				}
				for (int i = 0; i < mNum; i++) {
						goodsAll[i].transform.localScale = new Vector3(changeNum / mNum,changeNum / mNum,1);
				}
		}

		/// <summary>
		/// Shows the first-top-up tip only while IsFirstCash is set, copying the entry's
		/// description into it.
		/// </summary>
		public void canShowTheFirstCashTips(){
				if (mGoDa.IsFirstCash) {
						firstCashTips.SetActive (true);
						doubelOnFirstNumCash.text = numDescription.text;
				} else
						firstCashTips.SetActive (false);				
		}

		/// <summary>
		/// An empty old price hides both discount objects. Any other value shows discount_1 with
		/// the discount text, and the old-price object is shown only when the value is not "0"; for
		/// "0", discountObjs_0 keeps whatever active state it already had.
		/// </summary>
		void showTheDiscountTips(string price_Old,string discount){
				nameDiscount.text = "原价：";
				if (price_Old == string.Empty) {
						discount_1.SetActive (false);
						discountObjs_0.SetActive (false);
				} else {
						discount_1.SetActive (true);
						discountLabel.text = discount;
						if (price_Old == "0") {
						} else {
								discountObjs_0.SetActive (true);
								oldPrice.text = price_Old;
						}
				}
		}

		//点击按钮，进行购买判断		
		public void purchShopGoods(){
				// Button handler that buys directly, without the confirmation panel, taking the
				// row from the GameObject name; the box and top-up handlers below follow the same
				// path.
				index = int.Parse(name);
				purchShop (index);
		}

		public void purchBoxGoods(){
				index = int.Parse(name);
				purchBox (index);
		}

		public void purchCashGoods(){
				index = int.Parse(name);
				purchCash (index);
		}

		/// <summary>
		/// Three-column layout: x = 80 + (index % 3) * 160 and y = -180 - (index / 3) * 300 with
		/// integer division, so index 4 lands at (240, -480). The ternary gives the same x for
		/// index &lt; 3. It also restarts the sparkle animation.
		/// </summary>
		void setMyPosition(){
				float num = index < 3 ? 80 + index * 160 : 80 + index % 3 * 160;
				transform.localPosition = new Vector3 (num,-180 + (index / 3) * -300,0);
				myEff_Qipao.CreatNewAnimation ();
		}

		/// <summary>
		/// Two-column layout for shop rows: index 3 gives x = 122 + 244 = 366 and y = 1 * -312.5 -
		/// 170 = -482.5. index / 2 is integer division, done before the float multiply.
		/// </summary>
		void setMyPositionOfShop(){
				float num = index < 2 ? 122 + index * 244 : 122 + (index % 2) * 244;
				transform.localPosition = new Vector3 (num, index / 2 * -312.5f - 170, 0);
				myEff_Qipao.CreatNewAnimation ();
		}

		/// <summary>
		/// Two-column layout for top-up rows whose vertical offset depends on the scene: index 2
		/// lands at (105, -400) on LevelSelectMap and at (105, -500) on xiao3. In any other scene
		/// the position is left alone and only the animation restarts.
		/// </summary>
		void setMyPositionOfCash(){
				float num = index < 2 ? 105 + index * 235 : 105 + (index % 2) * 235;
				
				if (Application.loadedLevelName == "LevelSelectMap")
						transform.localPosition = new Vector3 (num, index / 2 * -330 - 70, 0);
				else if(Application.loadedLevelName == "xiao3")
						transform.localPosition = new Vector3 (num, index / 2 * -330 - 170, 0);
				myEff_Qipao.CreatNewAnimation ();
		}
		//在点击后出现的界面
		public void purchDealOrNot(List<DataOfShop> myList,int index){
				// Fills the confirmation panel from the given row, shows it, and records the list
				// kind and row so surePurchButton can finish the buy. The top-up and box overloads
				// below differ only in the kind they record.
				myGoodsSure.spriteName = myList [index].spriteName;
				myMoneySure.spriteName = myList [index].moneySpriteName;
				myGoodsSure.MakePixelPerfect ();
				myMoneySure.MakePixelPerfect ();
				numDescriptionSure.text = myList [index].informationDescription;
				numPriceSure.text = myList [index].pricesNow;
				callOutTheSureButton ();
				goodTypes = GoodsTypes.Shop;
				dex = index;
		}

		public void purchDealOrNot(List<DataOfCash> myList,int index){
				myGoodsSure.spriteName = myList [index].spriteName;
				myMoneySure.spriteName = myList [index].moneySpriteName;
				myGoodsSure.MakePixelPerfect ();
				myMoneySure.MakePixelPerfect ();
				numDescriptionSure.text = myList [index].informationDescription;
				numPriceSure.text = myList [index].pricesNow;
				callOutTheSureButton ();
				goodTypes = GoodsTypes.Cash;
				dex = index;
		}

		public void purchDealOrNot(List<DataOfBox> myList,int index){
				myGoodsSure.spriteName = myList [index].spriteName;
				myMoneySure.spriteName = myList [index].moneySpriteName;
				myGoodsSure.MakePixelPerfect ();
				myMoneySure.MakePixelPerfect ();
				numDescriptionSure.text = myList [index].informationDescription;
				numPriceSure.text = myList [index].pricesNow;
				callOutTheSureButton ();
				goodTypes = GoodsTypes.Box;
				dex = index;
		}

		/// <summary>
		/// Moves the panel under the hierarchy root so it is no longer a child of this entry;
		/// closeTheSureToPurchse moves it back.
		/// </summary>
		void callOutTheSureButton(){
				sureToPurch.transform.parent = transform.root;
				sureToPurch.SetActive (true);
		}

		/// <summary>
		/// Completes the buy for the row recorded by the latest purchDealOrNot. The checks are
		/// separate ifs, but goodTypes holds one value, so at most one branch runs.
		/// </summary>
		public void surePurchButton(){
				if (goodTypes == GoodsTypes.Null) {
						return;
				}
				if (goodTypes == GoodsTypes.Shop) {
						purchShop (dex);
				}
				if (goodTypes == GoodsTypes.Box) {
						purchBox (dex);
				}
				if (goodTypes == GoodsTypes.Cash) {
						purchCash (dex);
				}
		}
		//在相关的shop类中进行购买方案
		public void purchShop(int index){
				// These wrappers pick the global list from GlobeData_UI and let overload
				// resolution choose the matching purchMyGoods.
				purchMyGoods (index, mGoDa.DataOfShop);
		}

		public void purchBox(int index){
				purchMyGoods (index, mGoDa.DataOfBox);
		}

		public void purchCash(int index){
				purchMyGoods (index, mGoDa.DataOfCash);
		}

		////关闭在点击后，出现的确认界面
		public void closeTheSureToPurchse(){
				// Hides the panel before moving it back under this entry, undoing
				// callOutTheSureButton.
				sureToPurch.SetActive (false);
				sureToPurch.transform.parent = transform;
		}

		/// <summary>
		/// Restores row 3's real price label after its free first purchase, replacing the localized
		/// text set in setItemsData.
		/// </summary>
		public void resetTheShopNumPriceShow(){
				if(index == 3)
					numPrice.text = mGoDa.DataOfShop[index].pricesNow;
		}
		
		/// <summary>
		/// Price of the current purchase; sendUmengMessage reads this field, not its own argument,
		/// to choose between the free and paid reports.
		/// </summary>
		int price = 0;
		/// <summary>
		/// Amount paid for a top-up, kept until getPayNow reports it.
		/// </summary>
		int pricePay = 0;
		/// <summary>
		/// Coins the pending top-up will credit, stored by the cash purchMyGoods and read by
		/// getPayNow.
		/// </summary>
		int getPay = 0;
		/// <summary>
		/// Set when the first top-up was doubled, so showMyGoodsGet shows the doubled amount once
		/// and then clears the flag.
		/// </summary>
		bool isEndFirst = false;
		//在shop中进行购买判断//真正的进行判断
		public void purchMyGoods(int index, List<DataOfShop> myList){
					// Row 3 is free while the first-shop key is absent and key_level_15 is 5 or 3.
					// Taking it writes 1 to both keys, so the offer applies only once, and resets
					// the price label.
					if(index == 3 && !mGoDa.hasKey(GlobelUICtrl.string_FirsInShop) 
						&& (mGoDa.getInt(GuidetNoviceMap.key_level_15,5) == 5 || mGoDa.getInt(GuidetNoviceMap.key_level_15,5) == 3))
                    {
							price = 0;
							mGoDa.setInt(GuidetNoviceMap.key_level_15,1);						
							mGoDa.setInt(GlobelUICtrl.string_FirsInShop,1);
							resetTheShopNumPriceShow();
					}
					else
							price = int.Parse (myList [index].pricesNow);

					// With enough coins the price is deducted; a zero price still goes through
					// this branch but skips the coin-loss report.
					if(mGoDa.pullIntData(KeyType.MONEY) >= price){
						mGoDa.changeIntData(KeyType.MONEY, - price);
						if(price == 0){
						}else{
							UmengStatistics.lostCoin("商店购买道具，花费喵币"+price,price,mGoDa.pullIntData(KeyType.MONEY));
						}

						// Shop rows match goodsName exactly and grant one tool kind by numbersAdd.
						// A name outside these five still deducts coins and opens the result
						// panel, but grants nothing.
						if(myList[index].goodsName == "shuaxin"){
							mGoDa.changeIntData(KeyType.TOOLS_SHUAXIN, myList[index].numbersAdd);
							sendUmengMessage(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), myList[index].numbersAdd, price);
						}else if(myList[index].goodsName == "chuizi"){
							mGoDa.changeIntData(KeyType.TOOLS_CHUIZI, myList[index].numbersAdd);	
							sendUmengMessage(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI), myList[index].numbersAdd, price);
						}else if(myList[index].goodsName == "jiaohuan"){
							mGoDa.changeIntData(KeyType.TOOLS_JIAOHUAN, myList[index].numbersAdd);
							sendUmengMessage(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN), myList[index].numbersAdd, price);
						}else if(myList[index].goodsName == "hengshu"){
							mGoDa.changeIntData(KeyType.TOOLS_HENGSHU, myList[index].numbersAdd);
							sendUmengMessage(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU), myList[index].numbersAdd, price);
						}else if(myList[index].goodsName == "wuxiao"){
							mGoDa.changeIntData(KeyType.TOOLS_JEWEL, myList[index].numbersAdd);
							sendUmengMessage(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JEWEL), myList[index].numbersAdd, price);
						}
						showMyGoodsGet();
				}else{
						if(Application.loadedLevelName == "LevelSelectMap")
								mGoDa.UICtrl.callThePurchseMoneyObjs();
						else if(Application.loadedLevelName == "xiao3"){
								calSco.gameUICtrl.callThePurchseMoneyObjs();
						}
				}
				// Refreshes the displayed counts whether or not the buy succeeded.
				if(Application.loadedLevelName == "LevelSelectMap")
						mGoDa.UICtrl.showTheUIData ();
				else if(Application.loadedLevelName == "xiao3"){
						calSco.gameUICtrl.isToolsCanUse();
				}
		}

		/// <summary>
		/// A free grant (price field 0) is reported as getTools, a paid one as buyTools with that
		/// price.
		/// </summary>
		void sendUmengMessage(string str,int num,long pri){
				if(price == 0)
						UmengStatistics.getTools(str,num);
				else
						UmengStatistics.buyTools(str,num,price);
		}

		/// <summary>
		/// Box purchase. After paying, the result panel opens before the grants. Every tool kind
		/// whose name is contained in goodsName then gets the same numbersAdd, and enegry also adds
		/// energy and calls DontDestroyObj.ddo.toCheckInternetTime.
		/// </summary>
		public void purchMyGoods(int index, List<DataOfBox> myList){
			

				price = int.Parse(myList [index].pricesNow);
				if(mGoDa.pullIntData(KeyType.MONEY) >= price){
						mGoDa.changeIntData(KeyType.MONEY, - price);
						UmengStatistics.lostCoin("宝箱购买礼盒，花费喵币:" + price, price,mGoDa.pullIntData(KeyType.MONEY));
						UmengStatistics.buyBoxTools("购买礼盒_"+index,1,price);
						showGetBoxGoodsAllNow ();
						if (myList [index].goodsName.Contains ("shuaxin")) {
								mGoDa.changeIntData (KeyType.TOOLS_SHUAXIN, myList [index].numbersAdd);
								UmengStatistics.getBoxTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), myList[index].numbersAdd);
						}

						if(myList [index].goodsName.Contains ("chuizi") ){
								mGoDa.changeIntData (KeyType.TOOLS_CHUIZI, myList [index].numbersAdd);
								UmengStatistics.getBoxTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI), myList[index].numbersAdd);
						}

						if(myList [index].goodsName.Contains ("jiaohuan") ){
								mGoDa.changeIntData (KeyType.TOOLS_JIAOHUAN, myList [index].numbersAdd);
								UmengStatistics.getBoxTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN), myList[index].numbersAdd);
						}

						if(myList [index].goodsName.Contains ("hengshu") ){
								mGoDa.changeIntData (KeyType.TOOLS_HENGSHU, myList [index].numbersAdd);
								UmengStatistics.getBoxTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU), myList[index].numbersAdd);
						}
						
						if (myList [index].goodsName.Contains ("wuxiao")) {
								mGoDa.changeIntData (KeyType.TOOLS_JEWEL, myList [index].numbersAdd);
								UmengStatistics.getBoxTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JEWEL), myList[index].numbersAdd);
						}

						if(myList [index].goodsName.Contains ("enegry")){
							mGoDa.changeIntData(KeyType.ENERGY, myList [index].numbersAdd);
							DontDestroyObj.ddo.toCheckInternetTime();
						}
				}else{
						if(Application.loadedLevelName == "LevelSelectMap")
						mGoDa.UICtrl.callThePurchseMoneyObjs();
						else if(Application.loadedLevelName == "xiao3")
						calSco.gameUICtrl.callThePurchseMoneyObjs();
				}
				if(Application.loadedLevelName == "LevelSelectMap")
				mGoDa.UICtrl.showTheUIData ();
				else if(Application.loadedLevelName == "xiao3")
				{
						calSco.gameUICtrl.isToolsCanUse();
				}

		}

		/// <summary>
		/// Marks the result panel as belonging to a top-up, so closeTheShowOfGoodsGet also closes
		/// the cash panel and showMyGoodsGet can show the doubled amount.
		/// </summary>
		bool isCashPurchse = false;
		/// <summary>
		/// Starts a top-up without crediting anything: it stores the price and coin amount, then
		/// sends a pay request. The exception is getTheMobileType 1 with PayType PAY_NOPAY, where
		/// it calls noPayNow instead. Coins arrive only through getPayNow.
		/// </summary>
		public void purchMyGoods(int index, List<DataOfCash> myList){
				isCashPurchse = true;
				price = int.Parse(myList [index].pricesNow);
				pricePay = price;
				int number = myList [index].numbersAdd;
				getPay = number;

				if(mGoDa.getTheMobileType() == 1)
				{
					if(mGoDa.PayType != PAYTYPE.PAY_NOPAY){
						mGoDa.sendPayAsk(index,price, number);
					}else
					{
						mGoDa.noPayNow();
					}
				}else
				{
					mGoDa.sendPayAsk(index,price, number);
				}
		}

		/// <summary>
		/// Credits the amount stored by the latest top-up purchMyGoods on this entry; before any
		/// such call getPay is 0, so nothing is added.
		/// </summary>
		public void getPayNow(){

				purchseCashSuccse (getPay);

		}

		/// <summary>
		/// The first top-up is doubled: 100 coins become 200, the firstUseCash key is written and
		/// IsFirstCash is cleared, so later top-ups credit the plain amount. The scene refresh that
		/// follows also updates the first-top-up tips.
		/// </summary>
		void purchseCashSuccse(int num){
				if(mGoDa.IsFirstCash ){
						isEndFirst = true;
						mGoDa.changeIntData(KeyType.MONEY, num*2);
						UmengStatistics.Pay("首次充值"+pricePay+"获得"+num*2+"喵币",pricePay,num*2,mGoDa.pullIntData(KeyType.MONEY));
						mGoDa.setString(GlobeData_UI.firstUseCash,GlobeData_UI.firstUseCash);
						mGoDa.IsFirstCash = false;
				}else{
						mGoDa.changeIntData(KeyType.MONEY, num);
						UmengStatistics.Pay("普通充值"+pricePay+"获得"+num+"喵币",pricePay,num,mGoDa.pullIntData(KeyType.MONEY));
				}
	
				if(Application.loadedLevelName == "LevelSelectMap"){
						mGoDa.UICtrl.showTheUIData();
						mGoDa.UICtrl.canShowTheTextureOfFirstCashTips();
						mGoDa.UICtrl.canShowOtherFirstCash();
				}
				else if(Application.loadedLevelName == "xiao3"){
						calSco.gameUICtrl.isToolsCanUse();
						calSco.gameUICtrl.canShowOtherFirstCash();
				}
				showMyGoodsGet ();

		}

		/// <summary>
		/// Shows this entry's icon and description in the result panel. After a doubled first
		/// top-up it shows "x" plus twice DataOfCash[index].numbersAdd instead, using the index
		/// field rather than a purchase argument.
		/// </summary>
		public void showMyGoodsGet(){
				myGetGoodsSprite.spriteName = myGoods.spriteName;
				mGoDa.changeTheSpriteSize (myGetGoodsSprite, 1, 90);
				if (isCashPurchse && isEndFirst) {
						myGetDescription.text = "x"+(2 * mGoDa.DataOfCash[index].numbersAdd).ToString();
						isEndFirst = false;
				} else {
						myGetDescription.text = numDescription.text;
				}
				getGoodsObjs.transform.parent = transform.root;
				getGoodsObjs.SetActive (true);
		}

		/// <summary>
		/// Box result: shows a copy of goodsAllObjs, instantiated under goosAllGet by
		/// NGUITools.AddChild, and sets the single icon transparent.
		/// </summary>
		public void showGetBoxGoodsAllNow(){
				myGetGoodsSprite.alpha = 0;
				myGetGoodsSprite.spriteName = myGoods.spriteName;
				mGoDa.changeTheSpriteSize (myGetGoodsSprite, 1, 90);
				NGUITools.AddChild (goosAllGet,goodsAllObjs);
				myGetDescription.text = numDescription.text;
				getGoodsObjs.transform.parent = transform.root;
				getGoodsObjs.SetActive (true);
		}

		/// <summary>
		/// For top-ups it also closes the cash panel of the current scene and clears isCashPurchse;
		/// in xiao3 it first sets the static GameUICtrl.isCloseCashTabsOwn.
		/// </summary>
		public void closeTheShowOfGoodsGet(){
				getGoodsObjs.SetActive (false);
				if (isCashPurchse) {
						if(Application.loadedLevelName == "LevelSelectMap")
								mGoDa.UICtrl.closeMyCashObjs ();
						else if(Application.loadedLevelName == "xiao3"){
								GameUICtrl.isCloseCashTabsOwn = true;
								calSco.gameUICtrl.closeTheCashObjs();
						}
						isCashPurchse = false;
				} else
				{
				}
		}

		/// <summary>
		/// When lastDay is 7 or more, it also hides buttonsObjs[4] of mGoDa.UICtrl, whatever the
		/// scene.
		/// </summary>
		public void closeTheShowOfWeekRewardsGet(){
				getGoodsObjs.SetActive (false);
				if (lastDay >= 7)
						mGoDa.UICtrl.buttonsObjs [4].gameObject.SetActive (false);
		}
    
		//在周任务界面中
        public void setMyWeekTask(List<DataOfWeekTask> myList,int dayIndex)
        {
				// Lays out one seven-day row. The reward count of 1, 2 or 3 decides which of
				// myGoods, goods_1 and goods_2 show; with 2, the first slot is hidden and rewards
				// 1 and 2 fill the other two.
				lastDay = dayIndex;
                index = int.Parse(name);
                numDescription.text = chinese.TextInfosLanguage[59] + (myList[index].taskNumbers + 1);
                if (myList[index].rewardNumbers == 1)
                {
                        myGoods.spriteName = myList[index].reward_0;
                        myGoods.alpha = 1;
                        mGoDa.changeTheSpriteSize(myGoods, 1, 65);
                        goods_1.alpha = 0;
                        goods_2.alpha = 0;
                }
                else if (myList[index].rewardNumbers == 2)
                {
						myGoods.alpha = 0;
						goods_1.spriteName = myList[index].reward_1;
						mGoDa.changeTheSpriteSize(goods_1, 1, 65);
						goods_2.alpha = 1;
						goods_2.spriteName = myList[index].reward_2;
						goods_2.alpha = 1;
						mGoDa.changeTheSpriteSize(goods_2, 1, 65);	
                }
                else if (myList[index].rewardNumbers == 3)
                {
						myGoods.spriteName = myList[index].reward_0;
						myGoods.alpha = 1;
						mGoDa.changeTheSpriteSize(myGoods, 1, 65);	
						goods_1.spriteName = myList[index].reward_1;
						mGoDa.changeTheSpriteSize(goods_1, 1, 65);
						goods_2.alpha = 1;
						goods_2.spriteName = myList[index].reward_2;
						goods_2.alpha = 1;
						mGoDa.changeTheSpriteSize(goods_2, 1, 65);		
                }

                // Rows before today are unlocked and get isDone from CalScore.MaxLevel >
                // taskNumbers. With dayIndex 3, rows 0–2 are past, row 3 is today and rows 4
                // onward are locked. Today's row keeps its previous isDone, false on a fresh
                // component.
                if (index <= dayIndex - 1)
                {
                    numOfDayIndex.text = chinese.TextInfosLanguage[21] + (index + 1) + chinese.TextInfosLanguage[22];

                    myKouZi.SetActive(false);
                    myLock_Lock.SetActive(false);
                    lableOfTimeLast.text = string.Empty;
                    lableOfTimeLast.gameObject.SetActive(false);
                    myBack.depth = 0;
                    numDescription.gameObject.SetActive(true);
                    if (calSco.MaxLevel > myList[index].taskNumbers)
                    {//是否已经全部完成关卡
                        isDone = true;
                    }
                    else
                        isDone = false;
                }
                else if (index == dayIndex)
                {
                    // Today's row shows text 70 with the lan_di_2 sprite on the label's first
                    // child and raises the background depth to 9.
                    numOfDayIndex.text = chinese.TextInfosLanguage[21] + (index + 1) + chinese.TextInfosLanguage[22];
						lableOfTimeLast.text = chinese.TextInfosLanguage[70];
                    lableOfTimeLast.gameObject.SetActive(true);
						lableOfTimeLast.transform.GetChild(0).GetComponent<UISprite>().spriteName = "lan_di_2";
                    myBack.depth = 9;
                    myLock_Lock.SetActive(false);
                    numDescription.gameObject.SetActive(false);
                }
                else
                {
                    // Future row: plain white label without gradient or effect, with the lock
                    // shown.
                    numOfDayIndex.text = chinese.TextInfosLanguage[21] + (index + 1) + chinese.TextInfosLanguage[22];
                    lableOfTimeLast.applyGradient = false;
                    lableOfTimeLast.color = Color.white;
                    lableOfTimeLast.effectStyle = UILabel.Effect.None;
                    lableOfTimeLast.text = chinese.TextInfosLanguage[69];

                    lableOfTimeLast.gameObject.SetActive(true);

                    myBack.depth = 9;
                    myLock_Lock.SetActive(true);
                    numDescription.gameObject.SetActive(false);
                }
                // Stacks rows 150 units apart starting at -10, so row 2 sits at y = -310.
                transform.localPosition = new Vector3(0, -10 + index * (-150), 0);

                setTheNumLabelText(myList);
        }

        /// <summary>
        /// Writes the "x" counts for one or three rewards; for two rewards no label is written
        /// here, so they keep their previous text.
        /// </summary>
        void setTheNumLabelText(List<DataOfWeekTask> mylist){
                if(mylist[index].rewardNumbers == 1){
						numLabel[0].text = "x"+mylist[index].rewardAdd_0.ToString();
						numLabel[1].text = string.Empty;
						numLabel[2].text = string.Empty;
						myGetDescription.text = numLabel[0].text;
                    myGetDescriptionOfWeek[0].text =  numLabel[0].text;
						myGetDescriptionOfWeek[1].text = string.Empty;
						myGetDescriptionOfWeek[2].text = string.Empty;
                }else if(mylist[index].rewardNumbers == 3){
						numLabel[0].text = "x"+mylist[index].rewardAdd_0.ToString();
						numLabel[1].text = "x"+mylist[index].rewardAdd_1.ToString();
						numLabel[2].text = "x"+mylist[index].rewardAdd_2.ToString();
						myGetDescriptionOfWeek[0].text =  "x"+mylist[index].rewardAdd_0.ToString();
						myGetDescriptionOfWeek[1].text =  "x"+mylist[index].rewardAdd_1.ToString();
						myGetDescriptionOfWeek[2].text =  "x"+mylist[index].rewardAdd_2.ToString();
				}
        }

        /// <summary>
        /// Grants the rewards of the row at index, following the same layout choice as
        /// setMyWeekTask: the two-reward case uses rewards 1 and 2, and each granted slot gets its
        /// hadGet marker shown.
        /// </summary>
        void getTheRewardOfWeekTask(){
                showGetTips();
                if(mGoDa.DataOfWeekTask [index].rewardNumbers == 1){
                        changeTheNumOfReward (mGoDa.DataOfWeekTask[index].reward_0,mGoDa.DataOfWeekTask[index].rewardAdd_0);
                        hadGet_0.alpha = 1;
                }else if(mGoDa.DataOfWeekTask [index].rewardNumbers == 2){
                        changeTheNumOfReward (mGoDa.DataOfWeekTask[index].reward_1,mGoDa.DataOfWeekTask[index].rewardAdd_1);
                        changeTheNumOfReward (mGoDa.DataOfWeekTask[index].reward_2,mGoDa.DataOfWeekTask[index].rewardAdd_2);
                        hadGet_1.alpha = 1;
                        hadGet_2.alpha = 1;
                }else if(mGoDa.DataOfWeekTask [index].rewardNumbers == 3){
                        changeTheNumOfReward (mGoDa.DataOfWeekTask[index].reward_0,mGoDa.DataOfWeekTask[index].rewardAdd_0);
                        changeTheNumOfReward (mGoDa.DataOfWeekTask[index].reward_1,mGoDa.DataOfWeekTask[index].rewardAdd_1);
                        changeTheNumOfReward (mGoDa.DataOfWeekTask[index].reward_2,mGoDa.DataOfWeekTask[index].rewardAdd_2);
                        hadGet_0.alpha = 1;
                        hadGet_1.alpha = 1;
                        hadGet_2.alpha = 1;
                }else{

                }
        }

        /// <summary>
        /// Maps a reward sprite name to a stat; the tool names also accept a daoju_N alias, and an
        /// empty or unknown name grants nothing. Energy is reported as add / 5 with integer
        /// division, so 10 reports 2 and 7 reports 1. The coin report is sent before the coins are
        /// added, so the balance it reports excludes this reward.
        /// </summary>
        void changeTheNumOfReward(string rewardName,int add){
                if(rewardName == string.Empty)
                        return;

                if(rewardName == "shuaxin" || rewardName == "daoju_1"){
                mGoDa.changeIntData(KeyType.TOOLS_SHUAXIN, add);
					UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN),add);
                }

                if(rewardName == "chuizi" || rewardName == "daoju_2"){
                mGoDa.changeIntData(KeyType.TOOLS_CHUIZI, add);	
					UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI), add);
                }

                if(rewardName == "enegry" ){
                    mGoDa.changeIntData(KeyType.ENERGY, add);	
                    DontDestroyObj.ddo.toCheckInternetTime();
                    UmengStatistics.getTools(UmengStatistics.tools_TiLi_5, add / 5);
                }

                if(rewardName == "hengshu" || rewardName == "daoju_3"){
                mGoDa.changeIntData(KeyType.TOOLS_HENGSHU, add);	
					UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU), add);
                } 

                if(rewardName == "tou_miaobi_zu2" ){
					UmengStatistics.sendCoin("七日任务奖励喵币："+add,add,mGoDa.pullIntData(KeyType.MONEY));
                    mGoDa.changeIntData(KeyType.MONEY, add);	
                }

                // Only LevelSelectMap gets a UI refresh here.
                if(Application.loadedLevelName == "LevelSelectMap")
                        mGoDa.UICtrl.showTheUIData();
        }

        /// <summary>
        /// Fills the result panel: one reward uses the large sprite, and three use the goodGet
        /// sprites with the large one hidden. Any other count only opens the panel.
        /// </summary>
        void showGetTips(){
            if (mGoDa.DataOfWeekTask[index].rewardNumbers == 1)
            {
                myGetGoodsSprite.spriteName = mGoDa.DataOfWeekTask[index].reward_0;
                mGoDa.changeTheSpriteSize(myGetGoodsSprite, 1, 100);
                myGetGoodsSprite.alpha = 1;
            }
            else if (mGoDa.DataOfWeekTask[index].rewardNumbers == 3)
            {
                myGetGoodsSprite.alpha = 0;
                goodGet_0.spriteName = mGoDa.DataOfWeekTask[index].reward_0;
                goodGet_0.alpha = 1;
                mGoDa.changeTheSpriteSize(goodGet_0, 1, 65);
                goodGet_1.spriteName = mGoDa.DataOfWeekTask[index].reward_1;
                mGoDa.changeTheSpriteSize(goodGet_1, 1, 65);
                goodGet_1.alpha = 1;
                goodGet_2.spriteName = mGoDa.DataOfWeekTask[index].reward_2;
                goodGet_2.alpha = 1;
                mGoDa.changeTheSpriteSize(goodGet_2, 1, 65);	
            }
            else
            {

            }

            getGoodsObjs.transform.parent = transform.root;
            getGoodsObjs.SetActive(true);
				

        }
		/// <summary>
		/// Task handle, record id and claim state received in init; askSeverToday passes the id and
		/// this entry to st.
		/// </summary>
		private SevenTask st;
		private long id;
		private int complete;
		/// <summary>
		/// Needs setMyWeekTask first, since it reads index and isDone. complete == 1 shows the
		/// claimed state, disables the button's collider and shows hadGet markers by reward count,
		/// with any count other than 1 or 2 showing all three. Otherwise a finished task is shown
		/// as claimable and an unfinished one gets text 62.
		/// </summary>
		public void init(SevenTask st,long id,int complete){
				this.st = st;
				this.id = id;
				this.complete = complete;
				if(complete == 1){
						myLock_Lock.SetActive(false);
                        numPrice.text =  chinese.TextInfosLanguage[61];
						myButtonGetReward.collider.enabled = false;
						myBack.depth = 0;
						numDescription.gameObject.SetActive(true);
						lableOfTimeLast.text = string.Empty;
						lableOfTimeLast.gameObject.SetActive(false);
						if (mGoDa.DataOfWeekTask[index].rewardNumbers  == 1){
								hadGet_0.alpha = 1;
							}
						else if (mGoDa.DataOfWeekTask[index].rewardNumbers == 2){
								hadGet_1.alpha = 1;
								hadGet_2.alpha = 1;
							}
						else{
								hadGet_0.alpha = 1;
								hadGet_1.alpha = 1;
								hadGet_2.alpha = 1;
							}
				}else if(isDone){
						myLock_Lock.SetActive(false);
                        numPrice.text = chinese.TextInfosLanguage[52];
						myBack.depth = 0;
						numDescription.gameObject.SetActive(true);
						lableOfTimeLast.text = string.Empty;
						lableOfTimeLast.gameObject.SetActive(false);
				}else{
                        numPrice.text = chinese.TextInfosLanguage[62];
				}
           
		}

		/// <summary>
		/// Sends a claim only for a finished, unclaimed row and sets complete to 1 straight away,
		/// so a second press sends no further request. An unfinished row shows a tip that Invoke
		/// hides 0.3 s later, finding hideTheTips by its name string. A claimed row does nothing.
		/// </summary>
		public void askSeverToday(){
				if (isDone && complete != 1) {
						st.toConnectTaskToday (id, this);
						complete = 1;
				} else {
						if(!isDone){
								label_TipsWhenCanNotGet.gameObject.SetActive(true);
								label_TipsWhenCanNotGet.alpha = 1;
								label_TipsWhenCanNotGet.text = chinese.TextInfosLanguage[62];
								Invoke("hideTheTips",0.3f);
						}
						return;
				}
		}

		void hideTheTips(){
				label_TipsWhenCanNotGet.alpha = 0;
				label_TipsWhenCanNotGet.text = string.Empty;
				label_TipsWhenCanNotGet.gameObject.SetActive(false);
		}
		/// <summary>
		/// Marks the row claimed and grants its rewards through getTheRewardOfWeekTask, which uses
		/// the index field.
		/// </summary>
		public void succeed(){

                numPrice.text = chinese.TextInfosLanguage[61];
				getTheRewardOfWeekTask ();

		}
}
