/*
 * Declares row types whose public fields each carry a CSVColumnAttributer header string, plus a
 * component that asks the shared GlobeData_UI instance to initialise game data in Awake. The row
 * types hold no logic. A field's header string comes from its attribute, and several attributes
 * differ from their field names. Price columns are strings in the shop, cash and box rows but ints
 * in the step/time and energy rows.
 */
using UnityEngine;

/// <summary>
/// One weekly task row with three parallel reward slots, each a Reward_n name column paired with a
/// RewardAdd_n integer amount at the same index n.
/// </summary>
public class DataOfWeekTask{
	
	[CSVColumnAttributer ("DayNumbers")]
	public int dayNumbers;
	[CSVColumnAttributer ("TaskNumbers")]
	public int taskNumbers;
	[CSVColumnAttributer ("TaskSescription")]
	public string taskSescription;
	[CSVColumnAttributer ("RewardNumbers")]
	public int	rewardNumbers;
	[CSVColumnAttributer ("Reward_0")]
	public string reward_0;
	[CSVColumnAttributer ("Reward_1")]
	public string reward_1;
	[CSVColumnAttributer ("Reward_2")]
	public string reward_2;

	[CSVColumnAttributer ("RewardAdd_0")]
	public int rewardAdd_0;
	[CSVColumnAttributer ("RewardAdd_1")]
	public int rewardAdd_1;
	[CSVColumnAttributer ("RewardAdd_2")]
	public int rewardAdd_2;
}

public class DataOfStarsReward{
	
	[CSVColumnAttributer ("RewardDescription")]
	public string rewardDescription;
	[CSVColumnAttributer ("StarsNumbers")]
	public int starsNumbers;
	[CSVColumnAttributer ("RewardSpriteName")]
	public string rewardSpriteName;
	[CSVColumnAttributer ("NumbersAdd")]
	public int numbersAdd;
}

/// <summary>
/// The tag strings here differ from the field names (RewardName sits on rewardNameOfSprite,
/// RewardName2 on rewardNameOfSprite2), so searching by field name will not find the column.
/// </summary>
public class DataOfRewardEvery{
	[CSVColumnAttributer ("RewardName")]
	public string rewardNameOfSprite;
	[CSVColumnAttributer ("RewardNums")]
	public int rewardNums;
	[CSVColumnAttributer ("RewardDescrition")]
	public string rewardDescrition;

	[CSVColumnAttributer ("RewardName2")]
	public string rewardNameOfSprite2;
	[CSVColumnAttributer ("RewardNums2")]
	public int rewardNums2;
}
public class DataOfShop{
	
	[CSVColumnAttributer ("SpriteName")]
	public string spriteName;

	[CSVColumnAttributer ("MoneySpriteName")]
	public string moneySpriteName;
	[CSVColumnAttributer ("InformationDescription")]
	public string informationDescription;
	[CSVColumnAttributer ("NumbersAdd")]
	public int numbersAdd;


	[CSVColumnAttributer ("GoodsDescription")]
	public string goodsDescription;
	[CSVColumnAttributer ("Prices_Now")]
	public string pricesNow;
	[CSVColumnAttributer ("Prices_Old")]
	public string pricesOld;
	[CSVColumnAttributer ("PricesDiscount")]
	public string pricesDiscount;

	[CSVColumnAttributer ("GoodsName")]
	public string goodsName;

	[CSVColumnAttributer ("ToolsOfPurchseDescriptions")]
	public string toolsOfPurchseDescriptions;
	
}

public class DataOfCash{
	
	[CSVColumnAttributer ("SpriteName")]
	public string spriteName;
	[CSVColumnAttributer ("InformationDescription")]
	public string informationDescription;
	[CSVColumnAttributer ("NumbersAdd")]
	public int numbersAdd;

	[CSVColumnAttributer ("MoneySpriteName")]
	public string moneySpriteName;
	[CSVColumnAttributer ("Prices_Now")]
	public string pricesNow;
	[CSVColumnAttributer ("Prices_Old")]
	public string pricesOld;
	[CSVColumnAttributer ("PricesDiscount")]
	public string pricesDiscount;
	[CSVColumnAttributer ("GoodsDescription")]
	public string goodsDescription;
	
}

public class DataOfBox{
	
	[CSVColumnAttributer ("SpriteName")]
	public string spriteName;
	
	[CSVColumnAttributer ("InformationDescription")]
	public string informationDescription;
	/// <summary>
	/// Tagged GoodsDescription although the field is numbersDescription; it is the same header
	/// string that DataOfShop and DataOfCash put on their goodsDescription fields.
	/// </summary>
	[CSVColumnAttributer ("GoodsDescription")]
	public string numbersDescription;

	[CSVColumnAttributer ("NumbersAdd")]
	public int numbersAdd;

	[CSVColumnAttributer ("MoneySpriteName")]
	public string moneySpriteName;
	[CSVColumnAttributer ("Prices_Now")]
	public string pricesNow;
	[CSVColumnAttributer ("Prices_Old")]
	public string pricesOld;
	[CSVColumnAttributer ("PricesDiscount")]
	public string pricesDiscount;

	/// <summary>
	/// Six goods slots, Goods_0 to Goods_5, each held as a string.
	/// </summary>
	[CSVColumnAttributer ("Goods_0")]
	public string goods_0_Name;
	[CSVColumnAttributer ("Goods_1")]
	public string goods_1_Name;
	[CSVColumnAttributer ("Goods_2")]
	public string goods_2_Name;
	[CSVColumnAttributer ("Goods_3")]
	public string goods_3_Name;
	[CSVColumnAttributer ("Goods_4")]
	public string goods_4_Name;
	[CSVColumnAttributer ("Goods_5")]
	public string goods_5_Name;

	[CSVColumnAttributer ("GoodsName")]
	public string goodsName;


}
/// <summary>
/// One row per TimesID pairing a step purchase with a time purchase; each has an amount, a
/// description and an integer price.
/// </summary>
public class DataOfStepOrTime{
	
	[CSVColumnAttributer ("TimesID")]
	public int timesID;
	[CSVColumnAttributer ("StepAddNums")]
	public int stepAddNums;
	[CSVColumnAttributer ("TimeAddNums")]
	public int timeAddNums;

	[CSVColumnAttributer ("StepDescription")]
	public string stepDescription;
	[CSVColumnAttributer ("TimeDescription")]
	public string timeDescription;

	[CSVColumnAttributer ("StepPrice")]
	public int stepPrice;

	[CSVColumnAttributer ("TimePrice")]
	public int timePrice;
	
}

public class DataOfEnegry{
	
	[CSVColumnAttributer ("PurchseType")]
	public int purchseType;
	[CSVColumnAttributer ("AddNums")]
	public int addNums;
	[CSVColumnAttributer ("Price")]
	public int price;
	[CSVColumnAttributer ("Description")]
	public string description;
	
	
}
public class GameDataLoad : MonoBehaviour {

	/// <summary>
	/// Field initialiser, so the singleton reference is fetched when the component is created,
	/// before Awake runs.
	/// </summary>
	GlobeData_UI mGada = GlobeData_UI.GetInstance ;


	private void Awake()
	{
		
		// Done in Awake because Unity calls the Awake of every object loaded with a scene before
		// any of their Start methods, so scripts that read the data in Start find it initialised.
		mGada.initializeGameData ();
	}

	
}
