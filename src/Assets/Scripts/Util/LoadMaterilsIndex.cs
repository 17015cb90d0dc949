/*
 * Holds 28 integer indexes, 0 through 27 in declaration order, as public fields on a lazily
 * created shared instance. The fields are not readonly, so a write through GetInstance changes the
 * value every later reader sees.
 */
using UnityEngine;

public sealed class LoadMaterilsIndex
{
    public int empty_index = 0;
    public int red_index = 1;
    public int orange_index = 2;
    public int yellow_index = 3;
    public int green_index = 4;
    public int cyan_indx = 5;
    public int blue_index = 6;
    public int jewel_index = 7;
    public int wood_index_1 = 8;
    public int wood_index_2 = 9;
    public int wood_index_3 = 10;
    public int element_Fro_index_1 = 11;
    public int map_Fro_index_1 = 12;
    public int map_Fro_index_2 = 13;
    public int wallObs_Left_index = 14;
    public int boy_index = 15;
    public int earth_index = 16;
    public int bingDong_index = 17;
    public int passWordDoorBody_index = 18;
    public int passWordDoor_red_index = 19;
    public int passWordDoor_orange_index = 20;
    public int passWordDoor_yello_index = 21;
    public int passWordDoor_green_index = 22;
    public int passWordDoor_cyan_index = 23;
    public int passWordDoor_blue_index = 24;
    public int find_start_index = 25;
    public int find_end_index = 26;
    public int find_end2_index = 27;

    /// <summary>
    /// The class has no private constructor, so GetInstance shares one object only among callers
    /// that go through it.
    /// </summary>
    private static LoadMaterilsIndex lmi = null;
    public static LoadMaterilsIndex GetInstance
    {
        get
        {
            if (lmi == null)
            {
                lmi = new LoadMaterilsIndex();
            }
            return lmi;
        }
    }
}
