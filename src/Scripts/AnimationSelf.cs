/*
 * Drives one intro element's entrance with iTween, either as a local move between two path points
 * or as a spin-scale-fade-in. In both cases the attached label is revealed shortly before the
 * motion ends.
 */
using UnityEngine;

public class AnimationSelf : MonoBehaviour {
    public Vector3[] path;
    public UILabel uilabel;
    public iTween.EaseType iet = iTween.EaseType.easeInExpo;
    public float time_move = 1f;
    public float time_rotate = 1f;
    public void playMoving()
    {
        // path must hold exactly a start and an end point; any other length logs a warning and
        // does nothing.
        if (path.Length != 2)
        {
            Debug.LogWarning("the length is error !");
            return;
        }
        transform.localPosition = path[0];
        gameObject.SetActive(true);
        iTween.MoveTo(gameObject,iTween.Hash("position",path[1],"easetype",iet,"islocal",true,"time",time_move));
        // With time_move at 1, the label appears at 0.9 s, just before the move finishes.
        Invoke("playTypewriterEffect", time_move*.9f);
    }
    public void playRotating()
    {
        gameObject.SetActive(true);
        iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0,0,675),"easetype",iet,"time",time_rotate));
        iTween.ScaleFrom(gameObject, new Vector3(2f, 2f, 2f), time_rotate * .9f);
        // Alpha is snapped to 0 first, so the fade-in always starts from invisible.
        TweenAlpha.Begin(gameObject, 0, 0);
        TweenAlpha.Begin(gameObject, time_rotate * .7f, 1f);
        Invoke("playTypewriterEffect", time_rotate * 0.7f);
    }
    public void changeAlpha()
    {
        TweenAlpha.Begin(gameObject, .5f, 0.1f);
    }
    void playTypewriterEffect()
    {
        uilabel.gameObject.SetActive(true);
    }
}
