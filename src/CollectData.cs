/*
 * Builds the list of collection entries from the collect config and the player's data, and totals
 * the bonuses of activated collections. UpdateCollectList clears the static list and rebuilds it
 * on every call. CollectDataList rebuilds the list only when it is empty, so it shows the last
 * rebuild until UpdateCollectList runs again. An entry gets state 2 unless all of its required ids
 * are unlocked; after that it gets 1 if its id is in ActiveCollects and 3 otherwise.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CollectData
{
    public Config.collectCell cell;
    public int state = 1; //value=1-启用 2-未拥有鱼类 3-已完成
    public int id;
    public void InitData(int _id, Config.collectCell _cell, int _state)
    {
        this.cell = _cell;
        this.state = _state;
        this.id = _id;

    }

}
public class CollectMgr  {
    public static List<CollectData> m_CollectDataList = new List<CollectData>();
    public static List<CollectData> CollectDataList
    {
        get
        {
            // A config with no rows leaves the list empty, so every read rebuilds it again.
            if (m_CollectDataList.Count==0)
            {
                UpdateCollectList();
            }
            return m_CollectDataList;
        }
    }
    /// <summary>
    /// 根据加成类型，获取当前收集的buff加成总和:
    /// 1-收益提升
    /// 2-wifi效果提升
    /// 3-每日元宝奖励提升
    /// 4-右下角游戏券提升
    /// 5-离线分钟收益提升
    /// 6-最大离线时间提升
    /// 7-分享时获得金币
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static float GetCollectAddBuffValue(int type)
    {
        // Only ids listed in ActiveCollects count; for example, two active rows of this bonus_type
        // worth 5 and 10 return 15.
        var list = Global.gPlayerData.ActiveCollects;
        float value = 0;
        for (int i = 0; i < list.Count; i++)
        {
            var cell = Config.collectConfig.getInstace().getCell(list[i]);
            if (cell.bonus_type == type)
            {
                value = value + cell.bonus_value;
            }
        }
        return value;
    }
    public static int GetActiveNum()
    {
        var count = 0;
        // Rebuilds first so the count reflects current player data, then counts entries in state
        // 3.
        UpdateCollectList();
        for (int i = 0; i < m_CollectDataList.Count; i++)
        {
            if (m_CollectDataList[i].state==3)
            {
                count++;
            }
        }
        return count;
    }
    public static void UpdateCollectList()
    {
        m_CollectDataList.Clear();
        var list = Global.gPlayerData.ActiveCollects;
        var rownum = Config.collectConfig.getInstace().RowNum;
        var maxLv = Global.gPlayerData.iMaxLockedGunId;
        // Collect rows are keyed from 1 to RowNum.
        for (int i = 1; i <= rownum; i++)
        {
            var cell = Config.collectConfig.getInstace().getCell(i);
            CollectData data = new CollectData();

            int _state = 2;
            // needFish is a comma-separated id list, and each id counts as unlocked when it is at
            // most iMaxLockedGunId. For example, "3,5,8" with a maximum of 6 gives 2 of 3, so the
            // state stays 2.
            var needfishids = CSUtils.Str2IntList(cell.needFish, ',');
            var _count = 0;
            for (int j = 0; j < needfishids.Count; j++)
            {
                var gun = Config.gunConfig.getInstace().getCell(needfishids[j]);
                if (needfishids[j]<=maxLv)
                {
                    _count++;
                }
            }
            var isHave = _count == needfishids.Count;
            if (isHave)
            {
                bool isActive = false;
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j] == i)
                    {
                        isActive = true;
                    }
                }
                if (isActive)
                {
                    _state = 1;
                }
                else
                {
                    _state = 3;
                }
            }
            data.InitData(i, cell, _state);
            m_CollectDataList.Add(data);
        }
        // Sorts with comparer, which puts higher states first and orders entries with equal states
        // by ascending id.
        m_CollectDataList.Sort(comparer);
    }

    static int comparer(CollectData x, CollectData y)
    {
        // For example, states 1, 3 and 2 sort as 3, 2, 1, and two state-3 entries with ids 4 and 2
        // end up in the order 2, 4.
        if (y.state == x.state)
        {
            return x.id - y.id;
        }
        else
        {
            return y.state - x.state;
        }
    }
}
