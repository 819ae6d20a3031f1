/*
 * Static helpers: FormatCoin shortens large amounts with a thousands suffix, and ChangeLayer puts
 * an object and all its descendants on one layer.
 */
using UnityEngine;
using DG.Tweening;

namespace Game
{
    public class GameTool
    {
        public GameTool()
        {
        }
        /// <summary>
        /// Tries thresholds from largest to smallest, each 1000 times the next: k, m, b, t, aa, ab,
        /// ac, ad, ae. The first threshold reached divides the amount, and the result is formatted
        /// with fixNum decimals, so 1234567 with fixNum 2 gives 1.23m. Below 1000, including
        /// negative amounts, the value is rounded to a whole number with no suffix.
        /// </summary>
        public static string FormatCoin(decimal coin, int fixNum)
        {
            string result = string.Empty;
            string val = "0.";
            for (int i = 0; i < fixNum; i++)
            {
                val += "0";
            }
            if (coin >= 1000000000000000000000000000M)
            {
                result = (coin / 1000000000000000000000000000M).ToString(val) + "ae";
            }
            else if (coin >= 1000000000000000000000000M)
            {
                result = (coin / 1000000000000000000000000M).ToString(val) + "ad";
            }
            else if (coin >= 1000000000000000000000M)
            {
                result = (coin / 1000000000000000000000M).ToString(val) + "ac";
            }
            else if (coin >= 1000000000000000000L)
            {
                result = (coin / 1000000000000000000M).ToString(val) + "ab";
            }
            else if (coin >= 1000000000000000L)
            {
                result = (coin / 1000000000000000M).ToString(val) + "aa";
            }
            else if (coin >= 1000000000000L)
            {
                result = (coin / 1000000000000M).ToString(val) + "t";
            }
            else if (coin >= 1000000000L)
            {
                result = (coin / 1000000000L).ToString(val) + "b";
            }
            else if (coin >= 1000000L)
            {
                result = (coin / 1000000M).ToString(val) + "m";
            }
            else if (coin >= 1000L)
            {
                result = (coin / 1000M).ToString(val) + "k";
            }
            else
            {
                result = coin.ToString("0");
            }
            return result;
        }
        public static void ChangeLayer(Transform obj, int Layer)
        {
            obj.gameObject.layer = Layer;
            // The true argument includes inactive children. The returned array also contains obj
            // itself, which is skipped so the method does not recurse on the same transform.
            Transform[] ts = obj.GetComponentsInChildren<Transform>(true);
            if (ts != null && ts.Length > 0)
            {
                foreach (var child in ts)
                {
                    if (child != obj)
                    {
                        ChangeLayer(child, Layer);
                    }
                }
            }
        }
        public static void DoShake()
        {
        }
    }
}
