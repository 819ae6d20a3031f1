/*
 * Holds the editor's 9 by 9 word grid. Awake creates 81 blank CellUnit objects row by row and
 * hooks the focus callbacks into GameEvents.uiEvent. initWordCells loads a stage into stageData
 * and copies its words into cells at index y * 9 + x. It then scans for four-word runs that spell
 * one of the stage's complete idioms and stores them in stageIdiomsList. Coordinate lookups search
 * stageData.wordArr, so they need initWordCells to have run first. Focus clicks either highlight a
 * cell or, in Config layout mode, are forwarded as idiom-zone selections.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using Game;

public class EditorMatrix : MonoBehaviour
{
    private static EditorMatrix _inst;
    /// <summary>
    /// Created on first access as a component of GameRoot's root object.
    /// </summary>
    public static EditorMatrix Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = GameRoot.Inst.RootObject.AddComponent<EditorMatrix>();
            }

            return _inst;
        }
    }

    /// <summary>
    /// The 81 grid cells in row-major order: entry y * 9 + x is the cell at column x, row y.
    /// </summary>
    private List<CellUnit> _wordList;
    private StageData stageData;
    public Action<int> onFocusChanged;
    /**
     * config模式下点击设置此区域为成语区
     */
    public Action<int> onSetIdiomWordZone;
    
    private List<StageIdiomItem> stageIdiomsList;
    private void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }
        _wordList = new List<CellUnit>();
        stageIdiomsList = new List<StageIdiomItem>();

        GameEvents.uiEvent.setWordCellFocus = setWordCellFocus;
        GameEvents.uiEvent.setWordCellFocusIndex = setWordCellFocusIndex;
        initAllBaseCells();
    }

    private void OnDestroy()
    {
        _inst = null;
    }

    private void Update()
    {
        
    }

    public void clearWordCells()
    {
        ClearCurCells();
        stageIdiomsList.Clear();
    }

    public void resetWordCells()
    {
        stageIdiomsList.Clear();
        _wordList.ForEach(item => item.reset());
    }

    public void setWordCellFocus(CellUnit cell)
    {
        int cellindex = _wordList.IndexOf(cell);

        setWordCellFocusIndex(cellindex);
    }  

    public void setWordCellFocusIndex(int index)
    {
        // Indices outside the grid are ignored, including the -1 that IndexOf returns for a cell
        // not in the list.
        if (index < 0 || index >= _wordList.Count)
        {
            return;
        }

        // In Random mode only the clicked cell gets focus, all others lose it, and listeners then
        // receive the index. In Config mode no focus changes and the index is only reported.
        if (EditorlUtil.layoutSrcType == LayoutSrcType.Random)
        {
            for (int i = 0; i < _wordList.Count; i++)
            {
                CellUnit iter = _wordList[i];
                iter.setFocus(index == i);
            }
            
            if (onFocusChanged != null)
            {
                onFocusChanged(index);
            }
        }
        else if (EditorlUtil.layoutSrcType == LayoutSrcType.Config)
        {
            if (onSetIdiomWordZone != null)
            {
                onSetIdiomWordZone(index);
            }
        }
    }

    public StageData loadStageJson(int stageLevel)
    {
        return EditorlUtil.loadStage(stageLevel);
    }

    /**
     * 已载入的关卡转成编辑布局: 每个成语一个槽位, 空白字 (state 0) 的位置记入 wordsZone
     */
    public List<LayoutIdiomItem> getStageIdiomLayout()
    {
        // orient is 0 when the second word lies to the right of the first, which is how
        // setStageWordData records a run stepping along x, and 1 otherwise. startPos is the run's
        // first position.
        return stageIdiomsList.ConvertAll(item => new LayoutIdiomItem()
        {
            idiom = item.idiom,
            startPos = item.posArr[0],
            orient = item.posArr[1].x > item.posArr[0].x ? 0 : 1,
            wordsZone = Enumerable.Range(0, 4).Where(j => getDataForCurStageOfStr(item.posArr[j]).state == 0).ToList()
        });
    }

    /**
     * 初始化单元格ui，无关数据
     */
    public void initAllBaseCells()
    {
        float distX = 69.0f;
        float distY = 69.0f;
        
        RectTransform parentTransform = transform.GetComponent<RectTransform>();
        Vector3 offsetPos = new Vector3();
        // Cells are 69 units apart, and the offset puts the first cell half a step in from the
        // left and bottom edges. A parent 621 wide (9 * 69) gives x from -276 to 276, centred on
        // the parent. Rows grow upward in local y.
        offsetPos.x = (distX - parentTransform.rect.width) / 2.0f;
        offsetPos.y = (distY - parentTransform.rect.height) / 2.0f;
        
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                CellUnit cell = ResourceMgr.CreateWordCell();
                cell.transform.SetParent(this.transform);
                cell.setBlank();

                float posx = offsetPos.x + distX * col;
                float posy = offsetPos.y + distY * row;
                cell.transform.localPosition = new Vector3(posx, posy, 0);
                cell.transform.localScale = Vector3.one;

                _wordList.Add(cell);
            }
        }
    }

    /**
     * 设置题目，有数据默认，有原始答案填充
     */
    public void loadOriginStage(StageData stageJson)
    {
        List<WordData> array = stageJson.wordArr;
        for (int i = 0; i < array.Count; i++)
        {
            WordData wordData = array[i];
            // Row-major index: x = 3, y = 2 gives cell 21.
            int index = wordData.y * 9 + wordData.x;
            CellUnit cell = _wordList[index];
            // Unity's object bool check is false for cells that have been destroyed, so those are
            // skipped.
            if (cell)
            {
                GameObject baseNode = cell.transform.gameObject;
                baseNode.SetActive(true);
                cell.Init(wordData);
            }
        }
    }
    
    public CellUnit getCellUnit(Vector2 pos)
    {
        return getCellUnit((int) pos.x, (int) pos.y);
    }

    public CellUnit getCellUnit(int x, int y)
    {
        int index = y * 9 + x;
        return _wordList[index];
    }

    /**
     * 获取当前正在玩的关卡对应的数据
     */
    public WordData getDataForCurStageOfStr(Vector2 vec)
    {
        return getDataForCurStageOfStr((int) vec.x, (int) vec.y);
    }

    /**
     * 获取当前正在玩的关卡对应的数据
     */
    public WordData getDataForCurStageOfStr(int x, int y)
    {
        WordData itemData = null;
        List<WordData> matrixArray = stageData.wordArr;
        
        // Linear search returning the first word at (x, y), or null when none sits there, which
        // also covers coordinates outside the grid.
        for (int index = 0; index < matrixArray.Count; index++)
        {
            WordData matrixWord = matrixArray[index];
            if (matrixWord.x == x && matrixWord.y == y)
            {
                itemData = matrixWord;
                break;
            }
        }
        return itemData;
    }

    public bool isIncludeIdiom(string idiom)
    {
        return stageData.completeIdiom.IndexOf(idiom) >= 0;
    }
    
    /**
     * 扫描无数据字段，标记对应成语
     */
    public void setStageWordData()
    {
        // Rebuilt from scratch, with each grid position tried as the start of a four-word run in
        // two directions.
        stageIdiomsList.Clear();
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                for (int i = 0; i < 2; i++)
                {
                    WordData item_1;
                    WordData item_2;
                    WordData item_3;
                    WordData item_4;
                    // row is passed as x and col as y. Direction 0 steps x up by one, and
                    // direction 1 steps y down by one. Runs that leave the grid ask for
                    // coordinates no word has, get null and are dropped below. For example, words
                    // at x 2 to 5 with y 5 are found at row = 2, col = 5 with i = 0.
                    if (i == 0)
                    {
                        item_1 = getDataForCurStageOfStr(row, col);
                        item_2 = getDataForCurStageOfStr(row + 1, col);
                        item_3 = getDataForCurStageOfStr(row + 2, col);
                        item_4 = getDataForCurStageOfStr(row + 3, col);
                    }
                    else
                    {
                        item_1 = getDataForCurStageOfStr(row, col);
                        item_2 = getDataForCurStageOfStr(row, col - 1);
                        item_3 = getDataForCurStageOfStr(row, col - 2);
                        item_4 = getDataForCurStageOfStr(row, col - 3);
                    }

                    if (item_1 != null && item_2 != null && item_3 != null && item_4 != null)
                    {
                        string idiom = item_1.word + item_2.word + item_3.word + item_4.word;

                        // A run is kept only if its four words, joined in order, are found in
                        // stageData.completeIdiom. Positions are stored in the same order, so
                        // posArr[0] is the run's start.
                        if (isIncludeIdiom(idiom))
                        {
                            StageIdiomItem idiomItem = new StageIdiomItem();
                            idiomItem.posArr = new List<Vector2>();
                            idiomItem.idiom = idiom;
                            
                            idiomItem.posArr.Add(new Vector2(item_1.x, item_1.y));
                            idiomItem.posArr.Add(new Vector2(item_2.x, item_2.y));
                            idiomItem.posArr.Add(new Vector2(item_3.x, item_3.y));
                            idiomItem.posArr.Add(new Vector2(item_4.x, item_4.y));
                            stageIdiomsList.Add(idiomItem);
                        }
                    }
                }
            }
        }
    }

    public void initWordCells(int stageId)
    {
        // The grid is rebuilt only after ClearCurCells has emptied it. Otherwise the existing
        // cells are reset and the idiom list is cleared.
        if (_wordList.Count == 0)
        {
            initAllBaseCells();
        }
        else
        {
            resetWordCells();
        }

        // The loaded stage stays in stageData, which every coordinate lookup and the idiom scan
        // read.
        StageData matrixData = stageData = loadStageJson(stageId);
        loadOriginStage(matrixData);
        setStageWordData();
    }

    private void destoryAllCells()
    {
        List<Transform> objList = new List<Transform>();
        foreach (Transform child in transform)
        {
            objList.Add(child);
            Debug.Log(child.gameObject.name);
        }

        for (int i = 0; i < objList.Count; i++)
        {
            Destroy(objList[i].gameObject);
        }
    }

    public void ClearCurCells()
    {
        // Leaves _wordList empty, so the next initWordCells call builds a fresh grid.
        _wordList.Clear();
        destoryAllCells();
    }
}
