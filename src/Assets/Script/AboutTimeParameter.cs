/*
 * Static helpers that set Unity's global time scale and convert between .NET DateTime ticks and
 * milliseconds since 1970.
 */
using UnityEngine;

public class AboutTimeParameter{


    public static void changeTimeScale(float t) {
        Time.timeScale = Mathf.Abs(t);
        Debug.Log("timeScale : " + t);
    }

    //c# 到 java
    public static long getTicksCSharpToJava(long  cSharpTicks){
        // A tick is 100 ns, so 10000 ticks make one millisecond.
        return (cSharpTicks - new System.DateTime(1970, 1, 1).Ticks) / 10000;
    }

    //java 到 csharp
    public static long getTicksJavaToCsharp(long javaTicks) {
        return javaTicks * 10000 + new System.DateTime(1970, 1, 1).Ticks;
    }

}
