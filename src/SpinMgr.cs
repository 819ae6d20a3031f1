/*
 * Refills the daily spin draws using a stored tick timestamp of the next reset at RESETHOUR local
 * time. UpdateNextResetTime schedules a reset only while none is pending (timestamp 0).
 * RefreshTime checks that timestamp: once it has passed and the draws are below the maximum, it
 * restores them to maxLuckDrawNum, clears the timestamp and tells the UI to refresh its marker.
 */
using System;
using Logger;

public class SpinMgr
{
    public const int maxLuckDrawNum = 3;
    public const int RESETHOUR = 8;


    public static void RefreshTime()
    {
        // Local-time ticks, comparable with the value written by UpdateNextResetTime.
        long curTime = DateTime.Now.Ticks;
        long nextTime = Global.gPlayerData.NextSpinResetTime;
        if (nextTime != 0 && Global.gPlayerData.SpinRewardNum < maxLuckDrawNum && curTime >= nextTime)
        {
            Global.gPlayerData.SpinRewardNum = maxLuckDrawNum;
            Global.gPlayerData.NextSpinResetTime = 0;
            GameEvents.uiEvent.RefreshSpinDot.Invoke();
        }
        // Fires the speed buff effect on every refresh while buff time remains, independent of the
        // spin reset.
        if(Global.gPlayerData.iOwnSpeedBuffTime5>0)
        {     
            GameEvents.uiEvent.GlodRinEffect.Invoke(true);
        }


    }

    /// <summary>
    /// 更新下个重置时间
    /// </summary>
    public static void UpdateNextResetTime()
    {
        if (Global.gPlayerData.NextSpinResetTime == 0)
        {
            DateTime curDateTime = DateTime.Now;
            DateTime nextDateTime = new DateTime();
            // Example: at 9:30 the reset is tomorrow at 8:00; at 7:00 it is today at 8:00.
            if (curDateTime.Hour >= RESETHOUR)
            {
                nextDateTime = curDateTime.AddDays(1);
            }
            else
            {
                nextDateTime = curDateTime;
            }
            DateTime resetDateTime = new DateTime(nextDateTime.Year, nextDateTime.Month, nextDateTime.Day, RESETHOUR, 0, 0);
            long resetTime = resetDateTime.Ticks;           
            Global.gPlayerData.NextSpinResetTime = resetTime;

        }

    }


}
