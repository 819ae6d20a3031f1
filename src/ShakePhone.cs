using UnityEngine;

public class ShakePhone
{
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void UnityCallIOS_Shake(int type);

    static AndroidJavaObject m_activity = null;

    /// <summary>
    /// Calls DoVibrate on the current Android activity, which must define that method taking (long,
    /// long, bool). The activity is looked up once and then reused. Other platforms do nothing.
    /// </summary>
    static void DoAndroidShake(long waitTime, long doTime, bool isCircle)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        if (m_activity == null)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            m_activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        if (m_activity != null)
        {
            m_activity.Call("DoVibrate", waitTime, doTime, isCircle);
        }
        else
        {
            Debug.Log("Do Shake Class Null");
        }
    }

    /// <summary>
    /// Every shake level does nothing while the player's isShake setting is off.
    /// </summary>
    public static void ShakeLight()
    {
        if (Global.gPlayerData.isShake)
        {
            DoAndroidShake(0L, 30L, false);
        }
    }

    public static void ShakeMedium()
    {
        if (Global.gPlayerData.isShake)
        {
            DoAndroidShake(0L, 2000L, false);
        }
    }

    public static void ShakeHeavy()
    {
        if (Global.gPlayerData.isShake)
        {
            DoAndroidShake(0L, 3000L, false);
        }
    }
}
