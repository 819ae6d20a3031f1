/*
 * Manages the candidate character cells the player picks answers from. Awake wires this
 * component's handlers into GameEvents.uiEvent, and other code drives it through those delegates:
 * initAnswerCells rebuilds the cells for a stage, resetAnswerCells returns them to their start
 * state, and the restore and fake-click handlers move single characters back or forward. _wordList
 * holds the live AnswerCellUnit objects parented under this transform. Every lookup searches that
 * list, so Awake must create it before any handler runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class AnswerAreaCtrl : MonoBehaviour
    {
        private static AnswerAreaCtrl _inst = null;

        /// <summary>
        /// When no instance exists yet, adds the component to GameRoot's root object and keeps it.
        /// </summary>
        public static AnswerAreaCtrl Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = GameRoot.Inst.RootObject.AddComponent<AnswerAreaCtrl>();
                }
                return _inst;
            }
        }
        void Awake()
        {
            if (_inst == null)
            {
                _inst = this;
            }

            // Each Awake overwrites these delegates, so they point at whichever instance woke most
            // recently.
            GameEvents.uiEvent.initAnswerCells = initAnswerCells;
            GameEvents.uiEvent.restoreAnswerCell = restoreAnswerCell;
            GameEvents.uiEvent.restoreAnswerCellWithCell = restoreAnswerCellWithCell;
            GameEvents.uiEvent.doFakeClickItem = doFakeClickItem;
            GameEvents.uiEvent.resetAnswerCells = resetAnswerCells;

            _wordList = new List<AnswerCellUnit>();
        }
        void OnDestroy()
        {
            // Clearing the static lets Inst create a fresh component after this one is destroyed.
            _inst = null;
        }
        void Update()
        {

        }

        /// <summary>
        /// Shuffles by inserting each item at a random index from 0 to the new list's current
        /// length. For [a, b, c], a goes in first, b lands before or after it, and c takes any of
        /// three slots. The input list is left untouched.
        /// </summary>
        private List<T> RandomSort<T>(List<T> list)
        {
            System.Random random = new System.Random();
            List<T> newList = new List<T>();
            foreach (T item in list)
            {
                newList.Insert(random.Next(newList.Count + 1), item);
            }
            return newList;
        }

        /// <summary>
        /// Fixed three-character set used while the click-word guide step is active, at grid cells
        /// (3,2), (3,4) and (5,4); with state 0, every one of them gets a visible cell.
        /// </summary>
        private List<WordData> getFirstGuideAnswerCells()
        {
            List<WordData> retArr = new List<WordData>();

            WordData word1 = new WordData();
            WordData word2 = new WordData();
            WordData word3 = new WordData();

            word1.state = 0;
            word1.word = "海";
            word1.x = 3;
            word1.y = 2;
            word1.fillWord = null;

            word2.state = 0;
            word2.word = "山";
            word2.x = 3;
            word2.y = 4;
            word2.fillWord = null;

            word3.state = 0;
            word3.word = "水";
            word3.x = 5;
            word3.y = 4;
            word3.fillWord = null;

            retArr.Add(word1);
            retArr.Add(word2);
            retArr.Add(word3);

            return retArr;
        }
        //关卡刚开始，初始化需要显示的字符状态
        public void clearAnswerCells()
        {
            //在关卡创建过程中,已经创建的字符(尚未回答过的字符)状态恢复为未创建
            ClearCurCells();
        }
        //当前关卡内重置回答信息到刚开始的状态
        public void resetAnswerCells()
        {
            // Resets each existing cell in place; no cells are created or destroyed.
            _wordList.ForEach((item) => {
                item.reset();
            });
        }
        //关卡刚开始，初始化需要显示的字符状态
        private List<string> initAllBaseCells()
        {
            // Builds one cell for each character whose state is not 1. It returns the fillWord of
            // every created character whose state is non-zero, so the caller can hide the matching
            // candidates.
            List<WordData> totalBaseArr = null;
            if (Global.gPlayerData.getIsGuideSetp(GuideStep.CLICK_WORD_BTN))
            {
                //加载引导配知
                totalBaseArr = this.getFirstGuideAnswerCells();
            }
            else
            {
                //原始配之
                StageData tempStageData = GameEvents.uiEvent.copyCurStageData();

                // GetRange copies the whole character list before it is shuffled.
                totalBaseArr = tempStageData.wordArr.GetRange(0, tempStageData.wordArr.Count);
                //字符随机排序
                totalBaseArr = this.RandomSort(totalBaseArr);
            }

            List<string> guideWordList = new List<string>();
            for (int i = 0; i < totalBaseArr.Count; i++)
            {
                WordData tempWordData = totalBaseArr[i];

                // Characters in state 1 get no cell at all.
                if (tempWordData.state == 1)
                {
                    continue;
                }

                AnswerCellUnit newAnswerWordCell = ResourceMgr.CreateAnswerWordCell();
                newAnswerWordCell.Init(tempWordData);
                //设置父亲节点，放在初始位置
                newAnswerWordCell.transform.SetParent(transform);
                // Scale is reset after parenting, so the cell keeps unit scale under this
                // transform.
                newAnswerWordCell.transform.localScale = Vector3.one;
                _wordList.Add(newAnswerWordCell);

                // Characters with a non-zero state report their fillWord so the caller can hide a
                // candidate showing that word.
                if (tempWordData.state != 0)
                {
                    guideWordList.Add(tempWordData.fillWord);
                }
            }

            return guideWordList;
        }

        private void initAnswerCells(int stageId)
        {
            //在关卡创建过程中,已经创建的字符(尚未回答过的字符)状态恢复为未创建
            ClearCurCells();

            // Each returned word hides the first cell in _wordList whose word matches it.
            List<string> exceptWordArr = initAllBaseCells();

            for (int i = 0; i < exceptWordArr.Count; i++)
            {
                string word = exceptWordArr[i];
                for (int j = 0; j < _wordList.Count; j++)
                {
                    AnswerCellUnit item = _wordList[j];
                    WordData tempWordData = item.getData();
                    if (tempWordData.word == word)
                    {
                        item.setVisible(false);
                        break;
                    }
                }
            }
        }
        private void destoryAllCells()
        {
            List<Transform> childArr = new List<Transform>();
            // Children are collected before any is destroyed, so the hierarchy is not changed
            // while it is being enumerated; Destroy itself takes effect at the end of the frame.
            foreach (Transform item in transform)
            {
                childArr.Add(item);
                Debug.Log(item.gameObject.name);
            }
            for (int i = 0; i < childArr.Count; i++)
            {
                GameObject.Destroy(childArr[i].gameObject);
            }
        }

        private List<AnswerCellUnit> _wordList;
        public void ClearCurCells()
        {
            // The list is emptied before the children are destroyed, so later lookups find none of
            // the cells on their way out.
            _wordList.Clear();
            destoryAllCells();
        }
        /*
         * 恢复指定一个字符到底层，
         */
        public void restoreAnswerCell(string word)
        {
            // Stops at the first cell whose checkRestore accepts the word, so one call restores at
            // most one cell.
            for (int i = 0; i < _wordList.Count; i++)
            {
                AnswerCellUnit tarAnswerCell = _wordList[i];
                if (tarAnswerCell.checkRestore(word) == true)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// True while a return animation is running. Further restore requests get cb(false) until
        /// the animation's completion callback clears it.
        /// </summary>
        private bool _isMoving = false;
        /*
         * 恢复指定一个字符到底层（撤回功能的回调 方法）
         */
        private static System.Action<AnswerCellUnit> fn = null;
        public void restoreAnswerCellWithCell(CellUnit cell, System.Action<bool> cb, bool showAction = true)
        {
            if (_isMoving == true)
            {
                cb(false);
                return;
            }

            AnswerCellUnit tarAnswerCell = null;
            // The word is read from the board cell's text. The first candidate for which
            // equalWithWord holds becomes the target.
            string word = cell.getText().text;

            //找到这关所有备选字中符合回答需求的那个字
            for (int i = 0; i < _wordList.Count; i++)
            {
                AnswerCellUnit item = _wordList[i];
                if (item.equalWithWord(word))
                {
                    tarAnswerCell = item;
                    break;
                }
            }
            // With no matching candidate nothing can be restored, and the caller gets cb(false).
            if (null == tarAnswerCell)
            {
                cb(false);
                return;
            }

            //先取消的时候先清空该字符上正确的属性（因为撤回时，该字符并不在面板上才进行的处理）
            cell.setEmptyText();

            // The board cell was emptied before this branch, so its text is already gone while the
            // animation is still running.
            if (showAction == true)
            {
                // The candidate is restored and cb(true) fires only when the move animation
                // completes; only then is moving allowed again.
                GameEvents.uiEvent.PlayCellMoveAni(cell.gameObject, tarAnswerCell.gameObject, word, () =>
                {
                    //这是图标还原的最后一步，
                    tarAnswerCell.checkRestore(word);

                    //通知撤回面板更新数据，这个判断是为了避免出现重复触发的情景
                    cb(true);
                    _isMoving = false;
                });
                // Set right after the animation starts. Requests that arrive before it completes
                // are rejected by the guard at the top.
                _isMoving = true;
            }
            else
            {
                //这是图标还原的最后一步，
                tarAnswerCell.checkRestore(word);
                // Without animation, the restore and the callback happen at once and _isMoving is
                // not touched.
                cb(true);
            }
        }

        /*
         *  帮助功能所调用到的直接给指定字符点击的函数，
         *  所在作用：1.并没有提示，直接按照给出的指定字符数据连个格子执行了移动动画
                     2.保证整个逻辑和点击后移动的逻辑一样（不复写）
         **/
        public void doFakeClickItem(string word)
        {
            //所做格子移动
            for (int i = 0; i < _wordList.Count; i++)
            {
                // Picks the first candidate with this word whose fillWord is null or empty. It
                // runs that cell's normal click handler, so hints go through the same path as a
                // real click.
                AnswerCellUnit item = _wordList[i];
                WordData tempWordData = item.getData();
                if (tempWordData.word == word)
                {
                    if(tempWordData.fillWord == string.Empty 
                        || tempWordData.fillWord == null)
                    {
                        item.doClickFunc();
                        break;
                    }
                }
            }
        }
    }
}
