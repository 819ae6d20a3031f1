/*
 * Static helpers with no shared state for clearing a Transform's children, drawing random numbers
 * and items, formatting times and durations, parsing delimited integer strings, and finding
 * dictionary keys by value. randomArrayItems draws its indices through randomInt, and both list
 * parsers send each piece through Str2Int.
 */
using UnityEngine;
using System.Collections.Generic;


using global::System;
using System.Linq;


public class CSUtils
{



    public static bool IsIphoneXFamily()
    {

        bool ret = false;
        string PhoneType = UnityEngine.SystemInfo.deviceModel;



        return ret;

    }

    public static bool IsIphoneXR() {

        bool ret = false;
        string PhoneType = UnityEngine.SystemInfo.deviceModel;




        return ret;

    }


    /// <summary>
    /// Destroy only takes effect at the end of the frame, so childCount stays fixed during the loop
    /// and every child is visited; DetachChildren then unparents them at once, so the transform
    /// reports no children straight away.
    /// </summary>
    public static void ClearAllChild(Transform transform)
    {
        if (transform == null)
            return;

        for (var i = 0; i < transform.childCount; i++)
        {
            var tran = transform.GetChild(i);
            GameObject.Destroy(tran.gameObject);
        }
        transform.DetachChildren();
    }



    /// <summary>
    /// Returns a value from min to max inclusive: for min 3 and max 5, x is 2 and value * 3 falls
    /// in [0, 3), so the result is 3, 4 or 5.
    /// </summary>
    public static int randomInt(int min, int max)
    {
        int x = max - min;
        // Each call seeds its own Random from a new Guid, so calls in quick succession differ.
        System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
        double value = random.NextDouble();
        // value is below 1, so each of the x + 1 values from min to max has the same weight.
        return min + (int)(value * (x + 1));

    }

    /// <summary>
    /// Unlike randomInt, the upper bound is exclusive, so the result lies in [min, max).
    /// </summary>
    public static double randomFloat(double min, double max)
    {
        double x = max - min;
        System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
        double value = random.NextDouble();
        return min + value * x;
    }

    /// <summary>
    /// Picks up to count distinct items without replacement from a copy, leaving the caller's list
    /// untouched; for 5 items and count 2, the first index comes from 0..4, that item is removed,
    /// and the second comes from 0..3. A count of zero or less gives an empty list.
    /// </summary>
    public static List<T> randomArrayItems<T>(List<T> list, int count = 1)
    {
        var ret = new List<T>();
        if (list == null)
            return ret;
        List<T> tmpArray = new List<T>();
        foreach (var item in list)
        {
            tmpArray.Add(item);
        }
        count = System.Math.Min(list.Count, count);
        for (int i = 0; i < count; i++)
        {
            int index = randomInt(0, tmpArray.Count - 1);
            ret.Add(tmpArray[index]);
            tmpArray.RemoveAt(index);
        }
        return ret;
    }

    /// <summary>
    /// 获取当前毫秒时间截
    /// </summary>
    /// <returns></returns>
    public static long GetTimestamp()
    {
        TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1);
        return (long)ts.TotalMilliseconds;
    }

    /// <summary>
    /// Minutes are not capped at 60: 3725 seconds gives 62:05.
    /// </summary>
    public static string ChageSecondsToMinutes(int Scened)
    {
        int m = Scened / 60;
        int s = Scened % 60;

        return string.Format("{0:D2}:{1:D2}", m, s);

    }
    /// <summary>
    /// For 3725 seconds: hour is 1, 3725 % 3600 = 125 gives 2 minutes, and seconds are 5, so the
    /// result is 01:02:05.
    /// </summary>
    public static string ChageSecondsbyMinutes(int Scened)
    {
        int hour = Scened / 3600;
        int m = Scened % 3600 / 60;
        int s = Scened % 60;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, m, s);

    }

    /// <summary>
    /// For "3,,4" the empty middle piece becomes 0 through Str2Int, giving [3, 0, 4]; a non-numeric
    /// piece makes int.Parse throw FormatException.
    /// </summary>
    public static int[] Str2IntArray(string str, char delimiter = ',')
    {
        if (str == string.Empty)
        {
            return new int[0];
        }
        //解析字符串
        string[] array = str.Split(delimiter);
        int[] ret = new int[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
            ret[i] = Str2Int(array[i]);
        }
        return ret;
    }

    public static List<int> Str2IntList(string str, char delimiter = ',')
    {
       
        // As in Str2IntArray, the empty string gives an empty list.
        if (str == string.Empty)
        {
            return new List<int>();
        }
        //解析字符串
        string[] array = str.Split(delimiter);
        var ret = new List<int>();

        for (int i = 0; i < array.Length; i++)
        {
            ret.Add(Str2Int(array[i]));
        }
        return ret;
    }

    /// <summary>
    /// 调用这个前先确认isNotNull
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int Str2Int(string str)
    {
        // int.Parse accepts leading and trailing whitespace, so " 7" gives 7.
        return string.IsNullOrEmpty(str) ? 0 : int.Parse(str);
    }

    //获取字典的值
    public static TKey getFirstIdWithValue<TKey, TValue>(Dictionary<TKey, TValue> dic, TValue value) 
    {
        if (dic == null)
            return default(TKey);
        // With no match, FirstOrDefault returns a default pair whose Key is default(TKey), the
        // same result as a null dictionary; with several matches, the first in enumeration order
        // wins.
        return dic.FirstOrDefault(pair => pair.Value.Equals(value)).Key;
    }

    /// <summary>
    /// Unlike getFirstIdWithValue, a null dictionary gives null here, while no match gives an empty
    /// list.
    /// </summary>
    public static List<TKey> getAllIdsWithValue<TKey, TValue>(Dictionary<TKey, TValue> dic, TValue value)
    {
        if (null == dic)
            return null;

        List<TKey> keys = (from pair in dic
                           where pair.Value.Equals(value)
                           select pair.Key).ToList();

        return keys;
    }
}
