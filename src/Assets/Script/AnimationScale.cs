/*
 * Pulses one label from an NGUI label array. Over time_change units of time scaled by speed, the
 * label grows by scale_Increment and tints red, then returns to its saved scale and to white, and
 * may loop. startAnimation picks the label and restarts the coroutine, and restoreOldState stops
 * it and resets the label.
 */
using UnityEngine;
using System.Collections;

public class AnimationScale : MonoBehaviour {

    public bool isPlayOnStart = false;
    public Vector3 scale_Increment_ = new Vector3(0.1f,0.1f,0);
    public float time_change = 1.0f;
    private float speed = 1.0f;
    public bool isLoop = false;

    private Vector3 scale_Increment;
    private Vector3 oldScale;

    public int index = 0;
    public UILabel []uilabels;

	// Use this for initialization
	void Start () {
        // Caches the base scale of the starting label so the pulse always returns to it.
        oldScale = uilabels[index].transform.localScale;
        if(isPlayOnStart) startAnimation(isLoop,speed,index,1);
	}

    public void startAnimation(bool loop, float speed_, int index_, float p) {
        isLoop = loop;
        speed = speed_;
        // Re-caches only when the label changes, so restarting the same label mid-pulse does not
        // grow from an already enlarged scale.
        if (index_ != index) oldScale = uilabels[index_].transform.localScale;
        index = index_;
        scale_Increment = scale_Increment_ * p;
        // Stopping by name only affects coroutines started by name, which is why the start also
        // uses the name.
        StopCoroutine("changeState");
        StartCoroutine("changeState");
    }
    IEnumerator changeState()
    {
        float time_lerp = 0;

        while (true)
        {
            time_lerp += Time.deltaTime * speed;
            if (time_lerp >= time_change)
            {
                // Clamping makes the final frame land exactly on the base scale and white.
                time_lerp = time_change;
            }
            // With time_change 1 and time_lerp 0.75, the else branch uses t = 0.5, halfway back to
            // the base.
            if (time_lerp < time_change * 0.5f)
            {
                uilabels[index].color = Color.Lerp(Color.white, Color.red, time_lerp / (time_change * 0.5f));
                uilabels[index].transform.localScale = Vector3.Lerp(oldScale, oldScale + scale_Increment, time_lerp / (time_change * 0.5f));
            }
            else
            {
                uilabels[index].color = Color.Lerp(Color.red, Color.white, (time_lerp - time_change * 0.5f) / (time_change * 0.5f));
                uilabels[index].transform.localScale = Vector3.Lerp(oldScale + scale_Increment, oldScale, (time_lerp - time_change * 0.5f) / (time_change * 0.5f));
            }

            if (time_lerp >= time_change)
            {
                if (isLoop) time_lerp = 0;
                else break;
            }
            yield return null;
        }

    }

    public void restoreOldState()
    {
        StopAllCoroutines();
        isLoop = false;
        uilabels[index].transform.localScale = oldScale;
        uilabels[index].color = Color.white;
    }
	
}
