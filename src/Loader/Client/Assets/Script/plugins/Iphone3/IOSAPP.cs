/*
 * Keeps one persistent object that starts iOS in-app purchases and handles their results. InitBuy
 * maps a price to a product id, remembers that id and a list index, shows the loading spinner and
 * asks UnityiSOKit to buy. iOSIAPCallback and CancelBuy hide the spinner again. A callback string
 * equal to the remembered id grants the purchase to the entry at the saved index.
 */
using UnityEngine;
using System;

public class IOSAPP : MonoBehaviour {


    public static IOSAPP iosApp;
    private static bool isExist = false;

    [SerializeField]
    private LoopAnimation loading;
    private string payCode = null;
    private int index;

    void Start() {
        iosApp = this;
        name = "UGameObject";//这里的名字必须和object-c里的一样   

    }
    private void Awake() {
        // isExist is static, so it survives scene loads; any later copy destroys its own
        // GameObject, and only the first one stays.
        if (isExist)
        {
            Destroy(gameObject);
            return;
        }
        isExist = true;
        DontDestroyOnLoad(gameObject);

    }


    /// <summary>
    /// 隐藏错误显示地方，防止退款利用
    /// </summary>
    /// <param name="money"></param>
    public void InitBuy(int money, int ind)
    {
        // payCode and index are overwritten by each call, so the callback can match only the
        // latest pending purchase.
        payCode = " ";
        index = ind;
        // Off iPhone, JailBroken returns false and PurchaseItem sends nothing, so this branch runs
        // but no purchase starts.
        if (UnityiSOKit.JailBroken() != true)
        {
            switch (money)
            {
                case 6:
                    payCode = "com.god.puzzle.price6";
                    break;
                case 18:
                    payCode = "com.god.puzzle.price18";
                    break;
                case 30:
                    payCode = "com.god.puzzle.price30";
                    break;

                case 60:
                    payCode = "com.god.puzzle.price60";
                    break;
                case 108:
                    payCode = "com.god.puzzle.price108";
                    break;

                // A price other than 6, 18, 30, 60 or 108 leaves the product id as a single space,
                // and that id is still passed to PurchaseItem.
                default:
                    payCode = " ";
                    break;
            }
            loading.ShowLoading();
            UnityiSOKit.PurchaseItem(payCode);
        }
        else
        {
            UnityiSOKit.ShowWarningBox("本次购买失败!", " ");
        }
    }


    private void iOSIAPCallback(string msg)
    {
        Debug.Log("This is iOSIAPCallback" + payCode);
        // Only a string equal to the remembered id counts as success; any other string shows a
        // failure box with the received text.
        if (msg.CompareTo(payCode) == 0)
        {
            GlobeData_UI.GetInstance.mySetCashDataLists[index].getPayNow();
        }
        else
        {
            UnityiSOKit.ShowWarningBox("购买失败!", msg);
        }
        loading.HideLoading();
    }

    /// <summary>
    /// 隐藏错误显示地方，防止退款利用
    /// </summary>
    /// <param name="cancel"></param>
    private void CancelBuy(string cancel) {
        loading.HideLoading();
        UnityiSOKit.ShowWarningBox("购买取消!", " ");
    }
}
