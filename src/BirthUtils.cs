/*
 * Caches the child and question config rows into static lists, returns random picks from them, and
 * finds which birth-level row the player should trigger next from the stages they have passed.
 * init must run before getRandomChild or getRandomQuestion, because those two read only the cached
 * lists. setCurBirthId stores a birth-level key in the player's triggerBirthId, and
 * getTriggerBirthItem then skips rows whose id is not above that value.
 */
using System;
using System.Collections.Generic;

public class BirthUtils {
    public BirthUtils()
    {
    }

    public static void init()
    {
        // Rows are fetched by consecutive ids starting at 100; for example, RowNum 3 reads ids
        // 100, 101 and 102.
        for (int i = 100; i < (100 + _childCfg.RowNum); ++i)
        {
            var cell = _childCfg.getCell(i);
            _childArray.Add(cell);
        }

        for (int i = 100; i < (100 + _questionlCfg.RowNum); ++i)
        {
            var cell = _questionlCfg.getCell(i);
            _questionArray.Add(cell);
        }
    }

    public static int getChildIdByData( Config.childCell child )
    {
        // Turns a row back into its numeric id by getting its key through
        // CSUtils.getFirstIdWithValue and converting it with Convert.ToInt32.
        var id = CSUtils.getFirstIdWithValue( _childCfg.AllData, child );
        return Convert.ToInt32( id );
    }

    public static Config.childCell getChildData( int id )
    {
        return _childCfg.getCell( id );
    }

    // 为了保险起见, 还是要进行id判断合法性
    public static bool isValidChild( int id )
    {
        // An id counts as valid only when the row lookup yields a non-null cell.
        return !(getChildData( id ) == null);
    }

    public static Config.childCell getRandomChild( ChildType childType = ChildType.Unknown )
    {
        List<Config.childCell> list = null;

        // Unknown means no filter, so the shared cached list is used directly.
        if (childType == ChildType.Unknown)
        {
            list = _childArray;
        }
        else
        {
            // Other types build a fresh filtered list on each call, matching cell.type against the
            // enum's integer value.
            list = new List<Config.childCell>();

            for (int i = 0; i < _childArray.Count; ++i)
            {
                Config.childCell cell = _childArray[i];

                // 按类型添加
                if (cell.type == (int)childType)
                {
                    list.Add(cell);
                }
            }
        }
        
        // The bounds passed are the first and last index of the chosen list.
        int index = CSUtils.randomInt(0, list.Count - 1);
        return list[index];
    }

    public static Config.questionCell getRandomQuestion()
    {
        int index = CSUtils.randomInt(0, _questionArray.Count - 1);
        return _questionArray[index];
    }

    public static Config.birthlevelCell getTriggerBirthItem()
    {
        Config.birthlevelCell item = null;

        int beginIndex = 100;

        // Walks rows in id order, and the last row whose level is reached and whose id is above
        // triggerBirthId wins. For example, with levels 5, 10 and 15 at ids 100 to 102, 12 passed
        // stages and triggerBirthId 100, id 101 is picked and the loop stops at 102.
        for (int i = beginIndex, max = beginIndex + _birthLevelCfg.RowNum; i < max; ++i)
        {
            Config.birthlevelCell cell = _birthLevelCfg.getCell(i);

            // 玩家通关的关卡数已达到触发关卡 并且 尚未触发过 则获取这个配置
            if (Global.gPlayerData.iPassStage >= cell.level && Global.gPlayerData.triggerBirthId < i)
            {
                item = cell;
            }

            // 一旦当前触发关卡大于玩家通关关卡数, 则结束循环
            if (Global.gPlayerData.iPassStage < cell.level)
            {
                break;
            }
        }

        return item;
    }

    public static void setCurBirthId( int id = -1 )
    {
        // -1 means the id is derived from getTriggerBirthItem instead of being supplied.
        if (id == -1)
        {
            var cell = getTriggerBirthItem();
            if (cell != null)
            {
                var key = CSUtils.getFirstIdWithValue(_birthLevelCfg.AllData, cell);
                id = Convert.ToInt32( key );
            }
        }

        // When no row qualifies, the stored triggerBirthId is left unchanged.
        if (id != -1)
        {
            Global.gPlayerData.triggerBirthId = id;
        }
    }

    /// <summary>
    /// Config singletons are captured once, when the class is first initialized.
    /// </summary>
    private static readonly Config.childConfig _childCfg = Config.childConfig.getInstace();
    private static readonly Config.questionConfig _questionlCfg = Config.questionConfig.getInstace();
    private static readonly Config.birthlevelConfig _birthLevelCfg = Config.birthlevelConfig.getInstace();

    private static List<Config.childCell> _childArray = new List<Config.childCell>();
    private static List<Config.questionCell> _questionArray = new List<Config.questionCell>();
}
