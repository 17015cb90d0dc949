using UnityEngine;

//cubic Bezier curve: from p0 to p1, pulled by the control points c0 and c1
public class Bezier
{
    private Vector3 p0;
    private Vector3 c0;
    private Vector3 c1;
    private Vector3 p1;

    public Bezier(Vector3 p0, Vector3 c0, Vector3 c1, Vector3 p1)
    {
        this.p0 = p0;
        this.c0 = c0;
        this.c1 = c1;
        this.p1 = p1;
    }

    //t: 0 at p0, 1 at p1
    public Vector3 GetPointAtTime(float t)
    {
        float u = 1f - t;
        return u * u * u * p0 + 3f * u * u * t * c0 + 3f * u * t * t * c1 + t * t * t * p1;
    }
}
