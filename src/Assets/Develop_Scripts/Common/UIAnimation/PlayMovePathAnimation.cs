/*
 * Plays an intro on this object. After delayTime it follows path with iTween, unless isCat is set
 * or the path has fewer than two points. It then shakes position and scale, and only after that
 * accepts clicks. OnClickThis replays the shake and blocks repeat clicks until changeNormal clears
 * isChanging.
 */
using UnityEngine;
using System.Collections;

public class PlayMovePathAnimation : MonoBehaviour
{
    public bool isCat;
    public Vector3[] path;

    public Vector3 shakePos = new Vector3(0.2f, 0.2f, 0);
    public Vector3 shakeScale = new Vector3(0.2f, 0.2f, 0);

    public float moveTime = 1;
    public float shakePosTime = 1;
    public float shakeSacleTime = 1;

    public float delayTime = 0;

    public iTween.EaseType iwt = iTween.EaseType.easeOutExpo;

    private bool isCanClick;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delayTime);
        if (path != null && path.Length > 1 && !isCat)
        {
            iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", moveTime, "islocal", true, "easetype", iwt));
        }

        // This wait runs even when no move was started, so the shake always begins delayTime +
        // moveTime after Start.
        yield return new WaitForSeconds(moveTime);
        iTween.ShakePosition(gameObject, iTween.Hash("amount", shakePos, "time", shakePosTime, "islocal", true));

        iTween.ShakeScale(gameObject, iTween.Hash("amount", shakeScale, "time", shakeSacleTime, "islocal", true));

        yield return new WaitForSeconds(shakePosTime);
        isCanClick = true;

    }

    private bool isChanging;
    public void OnClickThis()
    {
        if (!isCanClick || isChanging)
        {
            return;
        }
        isChanging = true;


        iTween.ShakePosition(gameObject, iTween.Hash("amount", shakePos, "time", shakePosTime, "islocal", true));

        iTween.ShakeScale(gameObject, iTween.Hash("amount", shakeScale, "time", shakeSacleTime, "islocal", true));

        // Releases the click lock a little after the scale shake ends; with shakeSacleTime 1 that
        // is 1.1 s.
        Invoke("changeNormal", shakeSacleTime * 1.1f);

    }

    void changeNormal()
    {
        isChanging = false;
    }
}
