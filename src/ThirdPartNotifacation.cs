/*
 * Registers one instance of this component on a GameObject, builds a local timestamp string, and
 * turns an HTTP response body into a country value kept in StorageTool.g_Country. RegNotification
 * is the only shown path that creates the component and fills the static g_Notice, which later
 * registrations check. OnHttpBack reads only the response text.
 */
#pragma warning disable CS0618, CS0169
using UnityEngine;
using UnityEngine.UI;
using System;
using Tools;


public class ThirdPartNotifacation : MonoBehaviour {

    static ThirdPartNotifacation g_Notice = null;
    bool isRecivingNotification = false;

    struct SendLogOutDesc
    {
        public string opType;
        public string sync;
        public string playerID;
        public string score;
        public string GameID;
        public string gains;
        public string currentTime;
        public string isSign;
    }

    struct SendTokenDesc
    {
        public string opType;
        public string sync;
        public string playerID;
        public string playerName;
        public string gameID;
        public string os;
        public string device;
        public string token;
    }

    const string m_cfg_TestTokenUrl = "https://test-api.minigame.example/miniGameFB/option.do";
    const string m_cfg_TokenUrl = "https://api.minigame.example/miniGameFB/option.do";
    const string m_cfg_CNTokenUrl = "https://cn-api.minigame.example/miniGameFB/option.do";
    const string m_cfg_TestCNTokenUrl = "https://test-cn-api.minigame.example/miniGameFB/option.do";
       static string cfg_TokenUrl ;

    bool tokenSent = true;



    public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay)
    {
    }


    public static void CleanNotification()
    {
    }
	
    public static void RegNotification(Transform trans = null)
    {
        if (g_Notice != null)
        {
            Debug.LogWarning("已经注册过了");
            return;
        }

        // With a null trans nothing is attached and g_Notice stays null, so a later call can still
        // register.
        if (trans != null)
        {
            g_Notice = trans.gameObject.AddMissingComponent<ThirdPartNotifacation>();
        }
    }

    public static void ReportTurnTableLastTime(bool isSignin, string gains, System.Action<WWW> SuccessCallback = null, System.Action<string> ErrorCallBack = null)
    {
       

    }

    void Start () {

    }

    /// <summary>
    /// D2 pads month, day, hour, minute and second to two digits, so hour 9 and minute 5 become
    /// 09:05. The year is written as it is.
    /// </summary>
    public static string GetCurTimeStr()
    {
        
        //获取当前时间
        DateTime now = DateTime.Now;
        //格式化日期时间

        return string.Format("{0}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
    }

    static void OnHttpBack(WWW www)
    {
        // g_Country changes only when the text mentions "country". It becomes 中国 if 中国 appears
        // anywhere in the text, otherwise 其他. Any other response leaves g_Country as it was.
        if (www.text.Contains("country"))
        {
            if (www.text.Contains("中国"))
            {
                StorageTool.g_Country = "中国";
            }
            else
            {
                StorageTool.g_Country = "其他";
            }
        }

        Debug.Log("Http Back:" + www.text);
    }

    static void OnHttpFail(string error)
    {
        Debug.Log("Http fail" + error);
    }
}
