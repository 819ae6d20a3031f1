/*
 * Builds the editor's answer-cell row from the current stage. The stage's word list is copied
 * through the copyCurStageData event and shuffled. One AnswerCellUnit is then created under this
 * object for each word not already FILLED. The component is attached to EditorGameRoot's root
 * object on first access. Cells are tracked in _wordList, and clearing empties that list before
 * destroying the child objects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using Common;
using Game;
using Object = System.Object;

public class EditorAnswerArea : MonoBehaviour
{
    private static EditorAnswerArea _inst;

    public static EditorAnswerArea Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = EditorGameRoot.Inst.RootObject.AddComponent<EditorAnswerArea>();
            }

            return _inst;
        }
    }

    private List<AnswerCellUnit> _wordList;

    private void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }

        _wordList = new List<AnswerCellUnit>();
    }

    private void OnDestroy()
    {
        _inst = null;
    }

    private void Update()
    {
        
    }
    /// <summary>
    /// Each item is inserted at a random slot from 0 to the current count inclusive, which gives a
    /// shuffled copy and leaves the input untouched. For [a, b, c]: a goes in at 0, b lands before
    /// or after a, and c takes any of three slots.
    /// </summary>
    private List<T> RandomSort<T>(List<T> list)  
    {  
        System.Random random = new System.Random();  
        List<T> newList = new List<T>();  
        foreach(var item in list)  
        {  
            newList.Insert(random.Next(newList.Count + 1), item);  
        }  

        return newList;
    } 

    public void clearAnswerCells()
    {
        ClearCurCells();
    }

    public void resetAnswerCells()
    {
        _wordList.ForEach(item => item.reset());
    }

    private List<string> initAllBaseCells()
    {
        List<WordData> myWordArr = null;
        StageData curStageData = GameEvents.uiEvent.copyCurStageData.Invoke();
        // GetRange over the full count makes a separate list, so the shuffle does not reorder the
        // stage's own wordArr.
        myWordArr = curStageData.wordArr.GetRange(0, curStageData.wordArr.Count);
        myWordArr = RandomSort<WordData>(myWordArr);
        
        List<string> fillWordArr = new List<string>();
        for (int i = 0; i < myWordArr.Count; i++)
        {
            WordData wordData = myWordArr[i];
            if (wordData.state == CheckState.FILLED)
            {
                continue;
            }
            
            AnswerCellUnit cell = ResourceMgr.CreateAnswerWordCell();
            cell.Init(wordData);
            cell.transform.SetParent(this.transform);
            cell.transform.localScale = Vector3.one;
            _wordList.Add(cell);
            // Every non-FILLED word gets a cell, but only words whose state is not BLANK add their
            // fillWord to the returned list.
            if (wordData.state != CheckState.BLANK)
            {
                fillWordArr.Add(wordData.fillWord);
            }
        }

        return fillWordArr;
    }

    private void initAnswerCells(int stageId = -1)
    {
        ClearCurCells();
        List<string> fillWordArr = initAllBaseCells();

        for (int i = 0; i < fillWordArr.Count; i++)
        {
            string fillWord = fillWordArr[i];
            for (int j = 0; j < _wordList.Count; j++)
            {
                AnswerCellUnit answerCell = _wordList[j];
                WordData data = answerCell.getData();
                if (data.word == fillWord)
                {
                    break;
                }
            }
        }
    }

    private void destoryAllCells()
    {
        List<Transform> objList = new List<Transform>();
        // Children are collected first and destroyed in a second pass, so the transform is not
        // changed while it is being enumerated.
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
        // The list is emptied first, so _wordList holds no references to cells that are queued for
        // destruction.
        _wordList.Clear();
        destoryAllCells();
    }
    
}
