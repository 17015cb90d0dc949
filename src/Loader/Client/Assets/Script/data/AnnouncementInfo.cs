/*
 * Holds a parsed announcement reply: a count, text entries with creation times, three switch bytes
 * and a trailing string.
 */
using UnityEngine;

public class AnnouncementInfo
{
    public int size;
    public AnnInfo[] annInfos; 
    public sbyte[] switchs = new sbyte[3];
    public string ip;
}

public class AnnInfo
{
    public string context;
    public long timeCreat;
}
