/*
 * Sets the global Time.timeScale from a grade; grades outside 0 to 2 are clamped, so -1 gives 0.5
 * and 7 gives 2.0.
 */
using UnityEngine;

public class ParameterTime
{
    private static float[] speedGrades = new float[] { 0.5f, 1.0f, 2.0f };
    /// <summary>
    /// 转换加速倍率
    /// </summary>
    public static void changeToTimeScale(int grade)
    {
        grade = Mathf.Clamp(grade, 0, speedGrades.Length - 1);
        Time.timeScale = speedGrades[grade];
    }
}
