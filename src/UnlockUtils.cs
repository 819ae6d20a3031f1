/*
 * Finds which job position and house the player has unlocked, and how many stages remain until the
 * next position. Each method scans the config rows with keys "1", "2", … and compares each row's
 * required level with the player's passed stage count iPassStage.
 */
using System;
using UnityEngine;
using Logger;

/// <summary>
/// 解锁管理
/// </summary>
public class UnlockUtils
{
    /// <summary>
    /// Both config tables are fetched once, when the class is first used.
    /// </summary>
    private static readonly Config.houseConfig _houseCfg = Config.houseConfig.getInstace();
    private static readonly Config.positionConfig _positionCfg = Config.positionConfig.getInstace(); 

    /// <summary>
    /// 获取当前解锁的工作岗位
    /// </summary>
    public static Config.positionCell getCurPositionData()
    {
        Config.positionCell curData = null;
        for (int i = 0; i < _positionCfg.RowNum; ++i)
        {
            // Formats i + 1 as a plain decimal key, e.g. row index 2 gives "3".
            string key = String.Format("{0:D}", i + 1);
            Config.positionCell data = _positionCfg.getCell(key);            
            // Stops at the first row needing more stages than passed and returns the last row
            // reached, or null if even the first is locked; with levels 0, 5, 10 and 7 passed
            // stages, row 2 is returned.
            if (Global.gPlayerData.iPassStage < data.level)
            {
                break;
            }
            curData = data;
        }
        return curData;
    }
    //获得的下次升职所需关卡章节数
    public static int getNextJob()
    {
        int nextNum = 0;
        for (int i = 0; i < _positionCfg.RowNum; ++i)
        {
            string key = String.Format("{0:D}", i + 1);
            Config.positionCell data = _positionCfg.getCell(key);           
            if (Global.gPlayerData.iPassStage < data.level)
            {
                // With the next level at 10 and 7 passed, this gives 3; when every row is reached,
                // the result stays 0.
                nextNum = data.level - Global.gPlayerData.iPassStage;//还需要通过几章
                break;
            }
        }
        return nextNum;
    }
    /// <summary>
    /// 获取解锁的房子
    /// </summary>
    public static Config.houseCell getHouse()
    {
        Config.houseCell curData = null;
        for (int i = 0; i < _houseCfg.RowNum; ++i)
        {
            string key = String.Format("{0:D}", i + 1);
            Config.houseCell data = _houseCfg.getCell(key);
            // The house uses the same rule as the position: the last row reached before the first
            // locked one.
            if (Global.gPlayerData.iPassStage < data.level)
            {
                break;
            }
            curData = data;
        }
        return curData;
    }

}
