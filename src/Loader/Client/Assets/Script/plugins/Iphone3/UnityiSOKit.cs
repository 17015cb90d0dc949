using UnityEngine;
using System.Runtime.InteropServices;
/// <summary>
/// Wrappers over functions linked into the iOS player through "__Internal". Each public method
/// calls native code only on iPhone; elsewhere it does nothing and the bool queries return false.
/// </summary>
public class UnityiSOKit : MonoBehaviour
{

    #region iOS IAP波抬接口

    /// <summary>
    /// iOS IAP, StoreKit.framework
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _starup();
    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="strTitle"></param>
    /// <param name="strText"></param>
    [DllImport("__Internal")]
    private static extern void _showWarningBox(string strTitle, string strText);

    /// <summary>
    /// 初始化商店
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _iniStore();

    /// <summary>
    /// 是否开启支付权限
    /// </summary>
    /// <returns></returns>
    [DllImport("__Internal")]
    private static extern bool _canProcessPayments();
    
    /// <summary>
    /// 是否在处理支付
    /// </summary>
    /// <returns></returns>
    [DllImport("__Internal")]
    private static extern bool _isProcessPayments();

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="identifier"></param>
    [DllImport("__Internal")]
    private static extern void _purchaseItem(string identifier);


    /// <summary>
    /// 判断手机是否越狱
    /// </summary>
    [DllImport("__Internal")]
    private static extern bool _jailBroken();
    #endregion

    #region Unity3D IOS交互

    /// <summary>
    /// 启动接口环境
    /// </summary>
    public static void Start() {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _starup();
        }
    }
  

    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="strTitle"></param>
    /// <param name="strText"></param>
    public static void ShowWarningBox(string strTitle, string strText)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _showWarningBox(strTitle, strText);
        }
    }


    /// <summary>
    /// 初始化IAP相关接口
    /// </summary>
    public static void Init()
    {
        Start();
        IniIAPStore();
    }

    /// <summary>
    /// 初始化商店
    /// </summary>
    public static void IniIAPStore()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _iniStore();
        }
    }

    /// <summary>
    /// 是否开启支付权限
    /// </summary>
    /// <returns></returns>
    public static bool CanProcessPayments()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _canProcessPayments();
        }

        // Off iOS, payments are reported as unavailable.
        return false;
    }

    /// <summary>
    /// 是否在处理支付
    /// </summary>
    /// <returns></returns>
    public static bool IsProcessPayments()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _isProcessPayments();
        }

        return false;
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="identifier"></param>
    public static void PurchaseItem(string identifier)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _purchaseItem(identifier);
        }
    }

    /// <summary>
    /// 是否越狱
    /// </summary>
    /// <returns></returns>
    public static bool JailBroken()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _jailBroken();
        }

        // Returning false off-device lets InitBuy go on to PurchaseItem, which then does nothing
        // outside iOS.
        return false;
    }
    #endregion
}
