/*
 * Static helpers over the wife and marry config tables. init groups wife rows by type into
 * wifeDict, and the random picks draw from those groups. The marry table is checked against the
 * player's passed stages to find the next marriage to trigger. A row's id is its table key, found
 * by searching the table data for that row, and rows are read from key 100 upward.
 */
using System;
using System.Collections.Generic;

public class MarryUtils
{
    public MarryUtils()
    {
    }

    public static void init()
    {
        // 添加标签
        if (wifeDict.Count > 0) return;

        // Unknown collects every row; each row is also added to the list for its own type.
        wifeDict.Add( WifeType.Unknown, new List<Config.wifeCell>() );
        wifeDict.Add( WifeType.Ugly, new List<Config.wifeCell>() );
        wifeDict.Add( WifeType.Beauty, new List<Config.wifeCell>() );

        for (int i = 100; i < (100 + _wifeCfg.RowNum); ++i)
        {
            var cell = _wifeCfg.getCell(i);
            wifeDict[(WifeType)cell.type].Add(cell);
            wifeDict[WifeType.Unknown].Add(cell);
        }
    }

    public static int getWifeIdByData( Config.wifeCell wife )
    {
        var id = CSUtils.getFirstIdWithValue( _wifeCfg.AllData, wife );
        return Convert.ToInt32( id );
    }

    public static Config.wifeCell getWifeData( int id )
    {
        return _wifeCfg.getCell( id );
    }

    public static bool isValidWife( int id )
    {
        return !(getWifeData(id) == null);
    }

    public static int getRandomWifeId()
    {
        var wife = getRandomWife(WifeType.Unknown);
        var key = CSUtils.getFirstIdWithValue(_wifeCfg.AllData, wife);

        return Convert.ToInt32(key);
    }

    public static Config.wifeCell getRandomWife( WifeType type = WifeType.Unknown )
    {
        // init must run first, because the dictionary indexer throws for a missing type key.
        var wifeList = wifeDict[type];
        if (wifeList == null || wifeList.Count == 0)
        {
            return null;
        }

        int index = CSUtils.randomInt( 0, wifeList.Count-1 );
        return wifeList[index];
    }

    public static Config.marryCell getTriggerMarryItem()
    {
        Config.marryCell item = null;

        int beginIndex = 100;

        // The break assumes rows are sorted by level. With iPassStage 5, levels 2, 4, 7 at ids
        // 100-102 and triggerMarryId 100, id 101 is returned and the scan stops at 102.
        for (int i = beginIndex, max = beginIndex + _marryCfg.RowNum; i < max; ++i)
        {
            Config.marryCell cell = _marryCfg.getCell(i);

            // 玩家通关的关卡数已达到触发关卡 并且 尚未触发过 则获取这个配置
            if (Global.gPlayerData.iPassStage >= cell.level && Global.gPlayerData.triggerMarryId < i)
            {
                item = cell;
            }

            if (Global.gPlayerData.iPassStage < cell.level)
            {
                break;
            }
        }

        return item;
    }

    public static void setCurMarryId( int id = -1)
    {
        if (id == -1)
        {
            var cell = getTriggerMarryItem();
            if (cell != null)
            {
                var key = CSUtils.getFirstIdWithValue(_marryCfg.AllData, cell);
                id = Convert.ToInt32( key );
            }
        }

        // When no row qualifies, id stays -1 and the stored triggerMarryId is left as it was.
        if (id != -1)
        {
            Global.gPlayerData.triggerMarryId = id;
        }
    }

    private static readonly Config.wifeConfig _wifeCfg = Config.wifeConfig.getInstace();
    private static readonly Config.marryConfig _marryCfg = Config.marryConfig.getInstace();

    private static Dictionary<WifeType, List<Config.wifeCell>> wifeDict = new Dictionary<WifeType, List<Config.wifeCell>>();
}
