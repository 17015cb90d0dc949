/*
 * Plays the intro sequence: each AnimationSelf moves in turn, and the last one spins in while the
 * others fade down. The level-select map then loads, and jump skips straight to that load.
 */
using UnityEngine;
using System.Collections;

public class AnimationStart : MonoBehaviour {
    public AnimationSelf[] animSelfs;
    public float[] time_waits;
	// Use this for initialization
	void Start () {
        StartCoroutine("playAnimation");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator playAnimation()
    {
        if (animSelfs == null) { yield break; }
        int length = animSelfs.Length;
        for(int i=0;i<length;i++)
        {
            if (i == length - 1)
            {
                animSelfs[i].playRotating();
                changeAlpha();
            }
            else { animSelfs[i].playMoving(); }
            // time_waits needs at least as many entries as animSelfs, one pause after each
            // element.
            yield return new WaitForSeconds(time_waits[i]);
        }
        StartLoading.sl.load("LevelSelectMap");
    }

    void changeAlpha()
    {
        for (int i = 0; i < animSelfs.Length-1; i++)
        {
            animSelfs[i].changeAlpha();
        }
    }

    public void jump()
    {
        StopAllCoroutines();
        StartLoading.sl.load("LevelSelectMap");
    }
}
