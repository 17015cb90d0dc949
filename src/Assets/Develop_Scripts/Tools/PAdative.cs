/*
 * Fits a target object to the camera view at depth dis. It finds the world-space bottom-left,
 * top-right and center of the view, sets the target's scale from those extents and style, then
 * places it by fashion and adds offset. Scale values are treated as world sizes, so edge
 * placements shift by half the width or height. It runs from Start when isOnStart is set, or on a
 * setAdaptive call, and finally activates this object.
 */
using UnityEngine;

public class PAdative : MonoBehaviour
{
    public enum Style
    {
        BACKGROUND,
        X,
        Y,
        XY
    }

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
        RIGHT_TOP,
        Y_BOTTOM,

        Y_TOP,
    }

    public GameObject target;

    public Camera camera_;

    public float dis = 1;


    public Style style = Style.BACKGROUND;

    public float scale_x_show = 1;


    public float scale_y_show = 1;

    public Vector3 offset = new Vector3(0, 0, 0);

    public Fashion fashion = Fashion.CENTER;

    public bool isOnStart  =false;

    void Start()
    {
        if (isOnStart)
        {
            setAdaptive();
        }
    }

    /// <summary>
    /// Fractions of the view height kept free at the top and bottom, used only by Y_TOP and
    /// Y_BOTTOM.
    /// </summary>
    public float ui_top ;
    public float ui_bottom;

    public void setAdaptive()
    {
        // A missing camera falls back to Camera.main, and a missing target to this object.
        if (camera_ == null)
        {
            camera_ = Camera.main;
        }

        if (target == null)
        {
            target = this.gameObject;
        }
        

        Vector3 pt1 = camera_.ViewportToWorldPoint(new Vector3(0, 0, dis));

        Vector3 pt2 = camera_.ViewportToWorldPoint(new Vector3(1f, 1f, dis));

        Vector3 pt_center = camera_.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, dis));
        // BACKGROUND always fills the whole view, so any show fractions set on it are reset to 1.
        if (style == Style.BACKGROUND)
        {

            scale_x_show = 1;

            scale_y_show = 1;
        }

        float target_x = (pt2.x - pt1.x) * scale_x_show;

        float target_y = (pt2.y - pt1.y) * scale_y_show;

        switch (style)
        {
            case Style.BACKGROUND:
                {
                    target_x /= scale_x_show;
                    target_y /= scale_y_show;


                }
                break;
            case Style.X:
                {
                    // X keeps the target's current aspect. With a view 10 wide, scale_x_show 0.5
                    // and localScale (2, 1), the width becomes 5 and the height 2.5.
                    target_y = (target.transform.localScale.y / target.transform.localScale.x) * target_x;


                }
                break;
            case Style.Y:
                {
                    target_x = (target.transform.localScale.x / target.transform.localScale.y) * target_y;

                }
                break;
            // XY applies the two fractions independently, so the aspect can change.
            case Style.XY:
                {


                }
                break;

        }



        // Depth dis is also written into the z scale.
        target.transform.localScale = new Vector3(target_x, target_y, dis);


       Vector3 temp_pos = pt_center;

        switch (fashion)
        {
            case Fashion.CENTER:
                temp_pos = pt_center;
                break;
            case Fashion.CENTER_LEFT:
                // Edge and corner modes move inward by half the size, so the target's edge lines
                // up with the view edge.
                temp_pos = new Vector3(pt1.x + target_x / 2, pt_center.y, pt_center.z);
                break;
            case Fashion.CENTER_RIGHT:
                temp_pos = new Vector3(pt2.x - target_x / 2, pt_center.y, pt_center.z);
                break;
            case Fashion.CENTER_TOP:
                temp_pos = new Vector3(pt_center.x, pt2.y - target_y / 2, pt_center.z);
                break;
            case Fashion.CENTER_BOTTOM:
                temp_pos = new Vector3(pt_center.x, pt1.y + target_y / 2, pt_center.z);
                break;
            case Fashion.LEFT_BOTTOM:
                temp_pos = new Vector3(pt1.x + target_x / 2, pt1.y + target_y / 2, pt1.z) ;
                break;
            case Fashion.LEFT_TOP:
                 temp_pos = new Vector3(pt1.x + target_x / 2, pt2.y - target_y / 2, pt1.z ) ;
                break;
            case Fashion.RIGHT_BOTTOM:
                temp_pos =new Vector3(pt2.x - target_x / 2, pt1.y + target_y / 2, pt1.z ) ;
                break;
            case Fashion.RIGHT_TOP:
                 temp_pos = new Vector3(pt2.x - target_x / 2, pt2.y - target_y / 2, pt1.z) ;
                break;
            case Fashion.Y_BOTTOM:
                // Example: a view height of 20 and ui_bottom 0.1 put the target's lower edge 2
                // units above the view bottom.
                temp_pos = new Vector3(pt_center.x, pt1.y + (pt2.y - pt1.y) * ui_bottom + target_y * 0.5f, pt_center.z);

                    break;

            case Fashion.Y_TOP:
                     temp_pos = new Vector3(pt_center.x, pt2.y - (pt2.y - pt1.y) * ui_top - target_y * 0.5f, pt_center.z);

               break;
           

        }

        target.transform.position = temp_pos + offset;

        this.gameObject.SetActive(true);
    }


}
