/*
 * Cycles the textures in texs on either a Renderer's material or a UITexture, chosen by
 * isUITexture, using a coroutine selected by playMode. Playback starts after delayTime from Start
 * or OnEnable when the matching flag is set, or when play is called. play stops all running
 * coroutines first, so only one mode runs at a time. Each frame lasts frameOfTime, and
 * frameOfTimeInterval is the pause between passes.
 */
using UnityEngine;
using System.Collections;

public class PlayFrameAnimation : MonoBehaviour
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

    }

    public Texture[] texs;

    public bool isPlayOnStart = false;


    public bool isOnEnable = false;

    /// <summary>
    /// With NULL, play starts nothing and only stops the current animation.
    /// </summary>
    public PlayMode playMode = PlayMode.NULL;

    /// <summary>
    /// Used when isUITexture is false, and uiTexture when it is true; only the chosen one needs to
    /// be set.
    /// </summary>
    public Renderer myRenderer;

    public bool isUITexture;

    public UITexture uiTexture;

    public float frameOfTime = 0.02f;

    public float frameOfTimeInterval = 0.4f;

    public float delayTime = 1f;

    public int playTimes = 2;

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
        StopAllCoroutines();
        switch (playMode)
        {
            case PlayMode.ONCE:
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

        }
    }



    IEnumerator startPlayOnce()
    {
        if (texs == null)
            yield break;
        // Plays each texture once and leaves the last one on screen.
        for (int i = 0; i < texs.Length; i++)
        {
            if (!isUITexture)
            {
                // Renderer.material gives this renderer its own material instance, so objects
                // sharing the material are not changed.
                myRenderer.material.mainTexture = texs[i];

            }
            else
            {
                uiTexture.mainTexture = texs[i];

            }

            yield return new WaitForSeconds(frameOfTime);




        }
    }

    IEnumerator startPlayLoop()
    {
        if (texs == null)
            yield break;
        int index = 0;
        while (true)
        {
            if (!isUITexture)
            {
                myRenderer.material.mainTexture = texs[index];

            }
            else
            {
                uiTexture.mainTexture = texs[index];

            }

            index = (index + 1 >= texs.Length ? 0 : index + 1);

            yield return new WaitForSeconds(frameOfTime);
        }
    }


    IEnumerator startPlayLoopInterval()
    {
        if (texs == null)
            yield break;
        int index = 0;
        while (true)
        {
            if (!isUITexture)
            {
                myRenderer.material.mainTexture = texs[index];

            }
            else
            {
                uiTexture.mainTexture = texs[index];

            }


            // Each pass ends with a frameOfTimeInterval pause before restarting at the first
            // texture.
            if (index + 1 >= texs.Length)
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

    IEnumerator startPlayLoopTimes()
    {
        if (texs == null)
            yield break;
        int index = 0;

        int count = 0;
        while (true)
        {
            if (!isUITexture)
            {
                myRenderer.material.mainTexture = texs[index];

            }
            else
            {
                uiTexture.mainTexture = texs[index];

            }


            if (index + 1 >= texs.Length)
            {
                index = 0;
                count++;
            }
            else
            {
                index = index + 1;
            }


            yield return new WaitForSeconds(frameOfTime);

            // Checked after the wait, so the last frame is held for frameOfTime. With 4 textures
            // and playTimes 2, 8 frames show.
            if (count >= playTimes)
            {
                break;
            }

        }
    }


    public void stop()
    {
        // Stops playback where it is; the current texture stays assigned.
        StopAllCoroutines();
    }

    void OnEnable()
    {
        if (isOnEnable)
        {
            // Unlike Start, this runs on every enable, so playback restarts after each re-enable.
            Invoke("play", delayTime);
 
        }
    }

}
