/*
 * Static helpers that forward payment, coin, item and level events to the DCVirtualCurrency,
 * DCCoin, DCItem and DCLevels calls, filling in the fixed currency, channel, coin name and
 * category strings held here. Every method returns at once when running in the Windows editor, so
 * nothing is sent there; every other platform goes through, other editors included. The level
 * methods read CalScore.GetInstance.isBoss to choose between a boss-prefixed and a plain level
 * name, so they depend on setTasks having already run for that level.
 */
using UnityEngine;

public static class UmengStatistics
{
    /// <summary>
    /// moneyType and payChannel go with real-money charges; coinName labels the in-game coin in the
    /// DCCoin calls and the coin-priced DCItem calls.
    /// </summary>
    public static string moneyType = "RMB";

    public static string payChannel = "MM";
    public static string coinName = "猫币";

    /// <summary>
    /// Item names kept here for callers to pass as name; nothing in this class reads them.
    /// </summary>
    public static string tools_shuaxin = "刷新";
    public static string tools_chuizi = "锤子";
    public static string tools_shandian = "闪电";
    public static string tools_jiaohuan = "互换";
    public static string tools_jewel = "钻石";
    public static string tools_TiLi_5 = "体力+5";
    public static string tools_TiLi_Ever = "无限体力";

    /// <summary>
    /// Records a real-money charge of money, then a coin gain of coin, with leftCoin passed
    /// alongside.
    /// </summary>
    public static void Pay(string name, long money, long coin, long leftCoin)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        Debug.Log("Umeng ------------- pay : " + money + " -- coin : " + coin);
        DCVirtualCurrency.onChargeOnlySuccess(money, moneyType, payChannel);
        DCCoin.gain(name, coinName, coin, leftCoin);
    }

    /// <summary>
    /// Unlike buyTools, this records the charge first and then an item purchase priced in moneyType
    /// and tagged as made in a level.
    /// </summary>
    public static void PayToolsUseRMB(string name, long money, int num)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCVirtualCurrency.onChargeOnlySuccess(money, moneyType, payChannel);
        DCItem.buy(name, "道具", num, money, moneyType, "关卡");
    }

    public static void sendCoin(string name, long coin, long leftCoin)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCCoin.gain(name, coinName, coin, leftCoin);
    }

    public static void lostCoin(string name, long payCoin, long leftCoin)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCCoin.lost(name, coinName, payCoin, leftCoin);
    }

    /// <summary>
    /// A coin-priced purchase tagged as made in the shop; buyBoxTools makes the same call with a
    /// different item category.
    /// </summary>
    public static void buyTools(string name, int num, long money) // 商店
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCItem.buy(name, "道具", num, money, coinName, "商店");
    }

    public static void buyBoxTools(string name, int num, long money)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCItem.buy(name, "礼盒", num, money, coinName, "商店");
    }

    /// <summary>
    /// getTools and getBoxTools differ only in the reason string passed with the item.
    /// </summary>
    public static void getTools(string name, int num) // 无来源
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCItem.get(name, "道具", num, "赠送的道具");
    }

    public static void getBoxTools(string name, int num)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCItem.get(name, "道具", num, "购买礼盒赠送的道具");
    }

    public static void UseTools(string name, int num, double price)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        Debug.Log("Umeng ------------- tools  --  name : " + name + " -- num : " + num);
        DCItem.consume(name, "道具", num, "使用");
    }

    /// <summary>
    /// Takes the level as an int and passes it both as the numeric id and appended to the name, so
    /// level 12 becomes the prefix plus "12". FailLevel and FinishLevel take a string and pass only
    /// the name, so the caller's text must match for the names to line up.
    /// </summary>
    public static void StartLevel(int level)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        Debug.Log("Umeng ------------- startLevel : " + level);
        if (CalScore.GetInstance.isBoss)
        {
            DCLevels.begin(level, "BOSS攻关" + level);
        }
        else
        {
            DCLevels.begin(level, "攻关" + level);
        }
    }

    public static void FailLevel(string level)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        Debug.Log("Umeng ------------- failLevel : " + level);
        if (CalScore.GetInstance.isBoss)
        {
            DCLevels.fail("BOSS攻关" + level, "任务未完成");
        }
        else
        {
            DCLevels.fail("攻关" + level, "任务未完成");
        }
    }

    public static void FinishLevel(string level)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        Debug.Log("Umeng ------------- finishLevel : " + level);
        if (CalScore.GetInstance.isBoss)
        {
            DCLevels.complete("BOSS攻关" + level);
        }
        else
        {
            DCLevels.complete("攻关" + level);
        }
    }
}
