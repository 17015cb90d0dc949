/*
 * Moves this object with iTween over one second from one to two. The curve is sampled into
 * pathCount + 1 points, and both of its middle control points sit at (hSliderValue1,
 * hSliderValue0, 0).
 */
using UnityEngine;

public class MyBezier : MonoBehaviour
{
    public float hSliderValue0 = 0.0f;

    public float hSliderValue1;

    public int pathCount = 50;

    public Vector3 one;
    public Vector3 two;
    public void rotateToMove(Vector3 pos1, Vector3 pos2)
    {
        one = pos1;
        two = pos2;

        move();
    }

    private void move()
    {
        Vector3[] path = new Vector3[pathCount + 1];

        Bezier bcurve = new Bezier(one, new Vector3(hSliderValue1, hSliderValue0, 0), new Vector3(hSliderValue1, hSliderValue0, 0), two);

        for (int i = 0; i <= pathCount; i++)
        {
            // Samples t from 0 to 1 in steps of 1/pathCount; with 50 that is 0, 0.02, ..., 1, so
            // both end points are included.
            path[i] = bcurve.GetPointAtTime(i * (1f / pathCount));
        }

        iTween.MoveTo(this.gameObject, iTween.Hash("path", path, "time", 1f));



    }
}
