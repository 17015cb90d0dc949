using UnityEngine;

/// <summary>
/// 测试本地推送
/// </summary>
public class Test : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnGUI()
    {
        // Immediate-mode GUI: the button is redrawn on every OnGUI call and returns true only for
        // the click event.
        if (GUI.Button(new Rect(100,40,150,50),"3秒本地推送测试")) {
            Debug.Log(System.DateTime.Now.AddSeconds(3));
            LocalPush.NotificationMessage("3秒本地推送测试", System.DateTime.Now.AddSeconds(5), false);
        }
    }
}
