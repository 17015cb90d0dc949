/*
 * Builds random text from fixed character sets using UnityEngine.Random. For LOW_UP_NUMBER,
 * random_LOW_UP_NUMBER splits the requested length into random counts of lowercase, uppercase and
 * digit characters, and draws each group from its set. It then shuffles the joined characters and
 * prefixes the local time as "MM_dd_HH_mm_ss", so a length of 10 yields 24 characters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomString
{
    private string lowChars = "abcdefghijklmnopqrstuvwxyz";
    private string upChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private string numbersChars = "0123456789";
    private string specialChars = "!@#$%^&*()~<>?/+-;:,.|";


    public string random(StringType type, int length)
    {
        switch (type)
        {
            case StringType.LOW: { } break;
            case StringType.UP: { } break;
            case StringType.NUMBER: { } break;
            case StringType.SPECIAL: { } break;
            case StringType.LOW_UP: { } break;
            case StringType.LOW_NUMBER: { } break;
            case StringType.UP_NUMBER: { } break;
            case StringType.LOW_UP_NUMBER:
                {
                    return random_LOW_UP_NUMBER(length);
                }
            case StringType.LOW_UP_NUMBER_SPECIAL:
                {

                } break;
        }
        return string.Empty;
    }

    private string random_LOW_UP_NUMBER(int length)
    {
        // Each share is a truncated fraction, from 0.01 to 0.99, of what is left. For length 10
        // with fractions 0.4 and 0.5, lowercase gets 4, uppercase 3, and digits the remaining 3,
        // so the three counts add up to length.
        int lowLength = (int)(length * randomPercent());
        int upLength = (int)((length - lowLength) * randomPercent());
        int numberLength = (length - lowLength - upLength);

        string lowString = getSingleString(StringType.LOW, lowLength);
        string upString = getSingleString(StringType.UP, upLength);
        string numberString = getSingleString(StringType.NUMBER, numberLength);

        string midString = lowString + upString + numberString;

        List<char> list = new List<char>();
        list = addCharToList(list, midString);

        string lastString = getRandomString(list);
        DateTime nowTime = DateTime.Now;
        string timeString = nowTime.ToString("MM_dd_HH_mm_ss");
        return timeString + lastString;
    }

    private float randomPercent()
    {
        // Range with int bounds excludes the maximum, so i runs from 1 to 99 and the fraction from
        // 0.01 to 0.99.
        int i = UnityEngine.Random.Range(1, 100);
        float percent = i * 1.0f / 100.0f;
        return percent;
    }

    private string getSingleString(StringType type, int length)
    {
        switch (type)
        {
            case StringType.LOW: { return getSingleString(lowChars, length); }
            case StringType.UP: { return getSingleString(upChars, length); }
            case StringType.NUMBER: { return getSingleString(numbersChars, length); }
            case StringType.SPECIAL: { return getSingleString(specialChars, length); }
        }
        return string.Empty;
    }

    private string getSingleString(string strs, int length)
    {
        string midString = string.Empty;
        for (int i = 0; i < length; i++)
        {
            // Range(0, Length) excludes Length, so index is always a valid position in strs.
            int index = UnityEngine.Random.Range(0, strs.Length);
            midString += strs[index];
        }
        return midString;
    }

    private List<char> addCharToList(List<char> list, string target)
    {
        if (null == list) return null;
        for (int i = 0; i < target.Length; i++)
        {
            list.Add(target[i]);
        }
        return list;
    }

    /// <summary>
    /// Each round takes a random remaining character and removes it, so every input character is
    /// used exactly once; the list passed in is emptied.
    /// </summary>
    private string getRandomString(List<char> list)
    {
        string newString = string.Empty;
        while (list.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            newString += list[index];
            list.RemoveAt(index);
        }
        return newString;
    }
}
