// Stands in for the DataEye analytics SDK for Unity (DCAgent, DCVirtualCurrency, DCCoin, DCItem, DCLevels):
// every call is written to the log instead of being sent. The DC* enums are the game's, in GameEnums.cs.
using UnityEngine;

public class DCAgent
{
    /// <summary>
    /// The mode is only logged and changes nothing, so every later call is logged the same way; the
    /// DataEye SDK instead applies it to how it reports events.
    /// </summary>
    public static void setReportMode(DCReportMode mode)
    {
        Debug.Log("DataEye report mode: " + mode);
    }

    public static void onResume()
    {
        Debug.Log("DataEye session resumed");
    }

    public static void onPause()
    {
        Debug.Log("DataEye session paused");
    }
}

public class DCVirtualCurrency
{
    public static void onChargeOnlySuccess(long money, string moneyType, string payChannel)
    {
        Debug.Log("DataEye charge: " + money + " " + moneyType + " through " + payChannel);
    }
}

public class DCCoin
{
    public static void gain(string reason, string coinType, long gain, long left)
    {
        Debug.Log("DataEye coin gain: " + reason + ", " + gain + " " + coinType + ", left " + left);
    }

    public static void lost(string reason, string coinType, long lost, long left)
    {
        Debug.Log("DataEye coin lost: " + reason + ", " + lost + " " + coinType + ", left " + left);
    }
}

public class DCItem
{
    public static void buy(string itemId, string itemType, int count, long price, string coinType, string way)
    {
        Debug.Log("DataEye item buy: " + itemId + " (" + itemType + ") x" + count + " for " + price + " " + coinType + " in " + way);
    }

    public static void get(string itemId, string itemType, int count, string reason)
    {
        Debug.Log("DataEye item get: " + itemId + " (" + itemType + ") x" + count + ", " + reason);
    }

    public static void consume(string itemId, string itemType, int count, string reason)
    {
        Debug.Log("DataEye item consume: " + itemId + " (" + itemType + ") x" + count + ", " + reason);
    }
}

public class DCLevels
{
    public static void begin(int levelId, string levelName)
    {
        Debug.Log("DataEye level begin: " + levelId + " " + levelName);
    }

    public static void complete(string levelName)
    {
        Debug.Log("DataEye level complete: " + levelName);
    }

    public static void fail(string levelName, string reason)
    {
        Debug.Log("DataEye level fail: " + levelName + ", " + reason);
    }
}
