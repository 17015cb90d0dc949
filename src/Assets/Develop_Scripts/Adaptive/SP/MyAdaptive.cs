/*
 * Sets the orthographic size of the Camera on this object from the screen aspect ratio, then
 * disables this component. It runs in Awake when isAdaptiveOnAwake is set, or whenever adaptive is
 * called. Screens at least as wide as the 640x960 design keep standardSize. Narrower screens get a
 * larger size, so the design width still fits.
 */
using UnityEngine;

public class MyAdaptive : MonoBehaviour
{
    public float standard_Screen_x = 640;
    public float standard_Screen_y = 960;

    public float standardSize = 7f;
    
    public float standardSize2 = 7.1f;

    
    public bool isAdaptiveOnTwo = true;

    public bool isAdaptiveOnAwake = true;

    
    void Awake()
    {
        if (isAdaptiveOnAwake)
        {
            adaptive();
        }
    }

    /// <summary>
    /// Stores the size first so the shared adaptive() uses it. The narrow-screen branch ignores it
    /// while isAdaptiveOnTwo is true.
    /// </summary>
    public void adaptive(float  size)
    {
        standardSize = size;

        adaptive();
    }

    public void adaptive()
    {
        Camera cam = this.camera;

        
        float now_Screen_x = Screen.width;

        float now_Screen_y = Screen.height;

        float now_rate = now_Screen_x/now_Screen_y;

        float standard_rate = standard_Screen_x/standard_Screen_y;

        // The 0.01 tolerance lets ratios just under the design ratio count as wide.
        if (now_rate >= standard_rate - 0.01f)
        {
            cam.orthographicSize = standardSize;


        }
        else
        {


            // Example: 1080x2160 gives 0.5 against 0.667, a factor of 0.75, so a size of 7.1
            // becomes about 9.47.
            cam.orthographicSize = (isAdaptiveOnTwo == true ? standardSize2 : standardSize) / (now_rate / (standard_rate));


        }


        this.enabled = false;
    }


}
