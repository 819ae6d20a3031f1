/*
 * Declares the serializable stage, character and idiom data types, and a manager whose StartGame
 * binds the next-stage handler and then either refreshes the open game page or opens it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game;

namespace Game
{
    //关卡数据
    [System.Serializable]
    public class ChageColorData
    {
        public List<Vector2> lockingArr;        //需要变色的正确词汇
        public int idiomNum;                    //一种颜色需要持续的次数
    }

    //每个字符的数据
    [System.Serializable]
    public class WordData
    {
        public int x;
        public int y;
        /// <summary>
        /// AnswerAreaCtrl creates no candidate cell for state 1; for other non-zero states it hides
        /// a candidate matching fillWord.
        /// </summary>
        public int state;
        public string word;
        public string fillWord;
    }

    //关卡元数据
    [System.Serializable]
    public class StageData
    {
        public List<string> completeIdiom;                      //该关卡内所有正确的词汇（由左往右排）
        public int idiomNum;                                    //词汇总数量（一个关卡总共多少个词组）
        public List<WordData> wordArr;                          //出题字符集
        public int stageIndex;
    }

    //每个词汇的数据
    [System.Serializable]
    public class StageIdiomItem
    {
        public string idiom;
        public List<Vector2> posArr;
    }
    
    public class AutoFocusItem
    {
        public WordData word;
        public int count;
        public int index;
        public int indexInGrid;
    }
}   //end Game namespace

public class IdiomCreateMgr
{
    public IdiomCreateMgr()
    {
    }
    
    public void Update(float deltaTime)
    {
       
    }

    /*
     * 启动一个游戏关卡
     * */
    public void StartGame()
    {
        // Bound before the restart, so the next-stage event is set when the first stage begins.
        GameEvents.common.NextStage = NextStage;

        ReStartGame();
    }
    
    void NextStage()
    {
    }

    void ReStartGame()
    {
        ReStartStage();
    }

    void ReStartStage()
    {
        // If the game page already exists, its stage text is refreshed and initGameCells triggers
        // the cell rebuild; otherwise the page is only shown.
        UIGameLayer gpage = PageMgr.GetPage<UIGameLayer>();
        if (gpage!=null)
        {
            gpage.SetStageText();
            
            //回调开始进行关卡刷新
            GameEvents.uiEvent.initGameCells();
        }
        else
        {
            PageMgr.ShowPage<UIGameLayer>();
        }
        
    }
}   //end IdiomCreateMgr class
