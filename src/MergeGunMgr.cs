/*
 * Lays out the merge board's grid of GunItem slots, places new guns in random free slots, and
 * drives the tutorial hints around merging. InitItem must run first. It stores the parent node,
 * creates the slot list shared with GunItemDrag, fills it through CreateGunItemGrid and registers
 * CreateItem as GameEvents.uiEvent.CreateGun. Finished drags come back through onDragEndCallBack,
 * which refreshes earnings, advances guide steps and spends free UFO guns by raising CreateGun.
 * Each placement schedules Guide_MergeGun, which uses IsHaveSameGunIdItem and GetMinGunItem to
 * point the player at a merge or at the trash button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MergeGunMgr : MonoBehaviour
{
    /// <summary>
    /// Created in InitItem and passed by reference to GunItemDrag, so the drag helper sees the
    /// slots CreateGunItemGrid adds. A slot's position in the list equals the index given to its
    /// GunItem.
    /// </summary>
    List<GunItem> _GunItemList;
    GunItemDrag _itemDrag;
    /// <summary>
    /// Number of slots that lookups and random placement scan. InitItem sets it from the level's
    /// max_plane, then CreateGunItemGrid overwrites it with MaxCol * MaxRow, so the grid size is
    /// what takes effect.
    /// </summary>
    int CurGunItemCount = 4;
    public GunItemDrag ItemDrag { get { return _itemDrag; } }
    public List<GunItem> _curItemList { get { return _GunItemList; } }
    public delegate void DragEndCallBack(int n);
    public delegate GunItem GetGunItemByGameObject(GameObject go);
    int MaxCol = GameDefine.Merge_MaxCol;
    int MaxRow = GameDefine.Merge_MaxRow;
    float TopOffset = 80;
    Transform gunNodeTrans;
    /// <summary>
    /// Lookup handed to GunItemDrag. It matches a slot's root object or its icon, so a drag
    /// starting on either resolves to the slot. The loop keeps going after a match, so the last
    /// matching slot wins, and it returns null when none matches.
    /// </summary>
    GunItem GetGunItem(GameObject go)
    {
        GunItem item = null;
        for (int i = 0; i < CurGunItemCount; ++i)
        {
            if (_GunItemList[i].gameObject == go || _GunItemList[i].GunIconGameObject == go)
            {
                item = _GunItemList[i];
            }
        }
        return item;
    }
    public GameObject GetGunItemObjByIndex(int i)
    {
        return _GunItemList[i].gameObject;
    }
    /// <summary>
    /// Returns the slot with the smallest positive GunId, keeping the earliest on ties, and skips
    /// slots whose GunId is 0 or less. For GunIds [0, 3, 2, 2] it returns the slot at index 2. It
    /// returns null when every slot is empty.
    /// </summary>
    public GunItem GetMinGunItem()
    {
        GunItem item=null;
        for (int i = 0; i < _GunItemList.Count; ++i)
        {
            var item1 = _GunItemList[i];
            if(item1.GunId>0)
            {               
                if (item == null|| item.GunId> item1.GunId)
                {
                    item = item1;
                }
            }
        }
        return item;
    }

    /// <summary>
    /// While not -1, this id replaces PowerUpMgr.GetFreeDropGunLevel for free UFO guns. It is reset
    /// once the last free gun is placed.
    /// </summary>
    public int delayCreateGunId = -1;
    public void InitItem(Transform trans)
    {
        gunNodeTrans = trans;

        CurGunItemCount = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv).max_plane;
        _GunItemList = new List<GunItem>(CurGunItemCount);

        _itemDrag = new GunItemDrag(trans.Find("DragIcon") as RectTransform, GetGunItem, onDragEndCallBack, _GunItemList);
        CreateGunItemGrid();

        // From here on, raising CreateGun places guns through CreateItem, including the free guns
        // raised in onDragEndCallBack.
        GameEvents.uiEvent.CreateGun = CreateItem;
        GameEvents.uiEvent.RefreshEarningsText.Invoke(PowerUpMgr.getEarnings(_GunItemList));
        GameEvents.uiEvent.GetAllGunEarnings.Invoke(PowerUpMgr.getEarningMoneyData());
    }
    public void checkGuideStep()
    {
        // Step 3 highlights the first two slots plus GunItemDrag.AllListGame, so the board needs
        // at least two slots at this point.
        if (Global.gPlayerData.getIsGuideSetp(3))
        {
            List<GameObject> nextItems = new List<GameObject>() { _GunItemList[0].gameObject, _GunItemList[1].gameObject };
            nextItems.AddRange(GunItemDrag.AllListGame);
            GuideMgr.Inst.nextGuide(true, true, nextItems);
        }
        else if (Global.gPlayerData.getIsGuideSetp(4) || Global.gPlayerData.getIsGuideSetp(6) || Global.gPlayerData.getIsGuideSetp(7))
        {
            //高亮引导
            List<GameObject> items = IsHaveSameGunIdItem();
            // IsHaveSameGunIdItem returns null when no pair matches; the guide then stays hidden
            // until the player's next merge advances it.
            if (items != null)
            {
                items.AddRange(GunItemDrag.AllListGame);
                PageMgr.ShowPage<UIGuide>(items);
            }
        }
        else if (Global.gPlayerData.getIsGuideSetp(5))
        {
            //高亮引导
            List<GameObject> items = new List<GameObject>() { UIMainMenu.BuyBtn.gameObject };
            PageMgr.ShowPage<UIGuide>(items);
        }
        else if (Global.gPlayerData.getIsGuideSetp(8))
        {
            List<GameObject> items = new List<GameObject>() { UIMainMenu.startGameBtn.gameObject };
            PageMgr.ShowPage<UIGuide>( items);
        }
    }
    public string getEarnings()
    {
        return PowerUpMgr.getEarnings(_GunItemList);
    }
    public void CreateGunItemGrid()
    {
        CurGunItemCount = MaxCol * MaxRow;
        RectTransform nodeRT = gunNodeTrans as RectTransform;
        GameObject itempPrefab = Resources.Load("UIPrefab/MergeItem", typeof(GameObject)) as GameObject;
        RectTransform itempPrefabRT = itempPrefab.GetComponent<RectTransform>();
        //计算间距和偏移
        float mergeNodeWidth = nodeRT.rect.width;
        float mergeNodeHeight = nodeRT.rect.height;
        // Gap between items: the width left after MaxCol items, split into MaxCol + 1 gaps, plus
        // 15. With a 600-wide node, 100-wide items and MaxCol 4, this gives (600 - 400) / 5 + 15 =
        // 55.
        float spacing = (mergeNodeWidth - itempPrefabRT.rect.width * MaxCol) / (MaxCol + 1)+15;
        float rowStep = -220;
        int 每行数量 = 2;

        // 计算每行数量
        if(CurGunItemCount / (float)每行数量 > MaxRow)
        {
            // Rows hold two slots unless that would need more than MaxRow rows; then a row holds
            // ceil(count / MaxRow). With MaxCol 3 and MaxRow 4 there are 12 slots, and 12 / 2 = 6
            // > 4, so 每行数量 becomes 3.
            每行数量 = Mathf.CeilToInt(CurGunItemCount / (float)MaxRow);
        }
        Vector2 startPos = Vector2.zero;
        int index = 0;

        int leftCount = CurGunItemCount;
        for (int j = 0; j < MaxRow; ++j)
        {
            // currLen is the number of slots in this row, which is fewer than 每行数量 only on the
            // last, partial row. leftCount never drops below zero.
            int currLen = (leftCount > 每行数量) ? 每行数量 : leftCount;
            // Subtracts one row's worth, or keeps leftCount when less remains. For 12 slots in
            // rows of 3 it goes 9, 6, 3, 0.
            leftCount = (leftCount - 每行数量 < 0) ? leftCount : leftCount - 每行数量;
            float sizeRate = 1.5f;
            // sizeRate only widens the row width used for centering; each slot still steps right
            // by spacing plus one item width.
            switch (currLen)
            {
                case 1: sizeRate = 2f; break;
                case 2: sizeRate = 1.5f; break;
                case 3: sizeRate = 1.3f; break;
                case 4: sizeRate = 1.25f; break;
                case 5: sizeRate = 1.2f; break;
                default:
                    break;
            }
            float currRawW = itempPrefabRT.rect.width * sizeRate * currLen + (spacing * (currLen + 1));
            // Starts half the scaled row width left of centre. Each slot steps right before it is
            // placed, so the first lands at -currRawW / 2 + spacing + width.
            startPos.x = -currRawW / 2;
            startPos.y = TopOffset + j * rowStep;
            for (int i = 0; i < 每行数量; ++i)
            {
                index++;
                if (index > CurGunItemCount)
                    return;
                GameObject go = null;
                startPos.x = startPos.x + spacing + itempPrefabRT.rect.width;

                // Existing slots are only moved and have their centre refreshed, so a second call
                // re-lays the grid without creating duplicates.
                if (_GunItemList.Count >= index)
                {
                    go = _GunItemList[index - 1].gameObject;
                    var rt = go.transform as RectTransform;
                    rt.anchoredPosition = startPos;
                    _GunItemList[index - 1].UpdateCenterPos();

                }
                else
                {
                    go = GameObject.Instantiate<GameObject>(itempPrefab, gunNodeTrans);
                    go.name = "gunItem" + (index - 1);
                    go.transform.SetSiblingIndex(0);
                    var rt = go.transform as RectTransform;
                    rt.anchoredPosition = startPos;
                    GunItem item = new GunItem(go.transform, _itemDrag, index - 1);
                    _GunItemList.Add(item);

                }

            }
        }
    }
    public void DestroyItem()
    {
    }
    public void CreateItem(int gunid, CreateGunType createtype, Action<GunItem> cb)
    {
        RandIndexCreateItem(gunid, createtype, cb);
    }
    /// <summary>
    /// Collects slots with isCanCreate set and picks one at random. With free slots [1, 4, 6],
    /// Random.Range(0, 3) returns 0 to 2, and 2 picks slot 6. The callback gets the filled slot, or
    /// null when the board is full; a full board skips the timer and the earnings refresh.
    /// </summary>
    void RandIndexCreateItem(int gunid, CreateGunType createtype, Action<GunItem> cb)
    {
        List<int> emptyIndexs = new List<int>();
        int canCreateNum = 0;
        for (int i = 0; i < CurGunItemCount; ++i)
        {
            if (_GunItemList[i].isCanCreate)
            {
                canCreateNum++;
                emptyIndexs.Add(i);
            }
        }
        if (canCreateNum > 0)
        {
            canCreateNum = UnityEngine.Random.Range(0, canCreateNum);

            var item = _GunItemList[emptyIndexs[canCreateNum]];
            item.CreateGuns(gunid, createtype);
            

            emptyIndexs.Clear();
            cb(item);
            TimerMgr.Instance.AddTimer("Guide_MergeGun", 3f, Guide_MergeGun);
            GameEvents.uiEvent.RefreshEarningsText.Invoke(PowerUpMgr.getEarnings(_GunItemList));
        }
        else
        {
            cb(null);
        }

    }
    /// <summary>
    /// Counts positive ids in the player's saved curItemGunId rather than in the slots.
    /// Guide_MergeGun compares this with GameDefine.Merge_Total_Num to detect a full board.
    /// </summary>
    public int GetCurrentGunCount()
    {
        List<int> gunIds = Global.gPlayerData.curItemGunId;
        int length = gunIds.Count;
        int gunCount = 0;
        for (int i = 0; i < length; ++i)
        {
            if (gunIds[i] <= 0)
                continue;
            gunCount++;
        }
        return gunCount;
    }

    /// <summary>
    /// Runs three seconds after a placement and acts only from guideStep 8 on. With no mergeable
    /// pair and a full board, it guides dragging the lowest gun onto the trash button. When a pair
    /// exists and iMaxLockedGunId is below 7, it guides dragging pair[0] onto pair[1].
    /// </summary>
    private void Guide_MergeGun()
    {
        //当解锁最大飞机，或者合成界面没有相同机型引导只引导 机型集满给手
        if (Global.gPlayerData.guideStep >= 8)
        {

            List<GameObject> pair = IsHaveSameGunIdItem();
            if (pair == null)
            {
                if (GetCurrentGunCount() == GameDefine.Merge_Total_Num)
                {
                    GunItem minItem = GetMinGunItem();
                    if (minItem != null)
                    {
                        GameEvents.uiEvent.BeignMainGuide(minItem.gameObject, UIMainMenu.TrashBtn, Vector2.zero, new Vector2(0, -100));
                    }
                }
            }
            else
            {
                if (Global.gPlayerData.iMaxLockedGunId < 7)
                {
                    GameEvents.uiEvent.BeignMainGuide(pair[0], pair[1], Vector2.zero, Vector2.zero);
                }
            }
        }
    }
    /// <summary>
    /// Guide steps 4, 6 and 7 are checked before free UFO guns, so no free gun is placed during
    /// those steps.
    /// </summary>
    void onDragEndCallBack(int state)//0拖拽失败，1拖拽成功
    {
        if (state == 1)
        {
            GameEvents.uiEvent.RefreshEarningsText(PowerUpMgr.getEarnings(_GunItemList));

            if (Global.gPlayerData.getIsGuideSetp(4))
            {
                if (UIGuide.isOnShow)
                    PageMgr.ClosePage<UIGuide>();
                List<GameObject> items = new List<GameObject>() { UIMainMenu.BuyBtn.gameObject };
                GuideMgr.Inst.nextGuide(true, true, items);

                ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step4);

            }
            else if (Global.gPlayerData.getIsGuideSetp(6))
            {
                if (UIGuide.isOnShow)
                    PageMgr.ClosePage<UIGuide>();
                List<GameObject> nextItems = IsHaveSameGunIdItem();

                // With no matching pair left IsHaveSameGunIdItem returns null: the step advances
                // but the guide is not shown until the next merge.
                nextItems?.AddRange(GunItemDrag.AllListGame);

                GuideMgr.Inst.nextGuide(nextItems != null, true, nextItems);

                ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step6);


            }
            else if (Global.gPlayerData.getIsGuideSetp(7))
            {
                if (UIGuide.isOnShow)
                    PageMgr.ClosePage<UIGuide>();
                List<GameObject> items = new List<GameObject>() { UIMainMenu.startGameBtn.gameObject };
                GuideMgr.Inst.nextGuide(true, true, items);

                ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step7);
            }
            else if (Global.gPlayerData.iUFOFreeGuns > 0)
            {
                // Places one free gun per successful drag. The counter drops only when a slot was
                // found, so a full board keeps the remaining free guns.
                int gunId = PowerUpMgr.GetFreeDropGunLevel();
                if (delayCreateGunId != -1)
                {
                    gunId = delayCreateGunId;
                }
                GameEvents.uiEvent.CreateGun(gunId, CreateGunType.UFOFreeGuns,
                    (GunItem item) =>
                    {
                        if (item != null)
                        {
                            Global.gPlayerData.iUFOFreeGuns--;
                            if (Global.gPlayerData.iUFOFreeGuns == 0)
                            {
                                delayCreateGunId = -1;
                            }
                        }
                    });
            }



        }
    }
    /// <summary>
    /// Scans pairs with i &lt; j and returns the first two slots sharing a positive GunId where
    /// neither is in box state. Slots [2, 0, 5, 2] give slots 0 and 3; no pair gives null.
    /// </summary>
    public List<GameObject> IsHaveSameGunIdItem()
    {
        for (int i = 0; i < _GunItemList.Count; i++)
        {
            if (_GunItemList[i].GunId > 0 && !_GunItemList[i].IsBOXState)
            {
                for (int j = i + 1; j < _GunItemList.Count; j++)
                {
                    if (!_GunItemList[j].IsBOXState && _GunItemList[j].GunId == _GunItemList[i].GunId)
                    {
                        return new List<GameObject>() { _GunItemList[i].gameObject, _GunItemList[j].gameObject };
                    }
                }
            }
        }
        return null;
    }
}
