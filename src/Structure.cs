/*
 * Holds an integer of any length as a digit string in Value, with a separate sign flag. It
 * provides conversions from string and int, arithmetic and comparison operators, and a display
 * label with a unit suffix. Each operator splits the work by sign: magnitudes go to BigInt as char
 * arrays, and the sign is set here or taken from the ref flag that BigInt.Sub fills. Multiplying
 * by a float uses a fixed-point step scaled by one million. WifeChildInfo is a plain serializable
 * record of an id, a count and a list of long values.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;

[Serializable]
public struct MoneyData
{
    public string Value;
    public bool isnegative;

    /// <summary>
    /// str must be non-empty, since its first character is read first. A leading "-" sets the sign,
    /// and the rest must be digits only, e.g. "-007" keeps "007". Anything else is logged and
    /// stored as "0", e.g. "12a".
    /// </summary>
    public static implicit operator MoneyData(string str)
    {
        MoneyData tResult;
        if (str.Substring(0, 1) == "-")
        {
            tResult.isnegative = true;
            str = str.Substring(1);
            if (!Regex.IsMatch(str, @"^\d+$"))
            {
                Debug.LogError("Error,数字不合法" + str);
                tResult.Value = "0";
                return tResult;
            }
            tResult.Value = str;
            return tResult;
        }

        tResult.isnegative = false;
        if (!Regex.IsMatch(str, @"^\d+$"))
        {
            Debug.LogError("Error,数字不合法" + str);
            tResult.Value = "0";
            return tResult;
        }
        tResult.Value = str;
        return tResult;
    }

    public static implicit operator MoneyData(int n)
    {
        MoneyData tResult;
        // Stores the absolute value as text, e.g. -42 gives Value "42" with isnegative true.
        tResult.Value = Mathf.Abs(n).ToString();
        tResult.isnegative = (n < 0);
        return tResult;
    }


    public override string ToString()
    {
        return isnegative ? "-" + Value : Value;
    }

    public string getShowLabel()
    {
        // Only the magnitude is shown; the sign is left out.
        return bigInteger2UnitFormat(Value);
    }

    private static string bigInteger2UnitFormat(string Value)
    {
        if (string.IsNullOrEmpty(Value))
            return "0";
        // Keeps one to three leading digits, a comma, the next three digits and a unit looked up
        // by group index, dropping lower digits. E.g. "1234567": index 2, strLen 1, index drops to
        // 1, giving "1,234" plus unit 1. "123456" gives "123,456" plus unit 0.
        int len = Value.Length;
        if (len < 4)
            return Value;
        int index = len / 3;
        if (len % 3 == 0) index--;
        int strLen = len - index * 3;
        if (strLen < 1000) index--;
        string number = Value.Substring(0, strLen);
        string subStr = Value.Substring(strLen, 3);
        return number + "," + subStr + Config.unitsConfig.getInstace().getCell(index).unit;
    }

    public static MoneyData operator +(MoneyData a, MoneyData b)
    {
        MoneyData tResult;
        // Like signs add magnitudes and keep the sign. Mixed signs subtract the negative operand's
        // magnitude from the positive one's, e.g. -5 + 3 becomes 3 - 5, and the ref flag gives the
        // result's sign.
        if (a.isnegative && b.isnegative)
        {
            tResult = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = true;
        }
        else if (!a.isnegative && !b.isnegative)
        {
            tResult = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = false;
        }
        else if (a.isnegative && !b.isnegative)
        {
            bool isNegative = false;
            tResult = BigInt.Sub(b.Value.ToCharArray(), a.Value.ToCharArray(), ref isNegative);
            tResult.isnegative = isNegative;
        }
        else
        {
            bool isNegative = false;
            tResult = BigInt.Sub(a.Value.ToCharArray(), b.Value.ToCharArray(), ref isNegative);
            tResult.isnegative = isNegative;
        }
        return tResult;
    }

    public static MoneyData operator -(MoneyData a, MoneyData b)
    {
        MoneyData tResult;
        // Rewritten by sign: a - (-b) is a + b, (-a) - (-b) is b - a, and (-a) - b is -(a + b).
        if (!a.isnegative && b.isnegative)
        {
            tResult = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = false;
        }
        else if (!a.isnegative && !b.isnegative)
        {
            bool isNegative = false;
            tResult = BigInt.Sub(a.Value.ToCharArray(), b.Value.ToCharArray(), ref isNegative);
            tResult.isnegative = isNegative;
        }
        else if (a.isnegative && b.isnegative)
        {
            bool isNegative = false;
            tResult = BigInt.Sub(b.Value.ToCharArray(), a.Value.ToCharArray(), ref isNegative);
            tResult.isnegative = isNegative;
        }
        else
        {
            tResult = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = true;
        }
        
        return tResult;
    }

    public static MoneyData operator *(MoneyData a, MoneyData b)
    {
        MoneyData tResult;
        // The magnitude is the product of the magnitudes; the result is negative only when exactly
        // one operand is.
        tResult = BigInt.Mut(a.Value.ToCharArray(), b.Value.ToCharArray());
        if (a.isnegative && b.isnegative)
        {
            tResult = BigInt.Mut(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = false;
        }
        else if(!a.isnegative && !b.isnegative)
        {
            tResult = BigInt.Mut(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = false;
        }
        else
        {
            tResult.isnegative = true;
        }
        return tResult;
    }

    public static MoneyData operator /(MoneyData a, MoneyData b)
    {
        MoneyData tResult;
        // Same sign rule as multiplication, dividing a's magnitude by b's.
        tResult = BigInt.Div(a.Value.ToCharArray(), b.Value.ToCharArray());
        if (a.isnegative && b.isnegative)
        {
            tResult = BigInt.Div(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = false;
        }
        else if (!a.isnegative && !b.isnegative)
        {
            tResult = BigInt.Div(a.Value.ToCharArray(), b.Value.ToCharArray());
            tResult.isnegative = false;
        }
        else
        {
            tResult.isnegative = true;
        }
        return tResult;
    }

    public static MoneyData operator *(MoneyData a, float b)
    {
        // Fixed point with six decimals: b is scaled by 1,000,000 and cut to its integer part.
        // After multiplying, the last six digits are dropped. E.g. 250 * 1.5: "1500000", product
        // 375000000, result 375. A product of six digits or fewer gives "0", and float precision
        // limits large b.
        string bstr= (b * 1000000.0f).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        int index = bstr.IndexOf(".");
        if (index!= -1)
        {
            bstr = bstr.Substring(0, index);
        }
        MoneyData bs = bstr;
        MoneyData k = a * bs;
        string res = k.Value;
        bs = res.Length > 6 ? res.Substring(0, res.Length - 6) : "0";
        bs.isnegative = k.isnegative;
        return bs;
    }

    public static MoneyData operator *(MoneyData a, int b)
    {
        // The int goes through its text, so the string conversion sets the sign.
        MoneyData bs = b.ToString();
        return a * bs;
    }

    public static MoneyData operator *(float b, MoneyData a)
    {
        // Mirror of the MoneyData * float overload, so operand order does not change the result.
        string bstr = (b * 1000000.0f).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        int index = bstr.IndexOf(".");
        if (index != -1)
        {
            bstr = bstr.Substring(0, index);
        }
        MoneyData bs = bstr;
        MoneyData k = a * bs;
        string res = k.Value;
        bs = res.Length > 6 ? res.Substring(0, res.Length - 6) : "0";
        bs.isnegative = k.isnegative;
        return bs;
    }

    public static bool operator >(MoneyData a, MoneyData b)
    {
        if (a.isnegative && b.isnegative)
        {
            // For two negatives the larger magnitude is the smaller number, so the comparison is
            // reversed, e.g. -3 > -5 holds because 3 is less than 5.
            return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) < 0;
        }
        else if (a.isnegative && !b.isnegative)
        {
            return false;
        }
        else if (!a.isnegative && b.isnegative)
        {
            return true;
        }
        return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) > 0;
    }

    public static bool operator <(MoneyData a, MoneyData b)
    {
        if (a.isnegative && b.isnegative)
        {
            return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) > 0;
        }
        else if (a.isnegative && !b.isnegative)
        {
            return true;
        }
        else if (!a.isnegative && b.isnegative)
        {
            return false;
        }
        return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) < 0;
    }

    public static bool operator >=(MoneyData a, MoneyData b)
    {
        // A default MoneyData has a null Value; only this operator checks for it, and it returns
        // false.
        if(a.Value == null || b.Value == null)
        {
            return false;
        }

        if (a.isnegative && b.isnegative)
        {
            return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) <= 0;
        }
        else if(a.isnegative && !b.isnegative)
        {
            return false;
        }
        else if(!a.isnegative && b.isnegative)
        {
            return true;
        }
        return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) >= 0;
    }

    public static bool operator <=(MoneyData a, MoneyData b)
    {
        if (a.isnegative && b.isnegative)
        {
            return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) >= 0;
        }
        else if (a.isnegative && !b.isnegative)
        {
            return true;
        }
        else if (!a.isnegative && b.isnegative)
        {
            return false;
        }
        return BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray()) <= 0;
    }
}

[Serializable]
public class WifeChildInfo
{
    public int id;
    public int count;

    public List<long> addTimes;
}
