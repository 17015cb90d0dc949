/*
 * Value type pairing two integers; assignment copies both fields.
 */
using UnityEngine;

public struct ParameterVector2
{
    public int x;
    public int y;
    public ParameterVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
