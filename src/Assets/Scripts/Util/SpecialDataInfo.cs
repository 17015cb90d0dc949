/// <summary>
/// Holds fixed tag names and integer indexes as public, writable fields on one shared instance,
/// which only GetInstance creates. elements_6_tag puts "Null" at 0, matching empty_index and empty.
/// It puts the six colours at 1 to 6, the same numbers as red_index through blue_index, so
/// elements_6_tag[red_index] is "Red". spetTag and normalElements keep several tags in one
/// comma-joined string rather than in an array. The index fields are not contiguous: no field here
/// takes 43 to 46, 49 to 51, 58, 62 to 67 or 69.
/// </summary>
public class SpecialDataInfo
{
    private static SpecialDataInfo spet = null;

    public int empty_index = 0;

    public string empty = "Null";
    public string jewel = "Jewel";
    public string wood = "WoodenCrated";
    public string boy = "Boy";

    //需要统计的特殊tag
    public string spetTag = "Null,WoodenCrated";

    //6种颜色的
    public string[] elements_6_tag = new string[] { "Null", "Red", "Orange", "Yellow", "Green", "Cyan", "Blue" };

    //主要颜色的
    public string normalElements = "Red,Orange,Yellow,Green,Cyan,Blue";

    public int red_index = 1;
    public int orange_index = 2;
    public int yellow_index = 3;
    public int green_index = 4;
    public int cyan_indx = 5;
    public int blue_index = 6;
    /// <summary>
    /// Three entries per colour, from 7 to 24, in the order H, V, Exp and in the same colour order
    /// as 1 to 6. A colour's H index is therefore 7 + 3 × (its index − 1), with V one above and Exp
    /// two above: cyan, 5, gives 19, 20 and 21.
    /// </summary>
    public int red_H_index = 7;
    public int red_V_index = 8;
    public int red_Exp_index = 9;
    public int orange_H_index = 10;
    public int orange_V_index = 11;
    public int orange_Exp_index = 12;
    public int yellow_H_index = 13;
    public int yellow_V_index = 14;
    public int yellow_Exp_index = 15;
    public int green_H_index = 16;
    public int green_V_index = 17;
    public int green_Exp_index = 18;
    public int cyan_H_index = 19;
    public int cyan_V_index = 20;
    public int cyan_Exp_index = 21;
    public int blue_H_index = 22;
    public int blue_V_index = 23;
    public int blue_Exp_index = 24;
    public int jewel_index = 25;
    public int none_index = 26;
    public int rand_H_index = 27;
    public int rand_V_index = 28;
    public int rand_Exp_index = 29;
    public int wood_index_1 = 30;
    public int wood_index_2 = 31;
    public int wood_index_3 = 32;
    public int element_Fro_index_1 = 33;
    public int element_Fro_index_2 = 34;
    public int element_Fro_index_3 = 35;
    public int map_Fro_index_1 = 36;
    public int map_Fro_index_2 = 37;
    public int map_Fro_index_3 = 38;
    public int wallObs_Left_index = 39;
    public int wallObs_Right_index = 40;
    public int wallObs_Up_index = 41;
    public int wallObs_Down_index = 42;
    public int enter_index = 47;
    public int out_index = 48;
    public int fly_index = 52;
    public int window_index = 53;
    public int boy_index = 54;
    public int girl_index = 55;
    public int boy_out_index = 56;
    public int girl_out_index = 57;
    public int zhaDan_index = 59;
    public int find_index_start = 60;
    public int find_index_end = 61;
    public int earth_index = 68;
    public int bingDong_index = 70;
    public int passWordDoorBody_index = 71;
    public int passWordDoor_index = 72;
    public int passWordDoor_red_index = 73;
    public int passWordDoor_orange_index = 74;
    public int passWordDoor_yellow_index = 75;
    public int passWordDoor_green_index = 76;
    public int passWordDoor_cyan_index = 77;
    public int passWordDoor_blue_index = 78;
    private SpecialDataInfo() { }
    public static SpecialDataInfo GetInstance
    {
        get
        {
            if (spet == null)
            {
                spet = new SpecialDataInfo();
            }
            return spet;
        }
    }
}
