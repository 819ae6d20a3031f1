/*
 * Reads grid templates once from a text resource into a static list, then hands them out by file
 * order or by level, turning a grid into empty idiom slots. init fills _tplList, and the count and
 * index readers only read it. getTplStageIdiomLayout filters the list by level, picks one template
 * and passes it to convertTplToStageIdiomLayout. That method scans every row, then every column,
 * through addLineSlots. Before init the list is null, so every reader throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 布局模板: 从 Resources/Data/LayoutTpl.txt 读入 9×9 格子图 (tpl[y, x], y=0 为最下一行, 1 = 有字),
/// 横向 (+x) 或纵向 (自上而下, -y) 恰好连续 4 格的一段即一个成语槽位。All state is static, so call
/// init before use.
/// </summary>
public class LayoutTplUtil
{
    const string TplPath = "Data/LayoutTpl";
    const int GridSize = 9;
    const int IdiomLen = 4;

    static List<LayoutTplItem> _tplList;

    public static void init()
    {
        // The list is replaced first, so a missing file leaves it empty rather than null: the
        // count is 0 and lookups return null or an empty list.
        _tplList = new List<LayoutTplItem>();
        TextAsset asset = Resources.Load<TextAsset>(TplPath);
        if (asset == null)
        {
            Debug.LogWarning("LayoutTplUtil: 找不到模板文件 " + TplPath);
            return;
        }

        LayoutTplItem item = null;
        int row = 0;
        string[] lines = asset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // Trim also strips the '\r' left by CRLF line ends, so a 9-cell row still has length
            // 9.
            string line = lines[i].Trim();
            if (line == string.Empty || line.StartsWith("//"))
                continue;

            // 每个模板以 "level=N" 开头, 后面 9 行自上 (y=8) 而下 (y=0)
            if (line.StartsWith("level="))
            {
                item = new LayoutTplItem();
                // The level stays a string and is matched against level.ToString(), so "03" never
                // matches level 3.
                item.level = line.Substring(6).Trim();
                item.tpl = new int[GridSize, GridSize];
                _tplList.Add(item);
                row = 0;
                continue;
            }

            // Skips lines before the first level= header, a tenth row, and rows that are not
            // exactly 9 characters. A template with fewer rows keeps zeros in its bottom rows.
            if (item == null || row >= GridSize || line.Length != GridSize)
            {
                Debug.LogWarning("LayoutTplUtil: 模板行格式错误: " + line);
                continue;
            }

            int y = GridSize - 1 - row;
            for (int x = 0; x < GridSize; x++)
            {
                // Any character other than '1' counts as an empty cell.
                item.tpl[y, x] = line[x] == '1' ? 1 : 0;
            }
            row++;
        }
    }

    public static int getTotalTplCount()
    {
        return _tplList.Count;
    }

    /// <summary>
    /// 按文件中的顺序取模板; 下标越界 (如未选中时的 -1) 返回 null。
    /// </summary>
    public static LayoutTplItem getTplConfigInOrder(int index)
    {
        if (index < 0 || index >= _tplList.Count)
            return null;

        return _tplList[index];
    }

    /// <summary>
    /// 随机取一个指定 level 的模板并转成槽位列表; 没有该 level 时返回空列表。
    /// </summary>
    public static List<LayoutIdiomItem> getTplStageIdiomLayout(int level)
    {
        List<LayoutTplItem> levelList = _tplList.FindAll(item => item.level == level.ToString());
        List<LayoutTplItem> picked = CSUtils.randomArrayItems(levelList, 1);
        return convertTplToStageIdiomLayout(picked.Count > 0 ? picked[0] : null);
    }

    /// <summary>
    /// 把模板转成空的成语槽位 (idiom 为空串, wordsZone 为空表): 先逐行自上而下取横向槽位, 再逐列取纵向槽位。
    /// 每次调用都新建槽位, 编辑时改动不会影响模板。tplItem 为 null 时返回空列表。
    /// </summary>
    public static List<LayoutIdiomItem> convertTplToStageIdiomLayout(LayoutTplItem tplItem)
    {
        List<LayoutIdiomItem> result = new List<LayoutIdiomItem>();
        if (tplItem == null)
            return result;

        for (int y = GridSize - 1; y >= 0; y--)
        {
            addLineSlots(tplItem, result, 0, y);
        }

        for (int x = 0; x < GridSize; x++)
        {
            addLineSlots(tplItem, result, 1, x);
        }

        return result;
    }

    /// <summary>
    /// orient 0 从左到右扫描第 line 行, orient 1 从上到下扫描第 line 列; 长度恰为 4 的连续段成为槽位,
    /// 更短的段只是别的槽位的交叉格, 更长的段是模板错误。
    /// </summary>
    static void addLineSlots(LayoutTplItem tplItem, List<LayoutIdiomItem> result, int orient, int line)
    {
        int runLen = 0;
        // The extra step at i == GridSize acts as an empty cell past the edge, so a run that
        // reaches the border is still closed and counted.
        for (int i = 0; i <= GridSize; i++)
        {
            int x = orient == 0 ? i : line;
            int y = orient == 0 ? line : GridSize - 1 - i;
            if (i < GridSize && tplItem.tpl[y, x] != 0)
            {
                runLen++;
                continue;
            }

            if (runLen == IdiomLen)
            {
                // 槽位起点: 横向为最左格, 纵向为最上格
                int start = i - IdiomLen;
                LayoutIdiomItem item = new LayoutIdiomItem();
                item.idiom = string.Empty;
                // Example: in a row, cells x=4..7 are filled and x=8 is empty. At i=8, start=4,
                // giving the slot (4, line). In a column, filled cells y=8..5 end at i=4, so
                // start=0 and y=8-0=8, the top cell.
                item.startPos = orient == 0 ? new Vector2(start, line) : new Vector2(line, GridSize - 1 - start);
                item.orient = orient;
                item.wordsZone = new List<int>();
                result.Add(item);
            }
            else if (runLen > IdiomLen)
            {
                Debug.LogWarning("LayoutTplUtil: 模板 level=" + tplItem.level + " 有超过 4 格的连续段");
            }

            // Every empty cell ends the run, whether or not it made a slot.
            runLen = 0;
        }
    }
}
