/*
 * Keeps on/off switches from the server announcement: Start requests it through connectServer, the
 * reply arrives via setSwitchs, and judgeIsOpenFriendRank checks the first byte.
 */
using UnityEngine;

public class CheckIsOpenThing : MonoBehaviour
{
    public static CheckIsOpenThing ciot;
    public ConnectServer connectServer;

    //服务器公告带来的三个开关，第一个是好友排行；没收到之前都关着
    sbyte[] switchs = new sbyte[3];

    void Awake()
    {
        ciot = this;
    }

    void Start()
    {
        connectServer.connectAnnouncement(this);
    }

    public void setSwitchs(sbyte[] s)
    {
        switchs = s;
    }

    /// <summary>
    /// True only when the first byte is exactly 1; any other value counts as off.
    /// </summary>
    public bool judgeIsOpenFriendRank()
    {
        return switchs[0] == 1;
    }
}
