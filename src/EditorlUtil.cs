/*
 * Static helpers over the slot layout and the saved stage files, plus the shared layout-source
 * setting. Letter j of a slot sits at (start.x + j, start.y) for orient 0 and at (start.x, start.y
 * - j) for orient 1. Most lookups walk those four cells to find which slots cover a cell, which
 * letter sits there and at what letter number. EditorUIMain builds its generation constraints and
 * its saved StageData from these lookups. The last group of methods numbers, lists, reads and
 * writes the saved stages as JSON files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game;
using LitJson;
using UnityEngine;

public class EditorlUtil
{
    /// <summary>
    /// Shared editor state: EditorUIMain sets it from the layout toggles and reads it to enable
    /// controls and to allow generation.
    /// </summary>
    public static LayoutSrcType layoutSrcType;

    public static bool isValidMatrixGridPos(Vector2 pos)
    {
        // The casts truncate toward zero, so a coordinate of -0.5 becomes 0 and passes.
        return isValidMatrixGridPos((int)pos.x, (int)pos.y);
    }

    public static bool isValidMatrixGridPos(int x, int y)
    {
        // Valid coordinates run from 0 to 8 inclusive on both axes.
        if (x < 0 || x > 8 || y < 0 || y > 8)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Start of a slot that has letter number index at pos. Direction 0 moves x back by index; any
    /// other value moves y up by index. Example: pos (4, 3) with direction 1 and index 2 gives
    /// start (4, 5).
    /// </summary>
    public static Vector2 getPassByIdiomStartPos(Vector2 pos, int direction, int index)
    {
        Vector2 startPos = Vector2.zero;
        startPos.x = pos.x;
        startPos.y = pos.y;

        if (direction == 0)
        {
            startPos.x = pos.x - index;
        }
        else
        {
            startPos.y = pos.y + index;
        }

        return startPos;
    }

    
    public static int getPassByIdiomsCount(List<LayoutIdiomItem> layoutIdiomList,Vector2 pos,LayoutIdiomItem exclude = null)
    {
        return getPassByIdioms(layoutIdiomList,pos,exclude).Count;
    }

	
	/// <summary>
	/// Each slot enters the result at most once. exclude is compared by reference, and a null list
	/// gives an empty result.
	/// </summary>
	public static List<LayoutIdiomItem> getPassByIdioms(List<LayoutIdiomItem> layoutIdiomList, Vector2 pos, LayoutIdiomItem exclude = null)
    {
        List<LayoutIdiomItem> result = new List<LayoutIdiomItem>();
        if (null == layoutIdiomList)
            return result;

        for (int i = 0; i < layoutIdiomList.Count; ++i)
        {
            LayoutIdiomItem item = layoutIdiomList[i];

            Vector2 startPos = item.startPos;
            int orient = item.orient;

            for (int j = 0; j < 4; j++)
            {
                float x = (orient == 0) ? (startPos.x + j) : startPos.x;
                float y = (orient == 1) ? (startPos.y - j) : startPos.y;

                if (pos.x == x && pos.y == y && item != exclude)
                {
                    result.Add(item);
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts a grid index to (index % 9, index / 9); for example, 66 gives (3, 7).
    /// </summary>
    public static List<LayoutIdiomItem> getPassByIdioms(List<LayoutIdiomItem> layoutIdiomList, int index, LayoutIdiomItem exclude = null)
    {
        int gridX = index % 9;
        int gridY = index / 9;

        return getPassByIdioms(layoutIdiomList, new Vector2(gridX, gridY), exclude);
    }

    public static bool isValidStageIdiomLayout(List<LayoutIdiomItem> layoutIdiomList)
    {
        // Fewer than three slots, or any slot whose idiom equals string.Empty, makes the layout
        // invalid.
        if (null == layoutIdiomList || layoutIdiomList.Count < 3)
        {
            return false;
        }

        bool isValid = true;
        for (int i = 0; i < layoutIdiomList.Count; ++i)
        {
            LayoutIdiomItem item = layoutIdiomList[i];
            if (string.Empty == item.idiom)
            {
                isValid = false;
                break;
            }
        }

        return isValid;
    }

    /// <summary>
    /// Exact string match against every slot's idiom.
    /// </summary>
    public static bool isIdiomExistsInLayoutIdioms(List<LayoutIdiomItem> layoutIdiomList,string idiom)
    {
        bool exists = false;
        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem item = layoutIdiomList[i];
            if (item.idiom == idiom)
            {
                exists = true;
                break;
            }
        }

        return exists;
    }

    /// <summary>
    /// Returns the letter at pos from the first covering slot that has an idiom, or '\0' when no
    /// slot covers pos or every covering slot is empty.
    /// </summary>
    public static char getWordInGridPos(List<LayoutIdiomItem> layoutIdiomList,Vector2 pos)
    {
        char ch = '\0';

        List<LayoutIdiomItem> passIdioms = EditorlUtil.getPassByIdioms(layoutIdiomList, pos);

        for (int index = 0; index < passIdioms.Count; ++index)
        {
            LayoutIdiomItem layoutItem = passIdioms[index];

            Vector2 startPos = layoutItem.startPos;
            int orient = layoutItem.orient;

            for (int j = 0; j < 4; j++)
            {
                float x = (orient == 0) ? (startPos.x + j) : startPos.x;
                float y = (orient == 1) ? (startPos.y - j) : startPos.y;

                if (pos.x == x && pos.y == y && layoutItem.idiom != string.Empty)
                {
                    ch = layoutItem.idiom[j];
                    break;
                }
            }

            if (ch != '\0')
                break;
        }

        return ch;
    }

	/// <summary>
	/// Returns the letter number 0 to 3 of idiom at gridPos, or -1 when the slot does not cover
	/// that cell.
	/// </summary>
	public static int getIdiomIndexWithGridPos(LayoutIdiomItem idiom,Vector2 gridPos)
    {
        int orient = idiom.orient;
        Vector2 startPos = idiom.startPos;

        int result = -1;

        for (int j = 0; j < 4; j++)
        {
            float x = (orient == 0) ? (startPos.x + j) : startPos.x;
            float y = (orient == 1) ? (startPos.y - j) : startPos.y;

            if (gridPos.x == x && gridPos.y == y)
            {
                result = j;
            }
        }

        return result;
    }

    /// <summary>
    /// Lists the known letters along item, each tagged with its letter number 0 to 3; the letters
    /// may come from any slot at that cell, item included. With includeBlank, '\0' entries are
    /// added for empty cells, so all four positions appear.
    /// </summary>
    public static List<IdiomPosWord> getExistWordsInIdiomPos(List<LayoutIdiomItem> layoutIdiomList, LayoutIdiomItem item,bool includeBlank = false)
    {
        List<IdiomPosWord> wordList = new List<IdiomPosWord>();

        Vector2 startPos = item.startPos;
        int orient = item.orient;

        for (int i = 0; i < 4; i++)
        {
            float x = (orient == 0) ? (startPos.x + i) : startPos.x;
            float y = (orient == 1) ? (startPos.y - i) : startPos.y;

            char ch = getWordInGridPos(layoutIdiomList, new Vector2(x, y));
            if (ch != '\0' || includeBlank)
            {
                IdiomPosWord posWord = new IdiomPosWord();
                posWord.index = i;
                posWord.word = ch;
                wordList.Add(posWord);
            }
        }

        return wordList;
    }

    /// <summary>
    /// Same list with index rewritten to the grid index y*9+x. A slot starting at (1, 7) with
    /// orient 0 has letter 2 at (3, 7), which gives 66. The entries are newly built, so the layout
    /// itself is unchanged.
    /// </summary>
    public static List<IdiomPosWord> getExistWordsInGridPos(List<LayoutIdiomItem> layoutIdiomList, LayoutIdiomItem item,bool includeBlank = false)
    {
        List<IdiomPosWord> wordList = getExistWordsInIdiomPos(layoutIdiomList, item, includeBlank);

        Vector2 startPos = item.startPos;
        int orient = item.orient;

        for (int i = 0; i < wordList.Count; ++i)
        {
            IdiomPosWord posWord = wordList[i];

            int posIndex = posWord.index;
            int x = (orient == 0) ? (int)startPos.x + posIndex : (int)startPos.x;
            int y = (orient == 1) ? (int)startPos.y - posIndex : (int)startPos.y;

            posWord.index = y * 9 + x;
        }

        return wordList;
    }

    /// <summary>
    /// 编辑器保存的关卡: persistentDataPath/EditorStages/编号.json, 内容是 StageData (LitJson),
    /// 与 MatrixCtrl.loadStageJson 由配置行生成的关卡同一格式
    /// </summary>
    public static string getStagePath(int stageIndex)
    {
        return Path.Combine(Application.persistentDataPath, "EditorStages", stageIndex + ".json");
    }

    public static List<int> getAllStageIndexs()
    {
        List<int> result = new List<int>();
        // The directory comes from the path of stage 0. Only files whose name parses as an integer
        // count, and a missing directory gives an empty list.
        string dir = Path.GetDirectoryName(getStagePath(0));
        if (Directory.Exists(dir))
        {
            foreach (string file in Directory.GetFiles(dir, "*.json"))
            {
                int index;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out index))
                {
                    result.Add(index);
                }
            }
        }

        // Sorted ascending, so getNewStageIndex can take the last entry as the highest.
        result.Sort();
        return result;
    }

    public static int getNewStageIndex()
    {
        List<int> indexs = getAllStageIndexs();
        // Returns the highest number plus one, or 1 when nothing is saved; gaps in the numbering
        // are not reused.
        return indexs.Count > 0 ? indexs[indexs.Count - 1] + 1 : 1;
    }

    public static StageData loadStage(int stageIndex)
    {
        string path = getStagePath(stageIndex);
        // Returns null when no file exists for that number.
        return File.Exists(path) ? JsonMapper.ToObject<StageData>(File.ReadAllText(path)) : null;
    }

    public static void saveStage(StageData stageData)
    {
        string path = getStagePath(stageData.stageIndex);
        // Creates the directory on the first save; an existing file for the same number is
        // overwritten.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonMapper.ToJson(stageData));
    }
}
