/*
 * Returns the world position of a view anchor, which is the center, an edge midpoint or a corner,
 * at distance dis from a camera. Each anchor is cached the first time it is computed. Later calls
 * for the same anchor return the cached value and ignore the camera passed in and any change to
 * dis.
 */
using UnityEngine;

public class SelfAnchor : MonoBehaviour
{
    public enum Fashion
    {
        CENTER,
        CENTER_LEFT,
        CENTER_RIGHT,
        CENTER_TOP,
        CENTER_BOTTOM,
        LEFT_BOTTOM,
        LEFT_TOP,
        RIGHT_BOTTOM,
        RIGHT_TOP

    }


    public float dis = 3;

    /// <summary>
    /// One slot per Fashion value, indexed by its int value; the size 9 matches the nine members.
    /// </summary>
    private Vector3[] anchors = new Vector3[9];
    private bool[] isCaled = new bool[9];
    public Vector3 getAnchor(Fashion fashion, Camera camera_)
    {
        if (isCaled[(int)fashion])
        {
            return anchors[(int)fashion];
        }


        // Without a camera argument, the Camera on this object is used. If there is none,
        // Vector3.zero is returned and nothing is cached, so a later call can still compute the
        // anchor.
        if (camera_ == null)
        {
            camera_ = this.camera;
            if (camera_ == null)
            {
                return Vector3.zero;
            }
        }


        // pt1 is the bottom-left and pt2 the top-right of the view at depth dis.
        Vector3 pt1 = camera_.ViewportToWorldPoint(new Vector3(0, 0, dis));

        Vector3 pt2 = camera_.ViewportToWorldPoint(new Vector3(1f, 1f, dis));

        Vector3 pt_center = camera_.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, dis));

        Vector3 temp_pos;

        switch (fashion)
        {
            case Fashion.CENTER:
                temp_pos = pt_center;
                break;
            case Fashion.CENTER_LEFT:
                temp_pos = new Vector3(pt1.x, pt_center.y, pt_center.z);
                break;
            case Fashion.CENTER_RIGHT:
                temp_pos = new Vector3(pt2.x, pt_center.y, pt_center.z);
                break;
            case Fashion.CENTER_TOP:
                temp_pos = new Vector3(pt_center.x, pt2.y, pt_center.z);
                break;
            case Fashion.CENTER_BOTTOM:
                temp_pos = new Vector3(pt_center.x, pt1.y, pt_center.z);
                break;
            case Fashion.LEFT_BOTTOM:
                temp_pos = new Vector3(pt1.x, pt1.y, pt1.z);
                break;
            case Fashion.LEFT_TOP:
                temp_pos = new Vector3(pt1.x, pt2.y, pt1.z);
                break;
            case Fashion.RIGHT_BOTTOM:
                temp_pos = new Vector3(pt2.x, pt1.y, pt1.z);
                break;
            case Fashion.RIGHT_TOP:
                temp_pos = new Vector3(pt2.x, pt2.y, pt1.z);
                break;
            default:
                temp_pos = Vector3.zero;
                break;
        }

        isCaled[(int)fashion] = true;

        anchors[(int)fashion] = temp_pos;

        return temp_pos;
    }
}
