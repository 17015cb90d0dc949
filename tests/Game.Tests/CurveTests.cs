using UnityEngine;
using Xunit;

public class CurveTests
{
    // a moved tile must come to rest exactly on its cell
    [Fact]
    public void SpringStartsAtFromAndEndsAtTo()
    {
        Assert.Equal(2f, iTweenLerp.spring(2f, 7f, 0f), 4);
        Assert.Equal(7f, iTweenLerp.spring(2f, 7f, 1f), 4);
    }

    // MyBezier's path runs from one point to the other, pulled by the control points
    [Fact]
    public void BezierRunsFromFirstToLastPointThroughTheCubicMidpoint()
    {
        Bezier b = new Bezier(new Vector3(0, 0, 0), new Vector3(0, 3, 0), new Vector3(3, 3, 0), new Vector3(3, 0, 0));
        Vector3 start = b.GetPointAtTime(0f), mid = b.GetPointAtTime(0.5f), end = b.GetPointAtTime(1f);
        Assert.Equal(0f, start.x, 4); Assert.Equal(0f, start.y, 4);
        // At t = 0.5 the cubic weights are 1/8, 3/8, 3/8, 1/8: x = (0 + 0 + 9 + 3) / 8 = 1.5 and y
        // = (0 + 9 + 9 + 0) / 8 = 2.25.
        Assert.Equal(1.5f, mid.x, 4); Assert.Equal(2.25f, mid.y, 4);
        Assert.Equal(3f, end.x, 4); Assert.Equal(0f, end.y, 4);
    }
}
