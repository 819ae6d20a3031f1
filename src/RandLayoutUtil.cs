/*
 * Lays out four-cell idioms on a grid in crossword fashion, keeping all state in static fields
 * that init must create before generateStageIdiomLayout runs. One idiom is first placed at
 * _startPos with _startOrient. New idioms are then hung at right angles from random cells of each
 * placed idiom, recursively, until _layoutIdiomList holds _idiomNum entries. Only
 * fillIdiomLayoutOnce appends to that list; when a pass falls short, the list is cut back to its
 * first idiom and the search runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandLayoutUtil
{
    static Vector2 _startPos;
    static String _startWords;
    static int _startOrient;
    static int _idiomNum;
    static List<int> _idiomIndexList;
    static List<LayoutIdiomItem> _layoutIdiomList;

    public static void init()
    {
        _startPos = Vector2.zero;
        _layoutIdiomList = new List<LayoutIdiomItem>();
        // The values 0..3 are the cell positions inside one idiom, from which crossing points are
        // drawn.
        int[] idiomIndexArr = new int[] { 0, 1, 2, 3 };
        _idiomIndexList = new List<int>(idiomIndexArr);
    }

    public static void generateStageIdiomLayout(bool isFirst = true)
    {
        LayoutIdiomItem item = null;
        if (isFirst)
        {
            item = fillIdiomLayoutOnce(_startPos, _startOrient);
            if (item == null)
            {
                // If the first idiom does not fit, a prompt is shown and nothing is retried, since
                // every retry keeps that first idiom.
                UIRoot.CreatePromptText("UIPrefab/TitleText", "初始位置无法放入目标成语！");
                return;
            }
        }
        else
        {
            item = _layoutIdiomList[0];
            _layoutIdiomList.RemoveRange(1, _layoutIdiomList.Count - 1);
        }
        bool isOk = recursiveFillNextIdiomLayout(item);
        if (isOk == false)
        {
            // Repeats until recursiveFillNextIdiomLayout reports the target count. Each attempt
            // keeps only the first idiom of _layoutIdiomList.
            generateStageIdiomLayout(false);
        }
    }

    static int getRandRelateIdiomNum()
    {
        // Decides how many branches come off one idiom: a roll up to 85 gives 1, 86..90 gives 2,
        // and 91..100 gives 3.
        int[] numArr = new int[] { 1, 2, 3 };
        int[] rateArr = new int[] { 85, 90, 100 };
        int num = 0;
        int randRateVal = CSUtils.randomInt(1, 100);
        for (int i = 0; i < numArr.Length; i++)
        {
            int rate = rateArr[i];
            if (randRateVal <= rate)
            {
                num = numArr[i];
                break;
            }
        }
        return num;
    }

    static Vector2 getGridPosWithIdiomIndex(LayoutIdiomItem item, int index)
    {
        Vector2 gridPos = Vector2.zero;
        Vector2 startPos = item.startPos;
        int idiomOrient = item.orient;
        // Orient 0 runs along +x and orient 1 along -y; e.g. start (2, 3) with index 2 gives (4,
        // 3) for orient 0 and (2, 1) for orient 1.
        float posX = (idiomOrient == 0 ? startPos.x + index : startPos.x);
        float posY = (idiomOrient == 1 ? startPos.y - index : startPos.y);
        gridPos.x = posX;
        gridPos.y = posY;
        return gridPos;
    }

    /// <summary>
    /// Picks which cell of the new idiom lands on pos, where offset k means the idiom starts k
    /// cells before pos. Offsets run from 3 down to 0. maxIndex is the first one whose start cell
    /// is valid, and minIndex is the last valid one reached. E.g. pos x = 2, direction 0, with x =
    /// -1 invalid and 0..2 valid, gives a random offset from 0 to 2. Only the start cell is checked
    /// here; fillIdiomLayoutOnce checks the whole run.
    /// </summary>
    static int getNewPassByIdiomIndex(Vector2 pos, int direction)
    {
        int minIndex = 99;
        int maxIndex = -1;
        for (int i = 0; i < 4; i++)
        {
            Vector2 newPos = Vector2.zero;
            int offset = 4 - i - 1;
            if (direction == 0)
            {
                newPos.x = pos.x - offset;
                newPos.y = pos.y;
            }
            else
            {
                newPos.x = pos.x;
                newPos.y = pos.y - offset;
            }
            if (EditorlUtil.isValidMatrixGridPos(newPos))
            {
                if (maxIndex == -1)
                {
                    maxIndex = offset;
                }
                if (minIndex > offset)
                {
                    minIndex = offset;
                }
            }
            else
            {
                if(minIndex != -1 && maxIndex != -1)
                {
                    break;
                }
            }
        }
        return CSUtils.randomInt(minIndex, maxIndex);
    }

    static bool recursiveFillNextIdiomLayout(LayoutIdiomItem item)
    {
        int relateIdiomNum = getRandRelateIdiomNum();
        int recommendIdiomNum = _idiomNum - _layoutIdiomList.Count;

        // Caps the branches by the room left, e.g. 3 rolled with 5 of 6 placed allows one.
        relateIdiomNum = Math.Min(recommendIdiomNum, relateIdiomNum);
        List<int> idiomIndexList = CSUtils.randomArrayItems<int>(_idiomIndexList, relateIdiomNum);
        for (int i = 0; i < idiomIndexList.Count && _layoutIdiomList.Count < _idiomNum; i++)
        {
            int index = idiomIndexList[i];
            Vector2 gridPos = getGridPosWithIdiomIndex(item, index);
            int passCount = EditorlUtil.getPassByIdiomsCount(_layoutIdiomList, gridPos);
            // A cell already crossed by two or more idioms gets no new branch.
            if (passCount >= 2)
                continue;

            // Flips 0 to 1 and 1 to 0, so each branch crosses its parent at a right angle.
            int direction = ((item.orient + 1) % 2);
            int newIndex = getNewPassByIdiomIndex(gridPos, direction);
            Vector2 newStartPos = EditorlUtil.getPassByIdiomStartPos(gridPos, direction, newIndex);
            LayoutIdiomItem newItem = fillIdiomLayoutOnce(newStartPos, direction);
            if (_layoutIdiomList.Count >= _idiomNum)
                break;
            if (newItem != null)
            {
                // Depth-first: the new idiom grows its own branches before the next cell here is
                // tried, and the shared list count stops every level once the target is met.
                recursiveFillNextIdiomLayout(newItem);
            }
        }

        // Results of nested calls are ignored; only the final list size decides success.
        return _layoutIdiomList.Count == _idiomNum;
    }

    static LayoutIdiomItem fillIdiomLayoutOnce(Vector2 startPos, int direction = 0)
    {
        LayoutIdiomItem item = null;
        int posX = (int)startPos.x;
        int posY = (int)startPos.y;
        bool isValid = true;
        // Checks the four cells from startPos, e.g. (1, 5) with direction 1 covers (1, 5) down to
        // (1, 2); a null result means nothing was added.
        for (int i = 0; i < 4; i++)
        {
            posX = (direction == 0 ? (int)(startPos.x + i) : posX);
            posY = (direction == 1 ? (int)(startPos.y - i) : posY);
            if (EditorlUtil.isValidMatrixGridPos(posX, posY) == false)
            {
                isValid = false;
                break;
            }
        }

        if (isValid)
        {
            LayoutIdiomItem newItem = new LayoutIdiomItem();
            newItem.startPos = new Vector2(startPos.x, startPos.y);
            newItem.orient = direction;
            _layoutIdiomList.Add(newItem);
            item = newItem;
        }
        return item;
    }
}
