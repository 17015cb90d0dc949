/*
 * Animates the boss helper. setPosition picks one of four screen anchors at random, places the
 * helper just off that anchor with matching scale and tilt, slides it in and swings its arm
 * through the elurs rotations. setUnActive slides it back out and disables it after 0.2 s. The
 * index chosen in setPosition selects entries from every parallel array and is reused when hiding,
 * so setPosition must run before setUnActive.
 */
using UnityEngine;
using System.Collections;

public class BossAction : MonoBehaviour {
    public GameObject targetG;
    public Vector3[] elurs;
    public float[] time_rotate;
    public bool isRunOnStart;
    public Transform point;
    private SelfAnchor selfAnchor;
    public iTween.EaseType iTET = iTween.EaseType.easeOutBack;
    /// <summary>
    /// This array and the four below are read with the same index, so each must keep selfFs's
    /// length and order.
    /// </summary>
    SelfAnchor.Fashion[] selfFs=new SelfAnchor.Fashion[]{SelfAnchor.Fashion.LEFT_BOTTOM,SelfAnchor.Fashion.RIGHT_BOTTOM,
                                                            SelfAnchor.Fashion.CENTER_LEFT,SelfAnchor.Fashion.CENTER_RIGHT};
    Vector3[] dogPos = new Vector3[] { new Vector3(0.2f,0.2f,0f), new Vector3(-0.2f, 0.2f, 0f),
                                            new Vector3(0.15f, 0, 0), new Vector3(-0.15f, 0, 0) };
    Vector3[] dogOffsetPos = new Vector3[] { new Vector3(-0.2f, -0.2f, 0f), new Vector3(0.2f, -0.2f, 0f),
                                                new Vector3(-1f, 0f, 0), new Vector3(1f, 0f, 0) };
    /// <summary>
    /// A negative x scale mirrors the sprite for the two right-hand anchors.
    /// </summary>
    Vector3[] dogScale = new Vector3[] { new Vector3(0.3f, 0.3f, 1), new Vector3(-0.3f, 0.3f, 1f),
                                                new Vector3(0.3f, 0.3f, 1f), new Vector3(-0.3f, 0.3f, 1f) };
    Vector3[] dogElur = new Vector3[] { new Vector3(0, 0, -30), new Vector3(0, 0, 30),
                                        new Vector3(0, 0, -30), new Vector3(0, 0, 30) };
    int index;
	// Use this for initialization
	void Start () {
        if (isRunOnStart)
        {
            rotateArm();
        }
	}

    public void rotateArm()
    {
        StartCoroutine("startRotate");
    }
    IEnumerator startRotate()
    {
        int length = elurs.Length;
        // time_rotate must have at least as many entries as elurs; each step waits its own
        // duration before the next rotation starts.
        if (length == 0) { yield break; }
        // Resets the arm to 40 degrees, so every swing sequence begins from the same pose.
        targetG.transform.eulerAngles = new Vector3(0, 0, 40);
        for (int i = 0; i < length; i++)
        {
            iTween.RotateTo(targetG, iTween.Hash("rotation", elurs[i], 
                "easetype", iTET,"time",time_rotate[i],"islocal",true,"delay",.2f));
            yield return new WaitForSeconds(time_rotate[i]);
        }
    }

    public void setPosition(Camera camera_)
    {
        index = Random.Range(0, selfFs.Length);
        if (selfAnchor == null)
        {
            selfAnchor = camera_.gameObject.AddComponent<SelfAnchor>();
        }
        // The helper starts at the anchor plus dogOffsetPos, then tweens to the anchor plus
        // dogPos; for LEFT_BOTTOM it moves from (-0.2, -0.2) to (+0.2, +0.2) around the anchor.
        transform.position = selfAnchor.getAnchor(selfFs[index], camera_) + dogOffsetPos[index];
        transform.localScale = dogScale[index];
        transform.eulerAngles = dogElur[index];
        gameObject.SetActive(true);
        //乳狗出现
        iTween.MoveTo(gameObject, iTween.Hash("position",selfAnchor.getAnchor(selfFs[index], camera_)+dogPos[index],
                                                "time",.2f,"easetype",iTET));
        rotateArm();
    }
    //乳狗隐藏
    public void setUnActive()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", selfAnchor.getAnchor(selfFs[index], null) + dogOffsetPos[index],
                                               "time", .2f, "easetype", iTET));
        Invoke("setUnenable", .2f);
    }
    void setUnenable()
    {
        gameObject.SetActive(false);
        // Removes leftover iTween components, so a later setPosition starts without stale tweens.
        iTween[] iTs = gameObject.GetComponents<iTween>();
        for (int i=0;i<iTs.Length;i++)
        {
            Destroy(iTs[i]);
        }
    }
}
