/*
 * Drives a short-lived effect object that flies between board points, seen by the scene camera,
 * and UI points, seen by the UI camera. Each point is converted through screen space into the UI
 * effect camera's world. startFly tints the object by a piece tag and sends it to the matching
 * task icon. flyToElement, flyToPos_jewel and flyToTwoFromOne send it from a start point to a
 * board position. Every flight moves with iTween and then destroys the object, so each instance
 * flies once.
 */
using UnityEngine;

public class FlyToTarget : MonoBehaviour
{

    private CalScore calScore = CalScore.GetInstance;

    public Renderer one;
    public Renderer two;

    /// <summary>
    /// Static, so all instances share one colour cycle; each changeColorOne call takes the next of
    /// six colours.
    /// </summary>
    private static int rand_index = 0;

    /// <summary>
    /// The target is the first of task slots 0 to 2 whose sprite name equals the lower-cased tag,
    /// falling back to taskAll[0]. Only x and y move; the object keeps its z. It is destroyed 0.1 s
    /// after the 0.5 s move ends.
    /// </summary>
    public void startFly(Vector3 pos_start, string tag_)
    {
        gameObject.transform.position = calScore.camera_uieffect.ScreenToWorldPoint(calScore.camera_scene.WorldToScreenPoint(pos_start));

        ChangeColor(tag_);

        gameObject.SetActive(true);

        Vector3 pos_end = calScore.gameUICtrl.taskAll[0].transform.position;

        for (int i = 0; i < 3; i++)
        {
            if (tag_.ToLower() == calScore.gameUICtrl.myTaskSprite[i].spriteName)
            {
                pos_end = calScore.gameUICtrl.myTaskSprite[i].transform.position;
                break;
            }
        }

        Vector3 pos_end_w = calScore.camera_uieffect.ScreenToWorldPoint(calScore.camera_ui.WorldToScreenPoint(pos_end));

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(pos_end_w.x, pos_end_w.y, transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));

        Invoke("push", 0.6f);
    }

    private void push()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Sets the same tint on both renderers for the six known colour tags. Any other tag, including
    /// an empty one, leaves the materials unchanged.
    /// </summary>
    private void ChangeColor(string color)
    {
        if (one == null || two == null) return;

        if (color == "Green")
        {
            Color c = new Vector4(0.43529f, 0.85f, 0.0745f, 0.655f);
            one.material.SetColor("_TintColor", c);
            two.material.SetColor("_TintColor", c);
        }
        else if (color == "Yellow")
        {
            Color c = new Vector4(0.9882f, 0.898f, 0.17647f, 0.655f);
            one.material.SetColor("_TintColor", c);
            two.material.SetColor("_TintColor", c);
        }
        else if (color == "Orange")
        {
            Color c = new Vector4(0.8862f, 0.3647f, 0.1098f, 0.655f);
            one.material.SetColor("_TintColor", c);
            two.material.SetColor("_TintColor", c);
        }
        else if (color == "Blue")
        {
            Color c = new Vector4(0.502f, 0.267f, 0.85f, 0.655f);
            one.material.SetColor("_TintColor", c);
            two.material.SetColor("_TintColor", c);
        }
        else if (color == "Cyan")
        {
            Color c = new Vector4(0.9647f, 0.55686f, 0.7411f, 0.655f);
            one.material.SetColor("_TintColor", c);
            two.material.SetColor("_TintColor", c);
        }
        else if (color == "Red")
        {
            Color c = new Vector4(0.8588f, 0.3882f, 0.596f, 0.655f);
            one.material.SetColor("_TintColor", c);
            two.material.SetColor("_TintColor", c);
        }
    }

    /// <summary>
    /// Tints only renderer one, using the colour at rand_index and then advancing it, wrapping from
    /// 5 back to 0.
    /// </summary>
    public void changeColorOne()
    {
        if (one == null) return;

        if (rand_index == 0)
        {
            Color c = new Vector4(0.43529f, 0.85f, 0.0745f, 0.655f);
            one.material.SetColor("_TintColor", c);
        }
        else if (rand_index == 1)
        {
            Color c = new Vector4(0.9882f, 0.898f, 0.17647f, 0.655f);
            one.material.SetColor("_TintColor", c);
        }
        else if (rand_index == 2)
        {
            Color c = new Vector4(0.8862f, 0.3647f, 0.1098f, 0.655f);
            one.material.SetColor("_TintColor", c);
        }
        else if (rand_index == 3)
        {
            Color c = new Vector4(0.502f, 0.267f, 0.85f, 0.655f);
            one.material.SetColor("_TintColor", c);
        }
        else if (rand_index == 4)
        {
            Color c = new Vector4(0.9647f, 0.55686f, 0.7411f, 0.655f);
            one.material.SetColor("_TintColor", c);
        }
        else if (rand_index == 5)
        {
            Color c = new Vector4(0.8588f, 0.3882f, 0.596f, 0.655f);
            one.material.SetColor("_TintColor", c);
        }

        rand_index++;

        rand_index = (rand_index >= 6) ? 0 : rand_index;
    }

    /// <summary>
    /// Starts just above the step counter in the UI.
    /// </summary>
    public void flyToElement(Vector3 target,float t)
    {
        gameObject.transform.position = calScore.camera_uieffect.ScreenToWorldPoint(calScore.camera_ui.WorldToScreenPoint(calScore.gameUICtrl.myStep.transform.position + new Vector3(0,0.03f,0)));

        fly(target, t);
    }

    /// <summary>
    /// Starts at the fifth tool collider in the UI.
    /// </summary>
    public void flyToPos_jewel(Vector3 target,float t)
    {
        gameObject.transform.position = calScore.camera_uieffect.ScreenToWorldPoint(calScore.camera_ui.WorldToScreenPoint(calScore.gameUICtrl.toolsCollider[4].transform.position));

        fly(target, t);
    }

    /// <summary>
    /// Pushes the object one unit along z before showing it, then eases it to the target's
    /// projected x and y. Destroy is scheduled for the moment the move is timed to end.
    /// </summary>
    private void fly(Vector3 target,float t)
    {
        gameObject.transform.position = gameObject.transform.position + Vector3.forward;
        gameObject.SetActive(true);

        Vector3 end_pos = calScore.camera_uieffect.ScreenToWorldPoint(calScore.camera_scene.WorldToScreenPoint(target));

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(end_pos.x, end_pos.y, gameObject.transform.position.z), "easetype", iTween.EaseType.easeOutSine, "time", t));

        Invoke("push", t);
    }

    /// <summary>
    /// pos_start is used as given, with no camera conversion or z shift, so it must already be in
    /// the UI effect camera's world space.
    /// </summary>
    public void flyToTwoFromOne(Vector3 pos_start,Vector3 target,float t)
    {
        gameObject.transform.position = pos_start;
        gameObject.SetActive(true);
        Vector3 end_pos = calScore.camera_uieffect.ScreenToWorldPoint(calScore.camera_scene.WorldToScreenPoint(target));

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(end_pos.x, end_pos.y, gameObject.transform.position.z), "easetype", iTween.EaseType.easeOutSine, "time", t));

        Invoke("push", t);
    }


}
