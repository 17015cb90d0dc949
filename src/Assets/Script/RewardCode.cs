/*
 * Redeems a reward code typed into an NGUI input. send checks the length and network reachability,
 * shows a lasting wait message and passes the code to ConnectServer, which reports back through
 * sendSucceed or sendFail. A success closes the panel and updates the money value in GlobeData_UI.
 * Short prompts run on a timed coroutine that startPromptionForever cancels.
 */
using System;
using UnityEngine;
using System.Collections;

public class RewardCode : MonoBehaviour {

    public ConnectServer connectServer;
    public UIInput uiInput;
    public UILabel promptionLabel;
    public GameObject rewardG;


    public int send_text_length = 10;
    public float time_promption = 0.5f;

    String pleaseEnterCode = "请输入兑换码";


	// Use this for initialization
	void Start () {
        // Typing is capped at the same length that send later requires exactly.
        uiInput.characterLimit = send_text_length;
	}

    public void send() {
        String send_text = uiInput.value;
        if (send_text.Length != send_text_length) {
            sendException("the length of the text is not 12 !");
            StartCoroutine(startPromptingOnce("请输入"+ send_text_length+ "位字符！"));
            return;
        }
        Debug.Log("send_text : " + send_text);

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            sendException("the internet is not reachable !");
            StartCoroutine(startPromptingOnce("请检查网络 !"));
            return ;
        }

        // Cancels any running timed prompt, so its timer cannot clear this waiting message.
        startPromptionForever("兑换中......请稍等......");

        connectServer.connectCode(send_text,this);
    }

    public void breakOut() {
        rewardG.SetActive(false);
        promptionLabel.text = string.Empty;
        connectServer.breakOutConnect();
        Debug.Log("to close the code !");
        // Puts the placeholder prompt back so the panel reopens empty of the last code.
        uiInput.text = pleaseEnterCode;
    }


    public void sendSucceed(long id, int count) {
        // Only an id of -1 counts as success, and any other id is logged and sent to sendFail.
        if (id == -1) {
            
            rewardG.SetActive(false);
            uiInput.text = pleaseEnterCode;

            // The value is read before the change so the statistics call can report both old and
            // new amounts.
            int oldCount = GlobeData_UI.GetInstance.pullIntData(KeyType.MONEY);
            GlobeData_UI.GetInstance.changeIntData(KeyType.MONEY, count);
            GlobeData_UI.GetInstance.UICtrl.showTheUIData();
            Debug.Log("兑换成功 ! 得到猫币 ："+count);
            StartCoroutine(startPromptingOnce("兑换成功"));

            UmengStatistics.sendCoin("兑换码礼包", count, oldCount);

        } else {
            Debug.Log("code id ： "+id);
            sendFail("id 错误！");
        }
    }

    public void sendFail(String text) {
        Debug.Log("send fail : " + text);
        StartCoroutine(startPromptingOnce("兑换失败 ：" + text));
    }

    public void sendException(String text) {
        StartCoroutine(startPromptingOnce("兑换失败 ：" + text));
        Debug.Log("send error : " + text);
    }

    IEnumerator startPromptingOnce(string text) {
        promptionLabel.text = text;
        promptionLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(time_promption);
        promptionLabel.text = string.Empty;
        promptionLabel.gameObject.SetActive(false);
    }

    void startPromptionForever(string text)
    {
        // This also cancels any startPromptingOnce timer, so the text stays until something
        // replaces it.
        StopAllCoroutines();
        promptionLabel.text = text;
        promptionLabel.gameObject.SetActive(true);
    }
}

/// <summary>
/// Holds a message string and logs it on construction; toString returns it and is separate from
/// Object.ToString.
/// </summary>
class BeforeSendException : Exception {
    string exceptionStr;
    public BeforeSendException(string str)
    {
        exceptionStr = str;
        Debug.Log("exceptionStr : " + exceptionStr);
    }

    public string toString() {
        return exceptionStr;
    }
}
