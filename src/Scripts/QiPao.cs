/*
 * Gives an object a squash-and-stretch animation built in code, optionally with a hop, and can put
 * it back to a rest state. CreatNewAnimation builds the "test" clip on the legacy Animation
 * component once, then plays it. With WrapMode.Once, a coroutine restores unit scale and zero
 * local position after one second. initState can restore the object at any time.
 */
using UnityEngine;
using System.Collections;

public class QiPao : MonoBehaviour {

    public void CreatNewAnimation(WrapMode wp, JumpState state)
    {
        if (animation == null)
            gameObject.AddComponent<Animation>();

        // The clip is built from the scale and local y seen on the first call only. E.g. scale (1,
        // 1, 1) gives x 1.1 → 1 → 1.1 and y 0.9 → about 1.011 → 0.9 over 0.8 s. Later calls reuse
        // the clip, so their JumpState has no effect.
        if (animation.GetClip("test") == null)
        {
            Debug.Log("creat animationClip");
            float tempX = transform.localScale.x;
            float tempY = transform.localScale.y;
            float tempZ = transform.localScale.z;

            float tempPosY = transform.localPosition.y;

            float tempMaxX = tempX/10;
            float tempMindY = tempY / 90;

            float tempJump = tempY / 5;

            AnimationCurve curveX = new AnimationCurve();
            AnimationCurve curveY = new AnimationCurve();
            AnimationCurve curveZ = new AnimationCurve();

            curveX.AddKey(0f, tempX + tempMaxX);
            curveX.AddKey(0.4f, tempX);
            curveX.AddKey(0.8f, tempX + tempMaxX);

            curveY.AddKey(0f, tempY - tempMaxX);
            curveY.AddKey(0.4f, tempY + tempMindY);
            curveY.AddKey(0.8f, tempY - tempMaxX);

            curveZ.AddKey(0f, tempZ);

            AnimationClip aniC = new AnimationClip();

            aniC.SetCurve(string.Empty, typeof(Transform), "localScale.x", curveX);
            aniC.SetCurve(string.Empty, typeof(Transform), "localScale.y", curveY);
            aniC.SetCurve(string.Empty, typeof(Transform), "localScale.z", curveZ);

            if (state == JumpState.Jump)
            {
                AnimationCurve curveLocPosy = new AnimationCurve();

                curveLocPosy.AddKey(0f, tempPosY);
                curveLocPosy.AddKey(0.4f, tempPosY + tempJump);
                curveLocPosy.AddKey(0.8f, tempPosY);

                aniC.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveLocPosy);
            }

            animation.AddClip(aniC, "test");
        }

        animation.wrapMode = wp;

        animation.Play("test");

        if (wp == WrapMode.Once)
        {
            // Cancels any pending reset, so only the latest one-shot play restores the state.
            StopAllCoroutines();
            StartCoroutine(changeNoraml(1f));
        }
    }

     IEnumerator changeNoraml(float t)
    {
        yield return new WaitForSeconds(t);

        initState(Vector3.one);
    }

    public void initState(Vector3 pos, bool isLocal, Vector3 scale)
    {
        animation.Stop("test");
        if (isLocal)
        {
            transform.localPosition = pos;
        }
        else
        {
            transform.position = pos;
        }
        transform.localScale = scale;
    }

    public void initState(Vector3 scale)
    {
        animation.Stop("test");
        transform.localScale = scale;
        transform.localPosition = Vector3.zero;

    }
}
