/*
 * Sets the attached UILabel's text to entry `index` of the shared text table whenever enabled.
 */
using UnityEngine;

public class TextCtrl : MonoBehaviour
{
    UILabel myLabel;
 
    public int index;
    CSVDataInfo chinese= CSVDataInfo.GetInstance;
 
    void OnEnable()
    {
        chinese.loadTextInfo();
        myLabel = transform.GetComponent<UILabel>();
        myLabel.text = chinese.TextInfosLanguage[index];
    }
 
}
