/*
 * A loading spinner. ShowLoading positions the root, activates the child object and starts a
 * coroutine that turns LoopObjs a further -30 degrees about z every two frames. HideLoading
 * deactivates the child and stops that coroutine. Twelve steps make a full turn, so one turn takes
 * 24 frames.
 */
using UnityEngine;
using System.Collections;

public class LoopAnimation : MonoBehaviour
{
    public GameObject LoopObjs;
    public GameObject chidlObj;

    private IEnumerator Loop()
    {
        int i = 0;
        while (true)
        {
            i++;
            LoopObjs.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -30 * i));

            for (int j = 0; j < 2; j++)
            {
                yield return new WaitForEndOfFrame();
            }

        }
    }



    public void ShowLoading()
    {
        // In the scene named "xiao3" the root moves 110 units along x; every other scene puts it
        // at the origin.
        if (Application.loadedLevelName == "xiao3")
        {
            transform.root.localPosition = new Vector3(110, 0, 0);
        }
        else
        {
            transform.root.localPosition = new Vector3(0, 0, 0);
        }
        chidlObj.SetActive(true);
        Debug.Log("This is ShowLoading");
        // The coroutine is started by name so that HideLoading can stop it with
        // StopCoroutine("Loop").
        StartCoroutine("Loop");

    }


    public void HideLoading()
    {
        chidlObj.SetActive(false);
        StopCoroutine("Loop");
    }
}
