/*
 * Does arithmetic on non-negative whole numbers stored as arrays of ASCII digit characters and
 * returns the results as decimal strings. Add, Sub and Mut work digit by digit, turning each char
 * into its value by subtracting 48 ('0'). CompareTwoStringNum ignores leading zeros and supplies
 * the ordering used by the signed Sub and by Div. Div does long division through repeated calls to
 * the two-argument Sub.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 大整数加减乘除
/// </summary>
public static class BigInt {
    /// <summary>
    /// 参数已经检查
    /// </summary>
    public static string Add(char[] num1, char[] num2) {
        int l1 = num1.Length;
        int l2 = num2.Length;
        //保证num1的位数最大
        if (l1 > l2) {
            // The longer array goes first so _add can stop once its shorter partner runs out;
            // equal lengths take the else branch.
            return _add(num1, num2);
        } else {
            return _add(num2, num1);
        }
    }

    /// <summary>
    /// 参数已经检查
    /// </summary>
    private static string _add(char[] num1, char[] num2) {
        int l1 = num1.Length;
        int l2 = num2.Length;

        StringBuilder res = new StringBuilder();
        int carry = 0; //进位
        l1--;
        l2--;
        while (l1 >= 0) {
            // Two digit chars add up to their values plus 96, e.g. '7'+'5' is 108, giving 12,
            // which is written as 2 with carry 1. Once num2 runs out, only num1's digit and the
            // carry remain.
            int cur = l2 >= 0 ? num1[l1] + num2[l2] - 96 + carry : num1[l1] - 48 + carry;
            carry = 0;
            if (cur >= 10) {
                carry = 1;
                cur -= 10;
            }
            res.Insert(0, cur); //保存运算结果
            l1--;
            l2--;
        }
        //num1已经为最大位数，只需要判断最高位是不是进位1
        if (carry > 0) {
            res.Insert(0, carry);
        }
        return res.ToString();
    }

    /// <summary>
    /// 大数相减（num1小于num2时交换两数并将isnegative置为true）
    /// </summary>
    public static string Sub(char[] num1, char[] num2, ref bool isnegative) {
        isnegative = false;
        var compareRet = CompareTwoStringNum(num1, num2);
        if (compareRet == 0) {
            return "0";
        } else if (compareRet < 0) {
            char[] temp = num1;
            num1 = num2;
            num2 = temp;
            isnegative = true;
        }
        return Sub(num1, num2);
    }

    /// <summary>
    /// 大数相减（确保num1大于等于num2）
    /// </summary>
    public static string Sub(char[] num1, char[] num2) {
        int l1 = num1.Length;
        int l2 = num2.Length;

        StringBuilder res = new StringBuilder();
        int borrow = 0; //借位
        int count = 0; //记录0的个数
        int cur = 0;
        l1--;
        l2--;
        while (l1 >= 0) {
            // Subtracting two chars cancels their 48 offsets, e.g. '3'-'8' is -5, which becomes 5
            // with a borrow.
            cur = l2 >= 0 ? num1[l1] - num2[l2] - borrow : num1[l1] - 48 - borrow;
            borrow = 0;
            if (cur < 0) {
                cur += 10;
                borrow = 1;
            }
            // Zeros are held back until a nonzero digit appears above them, so leading zeros are
            // dropped and equal inputs give an empty string.
            if (cur == 0) {
                ++count;
            } else {
                for (int j = 0; j < count; ++j) { //如果这一位运算结果不为0，则需要将之前保存的0加回来
                    res.Insert(0, 0);
                }
                count = 0;
                res.Insert(0, cur);
            }
            l1--;
            l2--;
        }
        return (res.ToString());
    }

    /// <summary>
    /// 大数乘法
    /// </summary>
    public static string Mut(char[] num1, char[] num2) {
        int l1 = num1.Length;
        int l2 = num2.Length;
        int i, j;

        int[] res = new int[l1 + l2];
        for (i = l1 - 1; i >= 0; --i) {
            //从最低位开始，依次乘以低一位的数值
            for (j = l2 - 1; j >= 0; --j) {
                // Digit i times digit j lands in slot i+j+1 of l1+l2 slots, and anything over 9
                // moves one slot left at once; e.g. 99*99=9801 fills all four slots.
                res[i + j + 1] += (num1[i] - 48) * (num2[j] - 48);
                //将低位大于等于10的整数进位到高一位
                res[i + j] += res[i + j + 1] / 10;
                res[i + j + 1] %= 10;
            }
        }
        //求不为0地下标
        for (i = 0; i < l1 + l2 - 1 && res[i] == 0; ++i) {
        }
        StringBuilder s = new StringBuilder();
        for (j = i; j < l1 + l2; ++j) {
            s.Append(res[j]); //保存运算得到的数
        }
        return s.ToString();
    }

    /// <summary>
    /// 大数除法
    /// </summary>
    public static string Div(char[] num1, char[] num2) {
        // Only a lone '0' is caught here; the error is logged and "0" returned.
        if (num2.Length == 1 && num2[0] == '0') {
            Debug.LogError("除数不能为0");
            return "0";
        }
        var compareRet = CompareTwoStringNum(num1, num2);
        if (compareRet == 0) {
            return "1";
        } else if (compareRet == -1) {
            return "0";
        }
        var sb = new StringBuilder();
        int count = 0;
        string temp = string.Empty;
        int i = 0;
        // The first num2.Length-1 digits are only gathered into temp; then each further digit is
        // brought down and num2 is subtracted until temp is smaller, and the count becomes the
        // next quotient digit. E.g. 156/12: "15" gives 1 leaving "3", then "36" gives 3 leaving
        // "", so the result is "13"; the remainder is discarded.
        while (i < num1.Length) {
            if (i < num2.Length - 1) {
                temp += (num1[i] - 48);
            } else {
                temp += (num1[i] - 48);
                while (CompareTwoStringNum(temp.ToCharArray(), num2) >= 0) {
                    temp = BigInt.Sub(temp.ToCharArray(), num2);
                    count++;
                }
                // Zero counts before the first nonzero quotient digit are skipped, so the result
                // has no leading zeros.
                if (count > 0 || sb.Length > 0) {
                    sb.Append(count);
                }
                count = 0;
            }
            i++;
        }
        return sb.ToString();
    }

    /// <summary>
    /// 比较两个数的大小，相等且==0返回0，num1>num2返回1，否则返回-1
    /// </summary>
    public static int CompareTwoStringNum(string num1, string num2) {
        return CompareTwoStringNum(num1.ToCharArray(), num2.ToCharArray());
    }
    /// <summary>
    /// 比较两个数的大小，相等且==0返回0，num1 > num2返回1，否则返回-1
    /// </summary>
    public static int CompareTwoStringNum(char[] num1, char[] num2) {
        int ret = 0; //返回值
        int i = 0;
        int j = 0; //记录num1和num2的开头0的个数
        // Leading zeros are skipped on both sides, so "007" equals "7" and an empty array counts
        // as zero.
        while (i < num1.Length && num1[i] == '0') {
            ++i;
        }

        while (j < num2.Length && num2[j] == '0') {
            ++j;
        }

        if (num1.Length - i > num2.Length - j) //num1长度大于num2，则num1>num2
        {
            ret = 1;
        } else if (num1.Length - i < num2.Length - j) //num1长度小于num2，则num1<num2
        {
            ret = -1;
        } else {
            for (; i < num1.Length && j < num2.Length; ++i, ++j) {
                if (num1[i] != num2[j]) {
                    ret = num1[i] > num2[j] ? 1 : -1;
                    break;
                }
            }
        }
        return ret;
    }
}
