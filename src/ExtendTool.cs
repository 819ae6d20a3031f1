/*
 * Static extension helpers for Unity objects: get-or-add a component, convert between Euler angles
 * and forward vectors, wrap Euler components between 0..360 and -180..180, set a layer on a whole
 * hierarchy, and write compact coin text. None of them keeps state; each returns a new value or
 * writes directly to the object passed in. The two FormatCoin overloads share the same logic and
 * differ only in the UI component they write to.
 */
using UnityEngine;
using UnityEngine.UI;
using UFrame.Util.CoroutineUtil;

public static class ExtendTool
{
    /// <summary>
    /// Returns the existing T when the object already has one and adds a new one otherwise, so
    /// repeated calls do not add a second T.
    /// </summary>
    public static T AddMissingComponent<T> (this GameObject obj) where T : Component
    {
        T result = obj.GetComponent<T>();

        if(result == null)
        {
            result = obj.AddComponent<T>();
        }
        return result;
    }

    public static Vector3 AngleToForward(this Vector3 Angle)
    {
        // Rotates the world forward axis by the Euler angles, e.g. (0, 90, 0) gives about (1, 0,
        // 0).
        Quaternion _rotate = Quaternion.Euler(Angle);

        return (_rotate * Vector3.forward).normalized;
    }

    public static Vector3 ForwardToAngle(this Vector3 Forward)
    {
        // A zero vector has no direction for LookRotation, so it is returned unchanged, which
        // gives the angles (0, 0, 0).
        if(Forward == Vector3.zero)
        {
            return Forward;
        }

        return Quaternion.LookRotation(Forward).eulerAngles;
    }

    /// <summary>
    /// Shifts each component above 180 down by one turn, e.g. 270 becomes -90; it subtracts only
    /// once, so input should lie in 0..360, as eulerAngles returns.
    /// </summary>
    public static Vector3 AngleBetween180( this Vector3 vAngle )
    {
        if(vAngle.x > 180)
        {
            vAngle.x -= 360;
        }

        if(vAngle.y > 180)
        {
            vAngle.y -= 360;
        }

        if(vAngle.z > 180)
        {
            vAngle.z -= 360;
        }

        return vAngle;
    }

    /// <summary>
    /// Inverse of AngleBetween180: each negative component gains one turn, e.g. -90 becomes 270; a
    /// single addition, so input should not go below -360.
    /// </summary>
    public static Vector3 AngleTo360( this Vector3 vAngle )
    {
        if(vAngle.x < 0)
        {
            vAngle.x += 360;
        }

        if(vAngle.y < 0)
        {
            vAngle.y += 360;
        }

        if(vAngle.z < 0)
        {
            vAngle.z += 360;
        }

        return vAngle;
    }

    /// <summary>
    /// Amounts of 1000 or more are divided by the largest threshold they reach and given its
    /// suffix. ConnectStr, when not null, goes before the number if forward is 0 and after it
    /// otherwise.
    /// </summary>
    public static void FormatCoin(this Text text, decimal coin, int fixNum = 2, string ConnectStr = null, int forward = 0)
    {
        string res = string.Empty;

        string numStr = "0.";

        // Builds the format mask, e.g. fixNum 2 gives "0.00", so 1234567 becomes "1.23m".
        for( int i = 0; i < fixNum; i++ )
        {
            numStr += "0";
        }

        // Thresholds are tested from the largest down, each 1000 times the next, so the first
        // match picks the biggest unit.
        if(coin >= 1000000000000000000000000000m)
        {
            res = (coin / 1000000000000000000000000000m).ToString(numStr) + "ae";
        }
        else if(coin >= 1000000000000000000000000m)
        {
            res = (coin / 1000000000000000000000000m).ToString(numStr) + "ad";
        }
        else if(coin >= 1000000000000000000000m)
        {
            res = (coin / 1000000000000000000000m).ToString(numStr) + "ac";
        } 
        else if(coin >= 1000000000000000000m)
        {
            res = (coin / 1000000000000000000m).ToString(numStr) + "ab";
        }
        else if(coin >= 1000000000000000m)
        {
            res = (coin / 1000000000000000m).ToString(numStr) + "aa";
        }
        else if (coin >= 1000000000000m)
        {
            res = (coin / 1000000000000m).ToString(numStr) + "t";
        } 
        else if (coin >= 1000000000m)
        {
            res = (coin / 1000000000m).ToString(numStr) + "b";
        } 
        else if(coin >= 1000000m)
        {
            res = (coin / 1000000m).ToString(numStr) + "m";
        }
        else if(coin >= 1000m)
        {
            res = (coin / 1000m).ToString(numStr) + "k";
        }
        else 
        {
            // Below 1000, including every negative amount, the value is printed whole with no
            // suffix; "0" rounds the fraction, e.g. 999.6 shows "1000".
            res = coin.ToString("0");
        }

        if(ConnectStr != null)
        {
            if(forward == 0)
            {
                text.text = ConnectStr + res;
            }
            else
            {
                text.text = res + ConnectStr;
            }
        }
        else
        {
            text.text = res;
        }
    }

    public static void ChangeLayer( this GameObject obj, int Layer)
    {
        obj.layer = Layer;

        Transform[] cArr = obj.GetComponentsInChildren<Transform>(true);

        if(cArr != null && cArr.Length > 0)
        {
            foreach(Transform ct in cArr)
            {
                // GetComponentsInChildren includes obj's own transform, so skipping it keeps the
                // call from recursing on itself endlessly; passing true also reaches inactive
                // children.
                if(ct != obj.transform)
                {
                    ChangeLayer(ct.gameObject, Layer);
                }
            }
        }
    }

    /// <summary>
    /// Same formatting as the Text overload; keep the two in step so Text and InputField labels
    /// match.
    /// </summary>
    public static void FormatCoin(this InputField text, decimal coin, int fixNum = 2, string ConnectStr = null, int forward = 0)
    {
        string res = string.Empty;

        string numStr = "0.";

        for( int i = 0; i < fixNum; i++ )
        {
            numStr += "0";
        }

        if(coin >= 1000000000000000000000000000m)
        {
            res = (coin / 1000000000000000000000000000m).ToString(numStr) + "ae";
        }
        else if(coin >= 1000000000000000000000000m)
        {
            res = (coin / 1000000000000000000000000m).ToString(numStr) + "ad";
        }
        else if(coin >= 1000000000000000000000m)
        {
            res = (coin / 1000000000000000000000m).ToString(numStr) + "ac";
        } 
        else if(coin >= 1000000000000000000m)
        {
            res = (coin / 1000000000000000000m).ToString(numStr) + "ab";
        }
        else if(coin >= 1000000000000000m)
        {
            res = (coin / 1000000000000000m).ToString(numStr) + "aa";
        }
        else if (coin >= 1000000000000m)
        {
            res = (coin / 1000000000000m).ToString(numStr) + "t";
        } 
        else if (coin >= 1000000000m)
        {
            res = (coin / 1000000000m).ToString(numStr) + "b";
        } 
        else if(coin >= 1000000m)
        {
            res = (coin / 1000000m).ToString(numStr) + "m";
        }
        else if(coin >= 1000m)
        {
            res = (coin / 1000m).ToString(numStr) + "k";
        }
        else 
        {
            res = coin.ToString("0");
        }

        if(ConnectStr != null)
        {
            if(forward == 0)
            {
                text.text = ConnectStr + res;
            }
            else
            {
                text.text = res + ConnectStr;
            }
        }
        else
        {
            text.text = res;
        }
    }
}
