/*
 * Bundles per-cell grids for a map: a WallInfo per cell plus two GameObject grids. WallInfo holds
 * four side-wall flags, entry and exit flags, and two coordinate pairs.
 */
using UnityEngine;

public class MapObsInfo
{
    public WallInfo[,] wallInfo; //墙
    public GameObject[,] mapFrozens;
    public GameObject[,] elementFrozens;
}

public class WallInfo
{
    public bool isUpWall;
    public bool isDownWall;
    public bool isLeftWall;
    public bool isRightWall;

    public bool isEnter;
    public bool isOut;

    public int m;
    public int n;

    public int m_out;
    public int n_out;
}
