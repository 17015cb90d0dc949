/*
 * Plain data holder with no logic; callers set and read every field.
 */
using UnityEngine;

public class ParameterLerp
{
    public float x;
    public float y;
    public float z;
    public float useTime;
    public float totalTime;
    public float lerpTime;
    public Vector3 old_vec3;
    public Vector3 new_vec3;
}
