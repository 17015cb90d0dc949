/*
 * After a short delay, shows a test-version notice with the 1-based current level when
 * isTestVersion is set, otherwise hides that label.
 */
using UnityEngine;
using System.Collections;

public class AboutVersion : MonoBehaviour
{
    public bool isTestVersion;
    public UILabel label_isTest;
	// Use this for initialization
	IEnumerator Start ()
    {
        yield return new WaitForSeconds(.1f);
        if (isTestVersion)
        {
            label_isTest.text="内测版本禁止商用 : level-"+(CalScore.GetInstance.curLevel+1);
            label_isTest.gameObject.SetActive(true);
        }
        else { label_isTest.gameObject.SetActive(false);    }
	}
	
}
