/*
 * Builds a display list of token coins from the equipment config and tracks which ones the player
 * has activated. InitData groups config rows by equip_type and sorts each group by equip_level. It
 * then tags each row Activated if its id is in the player's ActiveTokenBuffs, Current if it is the
 * level right after the latest activated one seen in its group, or Lock otherwise. The finished
 * list puts Current entries first, then Activated, then Locked. getInstance builds it once;
 * UpdateTokenCoinData only adds to the player's id list and does not rebuild it.
 */
using UnityEngine;
using System.Collections.Generic;
using Logger;

/// <summary>
/// One entry of the display list; id holds the row's equip_id.
/// </summary>
public class TokenCoinData
{
    public int id;
    public TokenCoinType tokenCoinType;
    public TokenCoinState tokenCoinState;
    public Config.EquipmentInfoCell cell;
    public TokenCoinData(int _id, Config.EquipmentInfoCell _cell, TokenCoinType _type, TokenCoinState _state)
    {
        cell = _cell;
        tokenCoinType = _type;
        tokenCoinState = _state;
        id = _id;
    }

}


public class TokenCoinMgr
{
    public List<TokenCoinData> m_TokenCoinDataList;
    Dictionary<TokenCoinType, List<Config.EquipmentInfoCell>> m_CurTokenCoinCellDic;
    private static TokenCoinMgr _inst;

    public void InitTokenCoinList()
    {
        m_TokenCoinDataList = new List<TokenCoinData>();
        m_CurTokenCoinCellDic = new Dictionary<TokenCoinType, List<Config.EquipmentInfoCell>>();
        InitData();
    }

    private void InitData()
    {
        // Rows are read by index from 1 through RowNum.
        int rowNum = Config.EquipmentInfoConfig.getInstace().RowNum;
        List<TokenCoinData> tempActivatedList = new List<TokenCoinData>();
        List<TokenCoinData> tempCurrentList = new List<TokenCoinData>();
        List<TokenCoinData> tempLockList = new List<TokenCoinData>();
        for (int i = 1; i <= rowNum; i++)
        {
            Config.EquipmentInfoCell cell = Config.EquipmentInfoConfig.getInstace().getCell(i);
            TokenCoinType tokenCoinType = (TokenCoinType)cell.equip_type;
            if (!m_CurTokenCoinCellDic.ContainsKey(tokenCoinType))
            {
                List<Config.EquipmentInfoCell> cellList = new List<Config.EquipmentInfoCell>();
                m_CurTokenCoinCellDic[tokenCoinType] = cellList;
            }
            m_CurTokenCoinCellDic[tokenCoinType].Add(cell);
        }
        foreach (TokenCoinType curType in m_CurTokenCoinCellDic.Keys)
        {
            List<Config.EquipmentInfoCell> cellList = m_CurTokenCoinCellDic[curType];
            cellList.Sort(comparer);
            // Level of the latest activated row seen so far in this sorted group; 0 means none
            // yet, so a level-1 row becomes Current.
            int curLv = 0;
            foreach (Config.EquipmentInfoCell cell in cellList)
            {
                TokenCoinState curState = GetTokenCoinState(cell, cell.equip_id, curType, ref curLv);
                TokenCoinData data = new TokenCoinData(cell.equip_id, cell, curType, curState);
                switch (curState)
                {
                    case TokenCoinState.Activated:
                        tempActivatedList.Add(data);
                        break;
                    case TokenCoinState.Current:
                        tempCurrentList.Add(data);
                        break;
                    case TokenCoinState.Lock:
                        tempLockList.Add(data);
                        break;
                }
            }
        }
        // Current entries come first, then Activated, then Locked; within each state, entries stay
        // in group order, sorted by level.
        m_TokenCoinDataList.AddRange(tempCurrentList);
        m_TokenCoinDataList.AddRange(tempActivatedList);
        m_TokenCoinDataList.AddRange(tempLockList);
    }

    //获取对应的所有激活的TokenCoin加成和
    public float GetTokenDataAddBuffValue(TokenCoinType type)
    {
        // Each active id is looked up with getCell and its equip_value is added when the type
        // matches; UpdateTokenCoinData never adds an id twice.
        List<int> tokenBuffList = Global.gPlayerData.ActiveTokenBuffs;
        float value = 0.0f;
        for (int i = 0; i < tokenBuffList.Count; i++)
        {
            Config.EquipmentInfoCell cell = Config.EquipmentInfoConfig.getInstace().getCell(tokenBuffList[i]);
            if (cell.equip_type == (int)type)
            {
                value += cell.equip_value;
            }
        }
        return value;
    }
    /// <summary>
    /// 更新TokenCoin数据
    /// </summary>
    /// <param name="data"></param>

    public void UpdateTokenCoinData(TokenCoinData data)
    {
        List<int> tokenBuffList = Global.gPlayerData.ActiveTokenBuffs;
        // Without an id list nothing is recorded.
        if (tokenBuffList == null)
        {
            return;
        }
        // Adding to an empty list gives the same result as the Contains check below.
        if (tokenBuffList.Count == 0)
        {
            tokenBuffList.Add(data.id);
            return;
        }
        if (!tokenBuffList.Contains(data.id))
        {
            tokenBuffList.Add(data.id);
        }
        return;
    }
    /// <summary>
    /// Example for levels 1, 2, 3 with only level 1 active: level 1 is Activated and sets curLv to
    /// 1, level 2 matches nextLv 2 and is Current, and level 3 does not match nextLv 2 so it is
    /// Lock.
    /// </summary>
    private TokenCoinState GetTokenCoinState(Config.EquipmentInfoCell cell, int id, TokenCoinType curType, ref int curLv)
    {
        TokenCoinState state = TokenCoinState.Lock;
        bool isActive = Global.gPlayerData.ActiveTokenBuffs.Contains(id);
        if (isActive)
        {
            state = TokenCoinState.Activated;
            curLv = cell.equip_level;
        }
        else
        {
            int nextLv = curLv + 1;
            // Looks across the whole group for any row at the next level, not just the current
            // row.
            bool isCanActiveNext = IsHaveNext(nextLv, curType);
            if (isCanActiveNext && cell.equip_level == nextLv)
            {
                state = TokenCoinState.Current;
            }
            else
            {
                state = TokenCoinState.Lock;
            }
        }
        return state;
    }

    private bool IsHaveNext(int nextLv, TokenCoinType curType)
    {
        List<Config.EquipmentInfoCell> cellList = m_CurTokenCoinCellDic[curType];
        bool isHave = false;
        foreach (Config.EquipmentInfoCell cell in cellList)
        {
            if (cell.equip_level == nextLv)
            {
                isHave = true;
            }
        }
        return isHave;
    }

    private int comparer(Config.EquipmentInfoCell cell1, Config.EquipmentInfoCell cell2)
    {
        // Sorts rows by ascending level.
        return cell1.equip_level - cell2.equip_level;
    }
    /// <summary>
    /// Created and built on first call; the equipment config and player data must already be loaded
    /// by then.
    /// </summary>
    public static TokenCoinMgr getInstance()
    {
        if (_inst != null)
        {
            return _inst;
        }
        _inst = new TokenCoinMgr();
        _inst.InitTokenCoinList();
        return _inst;
    }
}
