/*
 * Static helpers that build waypoint arrays for a move from pos_start to pos_end; the class keeps
 * no state. Each sets p to the unit direction from start to end, and o to Vector3.one made a unit
 * vector perpendicular to p by OrthoNormalize. It then scales both to half the start-to-end
 * distance d, so adding ±p and ±o around a position traces a loop of radius d about it.
 */
using UnityEngine;


public class RefreshEffect : MonoBehaviour {

    public static Vector3[] getPathForward(Vector3 pos_start, Vector3 pos_end)
    {
        Vector3[] path = new Vector3[6];

        Vector3 p = Vector3.Normalize(pos_end - pos_start);
        Vector3 o = Vector3.one;
        Vector3.OrthoNormalize(ref p,ref o);
        float d = Vector3.Distance(pos_end, pos_start) * 0.5f;
        p *= d;
        o *= d;

        path[0] = pos_start;
        // Four points around pos_end, at -o, +p, +o and -p in turn, then pos_end itself. For a
        // start of (0,0,0) and an end of (4,0,0), d is 2 and p is (2,0,0), so path[2] is (6,0,0)
        // and path[4] is (2,0,0).
        path[1] = pos_end - o;
        path[2] = pos_end + p;
        path[3] = pos_end + o;
        path[4] = pos_end - p;
        path[5] = pos_end;

        return path;
    }

    public static Vector3[] getPathBack(Vector3 pos_start, Vector3 pos_end)
    {
        Vector3[] path = new Vector3[6];

        Vector3 p = Vector3.Normalize(pos_end - pos_start);
        Vector3 o = Vector3.one;
        Vector3.OrthoNormalize(ref p, ref o);
        float d = Vector3.Distance(pos_end, pos_start) * 0.5f;
        p *= d;
        o *= d;

        path[0] = pos_start;
        // Same loop, but around pos_start, then a direct step to pos_end.
        path[1] = pos_start + p;
        path[2] = pos_start - o;
        path[3] = pos_start - p;
        path[4] = pos_start + o;
        path[5] = pos_end;

        return path;
    }

    public static Vector3[] getPathForward(Vector3 pos_start, Vector3 pos_end,int count)
    {
        int length = 6 + count;
        Vector3[] path = new Vector3[length];

        Vector3 p = Vector3.Normalize(pos_end - pos_start);
        Vector3 o = Vector3.one;
        Vector3.OrthoNormalize(ref p, ref o);
        float d = Vector3.Distance(pos_end, pos_start) * 0.5f;
        p *= d;
        o *= d;

        path[0] = pos_start;
        path[1] = pos_end - o;
        path[2] = pos_end + p;
        path[3] = pos_end + o;
        path[4] = pos_end - p;
        // Each added point lies halfway between pos_end and the point before it, closing in on
        // pos_end: with count 2, the array holds 8 points, path[5] is pos_end - p/2 and path[6] is
        // pos_end - p/4. A count of 0 gives the same path as the two-argument overload.
        for (int i = 0; i < count; i++)
        {
            path[5 + i] = (pos_end + path[4 + i]) * 0.5f;
        }
        path[length - 1] = pos_end;

        return path;
    }

    public static Vector3[] getPathThree(Vector3 pos_start, Vector3 pos_end)
    {
        Vector3[] path = new Vector3[3];

        Vector3 p = Vector3.Normalize(pos_end - pos_start);
        Vector3 o = Vector3.one;
        Vector3.OrthoNormalize(ref p, ref o);
        float d = Vector3.Distance(pos_end, pos_start) * 0.5f;
        p *= d;
        o *= d;

        path[0] = pos_start;
        // A single side point, pos_end - o, between start and end.
        path[1] = pos_end - o;
        path[2] = pos_end;

        return path;
    }
}
