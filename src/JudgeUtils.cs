/*
 * Reads judge-related config: it finds the furthest judge-unlock row that the player's passed
 * stages reach above the stored judge level, saves a chosen row's id as the new level, and
 * resolves livestock and property names by id. changeJudgeLevel writes the level that
 * isVisibleJudge compares against.
 */
using System;

public class JudgeUtils
{
    public JudgeUtils()
    {
    }

    public static void init()
    {
    }

    public static Config.judgeUnlockCell isVisibleJudge()
    {
        Config.judgeUnlockCell judge = null;

        // Scans every row from id 100 with no early exit; the last qualifying row wins, and null
        // means none qualifies.
        for (int i = 100; i < (100 + _judgeUnlockCfg.RowNum); ++i)
        {
            var cell = _judgeUnlockCfg.getCell(i);
            // 等级满足, 当前没有达到过该judge等级
            if ((Global.gPlayerData.iPassStage >= cell.level) && (Global.gPlayerData.judgeLevel < i))
            {
                judge = cell;
            }
        }
        return judge;
    }

    public static void changeJudgeLevel(Config.judgeUnlockCell data_)
    {
        // The row's key is converted to an int and stored through setJudgeLevel.
        string judgeID = CSUtils.getFirstIdWithValue(_judgeUnlockCfg.AllData, data_);
        int id = System.Convert.ToInt32(judgeID);

        Global.gPlayerData.setJudgeLevel(id);
    }

    public static Config.judgeTypeCell getJudgeTypeData(int id)
    {
        return _judgeTypeCfg.getCell(id);
    }

    public static string getLiveStockName(int id)
    {
        var cell = _liveStockCfg.getCell(id);
        // A missing row yields an empty string rather than null.
        return (cell != null) ? cell.name : string.Empty;
    }

    public static string getPropertyName(int id)
    {
        var cell = _propertyCfg.getCell(id);
        return (cell != null) ? cell.name : string.Empty;
    }

    private static readonly Config.judgeUnlockConfig _judgeUnlockCfg = Config.judgeUnlockConfig.getInstace();
    private static readonly Config.judgeTypeConfig _judgeTypeCfg = Config.judgeTypeConfig.getInstace();
    private static readonly Config.livestockConfig _liveStockCfg = Config.livestockConfig.getInstace();
    private static readonly Config.propertyConfig _propertyCfg = Config.propertyConfig.getInstace();
}
