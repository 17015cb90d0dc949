/*
 * Cycles a UISprite through spritNames in one of several coroutine modes chosen by playMode.
 * Playback starts after delayTime from Start or OnEnable, or when play is called. Each play call
 * stops every running coroutine first, so only one mode runs at a time. OnDisable calls stop,
 * which also removes the iTween tweens that the rotate mode adds. Each frame lasts frameOfTime,
 * and frameOfTimeInterval is the longer pause between passes.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayUISpritAnimation : MonoBehaviour
{
    public enum PlayMode
    {
        NULL,
        /// <summary>
        /// 播放一次
        /// </summary>
        ONCE,
        /// <summary>
        /// 循环播，不插话
        /// </summary>
        LOOP,
        /// <summary>
        /// 循环播，插话
        /// </summary>
        LOOP_INTERVAL,
        /// <summary>
        ///多遍，不插话 
        /// </summary>
        LOOP_TIMES,

        LOOP_ROTATE,

        Loop_PlayAnthor_INTERVAL

    }
    /// <summary>
    /// Set during the Loop_PlayAnthor_INTERVAL pause; starAnthorAni keeps swapping frames only
    /// while it is true.
    /// </summary>
    bool isStop;
    
    public string[] spritNames;

    public bool isPlayOnStart = false;

    public bool isOnEnable = false;

    public PlayMode playMode = PlayMode.NULL;


    public UISprite uiSprite;


    public float frameOfTime = 0.02f;

    public float frameOfTimeInterval = 0.4f;

    public float delayTime = 1f;

    public int playTimes = 2;

    /// <summary>
    /// World offset used by LOOP_ROTATE: each cycle starts dis to the right of and dis below the
    /// resting position.
    /// </summary>
    public float dis = 30;

    // Use this for initialization
    void Start()
    {
        if (isPlayOnStart)
        {
            Invoke("play", delayTime);
        }
    }

    public void play(PlayMode pm)
    {
        playMode = pm;

        play();
    }

    public void play()
    {
        // Coroutines cannot start on an inactive object, so play returns early when this object,
        // its parent or its root is inactive.
        if (gameObject.activeSelf == false || gameObject.activeSelf == false || transform.parent.gameObject.activeSelf == false || transform.root.gameObject.activeSelf == false)
        {
            Debug.Log("it is unactive !");
            return;
        }
        // Ends any earlier mode; with PlayMode.NULL nothing new starts, so play then only stops
        // playback.
        StopAllCoroutines();
        try
        {

            switch (playMode)
            {
                case PlayMode.ONCE:
                    // Modes are started by name so StopCoroutine can stop them with the same
                    // string, as starAnthorAni relies on.
                    StartCoroutine("startPlayOnce");
                    break;
                case PlayMode.LOOP:
                    StartCoroutine("startPlayLoop");
                    break;
                case PlayMode.LOOP_INTERVAL:
                    StartCoroutine("startPlayLoopInterval");
                    break;
                case PlayMode.LOOP_TIMES:
                    StartCoroutine("startPlayLoopTimes");
                    break;
                case PlayMode.LOOP_ROTATE:
                    StartCoroutine("startPlayLoopRotate");
                    break;
                case PlayMode.Loop_PlayAnthor_INTERVAL:
                    StartCoroutine("startPlay_Loop_PlayAnthor_INTERVAL");
                    break;


            }

        }
        catch (Exception ex)
        {
            Debug.LogWarning("dev lead cat : " + ex.Message);
        }
    }

    IEnumerator startPlayOnce()
    {
        if (spritNames == null)
            yield break;
        // Shows each name once, one every frameOfTime, and leaves the last one displayed.
        for (int i = 0; i < spritNames.Length; i++)
        {


            uiSprite.spriteName = spritNames[i];



            yield return new WaitForSeconds(frameOfTime);





        }
    }

    IEnumerator startPlayLoop()
    {
        if (spritNames == null)
            yield break;
        int index = 0;
        while (true)
        {



            uiSprite.spriteName = spritNames[index];


            index = (index + 1 >= spritNames.Length ? 0 : index + 1);

            yield return new WaitForSeconds(frameOfTime);
        }
    }


    IEnumerator startPlayLoopInterval()
    {
        if (spritNames == null)
            yield break;
        int index = 0;
        while (true)
        {


            uiSprite.spriteName = spritNames[index];


            // After the last frame the loop waits frameOfTimeInterval instead of frameOfTime, then
            // starts over.
            if (index + 1 >= spritNames.Length)
            {
                index = 0;

                yield return new WaitForSeconds(frameOfTimeInterval);
            }
            else
            {
                index = index + 1;

                yield return new WaitForSeconds(frameOfTime);
            }

        }
    }

    IEnumerator startPlay_Loop_PlayAnthor_INTERVAL()
    {
        if (spritNames == null)
            yield break;
        int index = 0;
        while (true)
        {


            uiSprite.spriteName = spritNames[index];


            // At the end of a pass, starAnthorAni alternates frames during the interval pause.
            // Clearing isStop and stopping it by name ends that before the next pass.
            if (index + 1 >= spritNames.Length)
            {
                index = 0;
                isStop = true;
                // Waiting to the end of the frame lets the pass's last frame render before the
                // alternate animation changes the sprite.
                yield return new WaitForEndOfFrame();
                StartCoroutine("starAnthorAni");
                yield return new WaitForSeconds(frameOfTimeInterval);
                isStop = false;
                StopCoroutine("starAnthorAni");
            }
            else
            {
                index = index + 1;

                yield return new WaitForSeconds(frameOfTime);
            }

        }
    }
    /// <summary>
    /// Alternates between the first two names, starting with index 0, because 1 becomes 2, which
    /// resets to 0. Each frame holds for ten frameOfTime plus one frame, and the array needs at
    /// least two names.
    /// </summary>
    IEnumerator starAnthorAni(){
        int index = 1;
        while (isStop)
        {
            index = index + 1;
            if (index > 1)
            {
                index = 0;
            }
            uiSprite.spriteName = spritNames[index];
            yield return new WaitForSeconds(frameOfTime * 10);
            yield return null;
        }
    }
    IEnumerator startPlayLoopTimes()
    {
        if (spritNames == null)
            yield break;
        int index = 0;

        int count = 0;
        while (true)
        {

            uiSprite.spriteName = spritNames[index];
            // Each frame is first set to its native size and then shrunk to 60%; for example,
            // 100x50 becomes 60x30.
            uiSprite.MakePixelPerfect();
            uiSprite.SetDimensions((int)(uiSprite.width * 0.6f), (int)(uiSprite.height * 0.6f));




            if (index + 1 >= spritNames.Length)
            {
                index = 0;
                count++;
            }
            else
            {
                index = index + 1;
            }


            yield return new WaitForSeconds(frameOfTime);

            // The count is checked after the wait, so the final frame stays up for frameOfTime.
            // With three names and playTimes 2, six frames are shown.
            if (count >= playTimes)
            {
                break;
            }

        }
    }





    IEnumerator startPlayLoopRotate()
    {
        if (spritNames == null)
            yield break;

        int index = 0;

        GameObject uipg = this.transform.gameObject;

        // Resting world position; each cycle slides back here, then jumps to the offset start
        // again.
        Vector3 posOld = transform.position;
        transform.position = posOld + new Vector3(dis, -dis, 0);
        while (true)
        {
            // Each cycle shows the first name, slides in over 3 intervals, tilts to -30 degrees on
            // z and back, and switches to the second name. It then hides at the offset for 3
            // intervals.
            uiSprite.enabled = true;

            uiSprite.spriteName = spritNames[0];

            transform.eulerAngles = Vector3.zero;

            iTween.MoveTo(uipg, posOld, frameOfTimeInterval * 3);

            yield return new WaitForSeconds(frameOfTimeInterval * 2.5f);

            iTween.RotateTo(uipg, new Vector3(0, 0, -30), frameOfTimeInterval);

            yield return new WaitForSeconds(frameOfTimeInterval);


            iTween.RotateTo(uipg, Vector3.zero, frameOfTimeInterval);

            yield return new WaitForSeconds(frameOfTimeInterval);

            uiSprite.spriteName = spritNames[1];

            yield return new WaitForSeconds(frameOfTimeInterval);

            transform.position = posOld + new Vector3(dis, -dis, 0);
            uiSprite.enabled = false;

            yield return new WaitForSeconds(frameOfTimeInterval * 3);


        }
    }



    public void stop()
    {
        // Destroying the iTween components also halts any move or rotate tween the rotate mode
        // left running.
        StopAllCoroutines();
        iTween[] ites = gameObject.GetComponents<iTween>();
        if (ites != null)
        {
            for (int i = 0; i < ites.Length; i++)
            {
                Destroy(ites[i]);
            }
        }
    }

    void OnEnable()
    {
        if (isOnEnable)
        {
            // Replays after delayTime on each enable; OnDisable has stopped playback, so a
            // re-enable starts from the first frame.
            Invoke("play", delayTime);
        }
    }

    void OnDisable()
    {
        stop();
    }






}
