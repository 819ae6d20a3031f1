/*
 * Plain data passed around the stage editor. An EditorData gives EditorUIMain its mode, an
 * optional slot layout and a stage number. Each LayoutIdiomItem is one four-letter slot on the 9×9
 * grid. IdiomPosWord pairs a letter with a position and is compared by value through
 * IdiomPosWordComparer.
 */
using UnityEngine;
using System.Collections.Generic;


public class EditorData
{
    public EditorMode mode;

    public List<LayoutIdiomItem> data;

    /// <summary>
    /// 关卡编号: 保存时写回这一关 (EditorlUtil.saveStage); 0 表示每次保存都另存为新关卡
    /// </summary>
    public int stageIndex;
}

public class LayoutIdiomItem
{
    public string idiom;
    public UnityEngine.Vector2 startPos;
    /// <summary>
    /// 0 lays the letters left to right as x grows; 1 lays them with y falling by one per letter.
    /// </summary>
    public int orient;
    /// <summary>
    /// Letter numbers 0 to 3 of this slot that are hidden, stored as blanks, in the saved stage.
    /// </summary>
    public List<int> wordsZone;
}

public class IdiomPosWord
{
    public int index;
    public char word;
}

public class IdiomPosWordComparer : IEqualityComparer<IdiomPosWord>
{
    public bool Equals(IdiomPosWord x, IdiomPosWord y)
    {
        if (object.ReferenceEquals(x, y))
        {
            return true;
        }

        if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null))
        {
            return false;
        }

        return x.index == y.index && x.word == y.word;
    }

    public int GetHashCode(IdiomPosWord item)
    {
        if (object.ReferenceEquals(item, null))
        {
            return 0;
        }

        int wordHash = item.word == '\0' ? 0 : item.word.GetHashCode();
        int indexHash = item.index.GetHashCode();

        // Equal items have the same index and word, so the XOR of their hashes also matches, as
        // Equals requires.
        return wordHash ^ indexHash;
    }

}

public class LayoutTplItem
{
    public string level;
    public int[,] tpl;
}
