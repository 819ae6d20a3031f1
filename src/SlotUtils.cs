/*
 * Weighted random picking of slot icons from slotConfig rows, plus loading their sprites. The
 * first getRandomItem call builds static id and weight lists and their total from consecutive ids
 * starting at 100. It also caches sprites for rows whose type is not −1; later calls reuse all of
 * these. The valid-item helpers reroll until the type is not −1. getRandValidSlotSpriteFrames
 * samples from the sprite cache and returns null before that cache exists.
 */
using System;
using System.Collections.Generic;
using Config;
using UnityEngine;
using Random = System.Random;

public class SlotUtils
{
    public static int continueSlotEmptyNum = 0; // credit slot连续不中奖次数

    /// <summary>
    /// The sum of all row weights, used as the upper bound of the roll in getRandomItem.
    /// </summary>
    private static int totalWeights;

    private static List<slotCell> _itemArray; // slotCell item array

    private static List<Sprite> _slotImgArray; // slot img Sprite array

    private static readonly slotConfig _slotCfg = slotConfig.getInstace();

    //图标ID
    private static List<int> itemIdArray;
    //图标权重
    private static List<int> itemWeightArray;

    static void initSlotItemInfo()
    {
        _itemArray = new List<slotCell>();

        itemIdArray = new List<int>();
        itemWeightArray = new List<int>();

        slotConfig _mgr = slotConfig.getInstace();
        int start = 100;
        int num = slotConfig.getInstace().RowNum;
        // Reads RowNum rows with ids 100 to 99+RowNum; e.g. 8 rows gives ids 100–107.
        for (int i = start; i < start + num; i++)
        {
            int id = i;

            slotCell item = _mgr.getCell(id);

            _itemArray.Add(item);
            itemIdArray.Add(id);
            itemWeightArray.Add(item.weight);
        }

        //权重
        int tw = 0;

        for (int i = 0; i < itemWeightArray.Count; i++)
        {
            tw += itemWeightArray[i];
        }
        totalWeights = tw;
    }

    static void updateAllSlotImgs()
    {
        _slotImgArray = new List<Sprite>();
        for (int index = 0; index < itemIdArray.Count; ++index)
        {
            //图标ID
            int id = itemIdArray[index];
            slotCell itemCell = _slotCfg.getCell(id);
            //图标类型
            if (itemCell.type != -1)
            {
                Sprite sprite = getSlotSpriteFrame(itemCell);
                _slotImgArray.Add(sprite);
            }
        }
    }


    public static slotCell getItemData(int id)
    {
        return _slotCfg.getCell(id);
    }

    public static slotCell getRandomItem()
    {
        //没有数据先初始化数据
        if (_itemArray == null)
        {
            initSlotItemInfo();
            updateAllSlotImgs();
        }

        //当前使用的图标ID
        int itemId = -1;
        //随机数
        int rv = CSUtils.randomInt(0, totalWeights);
        int tw = 0;

        //权重
        for (int j = 0; j < itemWeightArray.Count; j++)
        {
            tw += itemWeightArray[j];
            // The <= test maps the roll to the first row whose running total reaches it. With
            // weights 5 and 3, rolls up to 5 pick the first row and 6–8 the second. If nothing
            // matches, itemId stays −1 and row −1 is requested.
            if (rv <= tw) //找到，取出Id退出
            {
                itemId = itemIdArray[j];
                break;
            }
        }

        //从config数据表取数据
        return getItemData(itemId);
    }

    /// <summary>
    /// 有效的icon
    /// </summary>
    public static slotCell getRandomValidSlotItem()
    {
        slotCell item = getRandomItem();
        // Rerolls until a row's type is not −1; this never ends if every row has type −1.
        while (item.type == -1)
        {
            item = getRandomItem();
        }
        return item;
    }

    public static Sprite getSlotSpriteFrame(slotCell item)
    {
        if (item == null)
        {
            return null;
        }
        // {1:D2} zero-pads slotImg to two digits, so slotImg 3 loads 'UIAtlas/slot/03'.
        string path = string.Format("{0:S}{1:D2}", "UIAtlas/slot/", item.slotImg);
        return Game.ResourceMgr.LoadSprite(path);
    }

    public static Sprite getRandomSlotSpriteFrame()
    {
        slotCell item = getRandomItem();

        while (item.type == -1)
        {
            item = getRandomItem();
        }
        return getSlotSpriteFrame(item);
    }

    /// <summary>
    /// 获得当前有效icon,进行随机筛选，有限order
    /// </summary>
    /// <param name="count"></param>
    public static List<Sprite> getRandValidSlotSpriteFrames(int count = 1)
    {
        // Returns null until getRandomItem has built the sprite cache, or when no row has a valid
        // type.
        if (_slotImgArray == null || _slotImgArray.Count == 0)
            return null;

        return CSUtils.randomArrayItems(_slotImgArray, count);
    }
}
