/*
 * At Start, scales this object in x and y by the ratio of the screen aspect to the
 * with_screen_currnet:height_screen_current design aspect. For example, 1080x2400 (0.45) against
 * 9:16 (0.5625) gives a factor of 0.8.
 */
using UnityEngine;



public class PAdativeScale : MonoBehaviour
{
    public bool isAdativeOnStart = true;
    public float with_screen_currnet = 9;
    public float height_screen_current = 16;

    public float x_current = 1;
    public float y_current = 1;
    
    void Start()
    {
        if (isAdativeOnStart)
        {
            float x = Screen.width;
            float y = Screen.height;

            float rate = x / y;
            float rate2 = with_screen_currnet / height_screen_current;

            transform.localScale = new Vector3(x_current * rate / rate2, y_current * rate / rate2, 1f);
        }
        
    }
}
