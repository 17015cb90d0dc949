using UnityEngine;

/// <summary>
/// Try to find the sides of the window by taking two main camera anchors(top left and bottom right), and get actual screen position. This is
/// to adjust viewport attach camera to show and localize parts that regulary seperated by main camera image
/// </summary>
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 min = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 max = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so bottomRight gives the rect's bottom edge. Values are
            // divided by the screen size to get 0-1 viewport units.
            Rect rect = new Rect(min.x / Screen.width, max.y / Screen.height, (max.x - min.x) / Screen.width, (min.y - max.y) / Screen.height);
            // Scales the orthographic size by the viewport's height fraction. For example,
            // fullSize 1 and a half-height viewport give 0.5.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
