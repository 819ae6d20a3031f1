/*
 * Runs the 9x9 idiom grid for one stage: it parses a stage config row into StageData, shows its
 * words on pooled CellUnit objects indexed y * 9 + x, finds which four-cell rows and columns spell
 * listed idioms, and moves the input focus between blank cells. Awake publishes its handlers on
 * GameEvents.uiEvent, which is how the UI drives it. A fill goes through autoSetNextFocusCell:
 * changeWordState updates the word's state in stageData, changeColorAnimation colors or animates
 * the affected idioms, lockingWord freezes newly finished ones, and setNextFocusCell picks the
 * next blank. initWordCells must run first, since stageData, the cell pool and the idiom list are
 * set up there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Game
{
    public class MatrixCtrl : MonoBehaviour
    {

        /// <summary>
        /// Single instance; set by the first Awake and cleared in OnDestroy so Inst can create a
        /// new one later.
        /// </summary>
        private static MatrixCtrl _inst;
        /// <summary>
        /// Returns the existing controller, or adds a new one to GameRoot's root object when none
        /// exists.
        /// </summary>
        public static MatrixCtrl Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = GameRoot.Inst.RootObject.AddComponent<MatrixCtrl>();
                }
                return _inst;
            }
        }

        /// <summary>
        /// Stage config source read by loadStageJson.
        /// </summary>
        private readonly idiomStageConfig _stageCfg = idiomStageConfig.getInstace();

        /// <summary>
        /// Live state of the current stage; every lookup by coordinates searches its wordArr, and
        /// fills update its WordData entries in place.
        /// </summary>
        public StageData stageData;

        /// <summary>
        /// Idioms found on the grid by setStageWordData, each with its four cell positions in
        /// reading order; rebuilt for each stage.
        /// </summary>
        private List<StageIdiomItem> stageIdiomsList;  // 该关成语

        // 自动繁盛的焦点参数
        private static int IDIOM_WORD_NUM = 4;

        /// <summary>
        /// Slot count in getInsideIdiom's result: index 0 holds the horizontal idiom through a
        /// cell, index 1 the vertical one.
        /// </summary>
        private static int MAX_WORD_IN_IDIOM_NUM = 2;
        /// <summary>
        /// The grid is GRID_SIZE by GRID_SIZE; cell (x, y) lives at _wordList index y * GRID_SIZE +
        /// x, e.g. (3, 2) is 21.
        /// </summary>
        private static int GRID_SIZE = 9;
        /// <summary>
        /// _wordList index of the focused cell, -1 when nothing is focused.
        /// </summary>
        private int _curFocusIndex = -1;
        /// <summary>
        /// Index of the cell filled on the previous autoSetNextFocusCell call; setNextFocusCell
        /// uses it to keep moving along the same idiom. Reset to -1 when a stage clears.
        /// </summary>
        private int _lastFocusIndex = -1;

        /// <summary>
        /// All 81 cells, row by row from y = 0, created once and reused across stages.
        /// </summary>
        private List<CellUnit> _wordList;    // 成语格子列表
        /// <summary>
        /// Candidates gathered by SearchSpaceCloseHead, sorted by how many cells precede an idiom's
        /// first blank.
        /// </summary>
        private List<AutoFocusItem> staticAutoFocusItem = new List<AutoFocusItem>();    // 静态自动焦点

        //抖动动画组件
        [SerializeField] private Animator shakeCameraAni;


        //记录是否在移动动画
        private bool _isMoving;

        public bool isVictory;

        #region MonoBehaviour

        /// <summary>
        /// Keeps the first instance as the singleton, then wires this object's methods into
        /// GameEvents.uiEvent; any later instance also overwrites those delegates with its own
        /// methods.
        /// </summary>
        void Awake()
        {
            if (_inst == null)
            {
                _inst = this;
            }

            GameEvents.uiEvent.initWordCells = initWordCells;                 // 初始化成语字母格子
            GameEvents.uiEvent.setWordCellFocus = setWordCellFocus;         // 设置格子焦点
            GameEvents.uiEvent.setCurWordCellAnswer = setCurWordCellAnswer;   // 设置当前成语格子答案

            GameEvents.uiEvent.setCurWordCellAnswerWithCell = setCurWordCellAnswerWithCell;   // 设置当前成语格子答案带动画

            GameEvents.uiEvent.autoSetNextFocusCell = autoSetNextFocusCell;   // 自动设置下一个焦点
            GameEvents.uiEvent.autoMakeIdiomAnswer = autoMakeIdiomAnswer;     // 自动答出成语
            GameEvents.uiEvent.checkStageIsClear = checkStageIsClear;        // 检查关卡是否通过
            GameEvents.uiEvent.getMatrixCurFocusIndex = getMatrixCurFocusIndex;  // 获取成语矩阵当前焦点下标
            GameEvents.uiEvent.copyCurStageData = copyCurStageData;
            GameEvents.uiEvent.resetWordCells = resetWordCells;
            // initWordCells uses _wordList.Count == 0 to decide whether the cell pool still has to
            // be built.
            _wordList = new List<CellUnit>();
            stageIdiomsList = new List<StageIdiomItem>();
        }

        void OnDestroy()
        {
            // Lets Inst create a fresh controller after this one is destroyed.
            _inst = null;
        }

        void Update()
        {
        }

        #endregion

        #region 逻辑接口
        //复制当前的StageData数据
        public StageData copyCurStageData()
        {
            // Returns the live stageData reference itself, so changes made by the caller show up
            // in this controller.
            return stageData;
        }

        //清除当前矩阵格子 清除stage数据
        public void clearWordCells()
        {
            // Afterwards the pool is empty, so the next initWordCells rebuilds all cells through
            // initAllBaseCells.
            ClearCurCells();
            stageIdiomsList.Clear();
        }

        /// <summary>
        /// Keeps the cell objects and only resets their content, unlike clearWordCells; the idiom
        /// list is rebuilt later by setStageWordData.
        /// </summary>
        public void resetWordCells()
        {
            stageIdiomsList.Clear();
            _wordList.ForEach(item =>
            {
                item.reset();
            });
        }


        // 载入关卡Json数据
        public StageData loadStageJson(int stageLevel)
        {
            // Builds a fresh StageData from the config row: allWords, posX and posY are parallel
            // comma-separated lists, so the i-th word sits at (posX[i], posY[i]), and idioms
            // becomes the list of accepted idioms.
            idiomStageCell data = _stageCfg.getCell(stageLevel);
            string[] allWords = data.allWords.Split(',');
            string[] idiomArr = data.idioms.Split(',');

            string[] wordsZone = data.wordsZone.Split(',');
            List<string> wordsZoneList = new List<string>(wordsZone);

            string[] posXArr = data.posX.Split(',');
            string[] posYArr = data.posY.Split(',');

            StageData stageData = new StageData();

            stageData.completeIdiom = new List<string>(idiomArr);
            stageData.idiomNum = idiomArr.Length;
            stageData.stageIndex = stageLevel;
            stageData.wordArr = new List<WordData>();

            for (int i = 0; i < allWords.Length; i++)
            {
                WordData item = new WordData();
                item.word = allWords[i];
                item.x = int.Parse(posXArr[i]);
                item.y = int.Parse(posYArr[i]);
                // wordsZone holds word indices as strings; a word whose index is listed starts at
                // state 0 (empty, to be filled), every other word at state 1. For example, with
                // wordsZone "2,5", words 2 and 5 start empty.
                int temp = wordsZoneList.IndexOf(Convert.ToString(i));

                item.state = temp >= 0 ? 0 : 1;

                stageData.wordArr.Add(item);
            }

            return stageData;
        }

        /// <summary>
        ///   初始化格子形成基础表 81个
        /// </summary>
        public void initAllBaseCells()
        {
            // Cells are 79 by 79 units. startPos.x = (79 - width) / 2; for a 711-wide rect that is
            // -316, so the nine columns run from -316 to 316 in steps of 79, and the rows are laid
            // out the same way on y.
            float cellWidth = 79;
            float cellHeight = 79;

            RectTransform rect = gameObject.GetComponent<RectTransform>();
            Vector3 startPos = new Vector3();
            startPos.x = (cellWidth - rect.rect.width) / 2;
            startPos.y = (cellHeight - rect.rect.height) / 2;

            int w = GRID_SIZE, h = GRID_SIZE;
            // j is the row (y) and i the column (x); with rows outermost, the add order gives list
            // index j * GRID_SIZE + i, matching the y * GRID_SIZE + x lookups elsewhere. A larger
            // j gives a larger local y, so row 0 is the lowest.
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    //格子对象
                    CellUnit obj = ResourceMgr.CreateWordCell();
                    obj.transform.SetParent(transform);

                    float posx = startPos.x + cellWidth * i;
                    float posy = startPos.y + cellHeight * j;

                    //设置位置
                    obj.transform.localPosition = new Vector3(posx, posy, 0);

                    obj.transform.localScale = Vector3.one;

                    GameObject objSelf = obj.transform.gameObject;
                    // Every cell starts hidden; loadOriginStage shows only those that carry a
                    // word.
                    objSelf.SetActive(false);
                    _wordList.Add(obj);
                }
            }
        }

        //加载初始关卡
        public void loadOriginStage(StageData stageJson)
        {
            // Shows and initialises the cell under each word; grid positions with no word keep
            // their hidden cell.
            List<WordData> wordArr = stageJson.wordArr;
            for (int i = 0; i < wordArr.Count; i++)
            {
                WordData item = wordArr[i];
                int posIndex = item.y * GRID_SIZE + item.x;

                CellUnit obj = _wordList[posIndex];
                if (obj)
                {
                    GameObject objSelf = obj.transform.gameObject;
                    objSelf.SetActive(true);
                    obj.Init(item);
                }
            }
        }

        public CellUnit getCellUnit(Vector2 pos)
        {
            // No bounds check here: pos must lie inside the 9 x 9 grid.
            int posIndex = (int)(pos.y * GRID_SIZE + pos.x);

            return _wordList[posIndex];
        }


        /// <summary>
        ///  改变成语状态
        /// </summary>
        public int changeWordState(WordData fillData_, WordData gridData_)
        {
            // Compares the filled word with the cell's answer and writes the result into the
            // matching stageData entry: the same word gives state 2, null or empty gives 0 and
            // clears fillWord, anything else gives 3 and keeps the wrong word. With answer "X", a
            // fill of "X" yields 2 and a fill of "Y" yields 3.
            WordData findItem = getDataForCurStageOfStr(gridData_.x, gridData_.y);

            if (fillData_.fillWord == gridData_.word)
            {
                //填词正确
                findItem.fillWord = gridData_.word;
                findItem.state = 2;
            }
            else if (fillData_.fillWord == null || fillData_.fillWord == string.Empty)
            {
                //填词为空
                findItem.fillWord = string.Empty;
                findItem.state = 0;
            }
            else
            {
                //填词不正确
                findItem.fillWord = fillData_.fillWord;
                findItem.state = 3;
            }

            return findItem.state;
        }

        // 锁定单词
        public void lockingWord(int x, int y)
        {
            // Only a correct word (state 2) becomes locked (state 4); other states are left as
            // they are, so a second call changes nothing.
            WordData findItem = getDataForCurStageOfStr(x, y);
            if (findItem.state == 2)
            {
                //如果是正确状态就锁定
                findItem.state = 4;
            }
        }


        public WordData getDataForCurStageOfStr(Vector2 vec)
        {
            // Truncates float coordinates to int before the lookup.
            return getDataForCurStageOfStr((int)vec.x, (int)vec.y);
        }

        public WordData getDataForCurStageOfStr(int x, int y)
        {
            // Linear search over wordArr; returns null for any coordinate without a word,
            // including ones outside the grid, which setStageWordData relies on to skip partial
            // runs.
            WordData reItem = null;
            List<WordData> wordArr = stageData.wordArr;
            for (int i = 0; i < wordArr.Count; i++)
            {
                WordData item = wordArr[i];
                if (item.x == x && item.y == y)
                {
                    reItem = item;
                    break;
                }
            }

            return reItem;
        }

        public bool isIncludeIdiom(string idiom)
        {
            // Exact string match against the stage's idiom list.
            return stageData.completeIdiom.IndexOf(idiom) >= 0;
        }

        #endregion

        #region ************************界面接口

        /// <summary>
        /// 设置关卡数据
        /// </summary>
        public void setStageWordData()
        {
            // Tries every cell as the start of a four-cell run in two directions, joins the four
            // words and keeps the runs that spell a listed idiom. k = 0 reads rightward (x to x +
            // 3); k = 1 reads toward lower y (y down to y - 3), which is downward on screen given
            // how initAllBaseCells places rows.
            stageIdiomsList.Clear();
            //取出主要的四个方向的文字
            WordData word1_, word2_, word3_, word4_;
            for (int i = 0; i < GRID_SIZE; i++)
            {
                for (int j = 0; j < GRID_SIZE; j++)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        if (k == 0)
                        {
                            word1_ = getDataForCurStageOfStr(i, j);
                            word2_ = getDataForCurStageOfStr(i + 1, j);
                            word3_ = getDataForCurStageOfStr(i + 2, j);
                            word4_ = getDataForCurStageOfStr(i + 3, j);
                        }
                        else
                        {
                            word1_ = getDataForCurStageOfStr(i, j);
                            word2_ = getDataForCurStageOfStr(i, j - 1);
                            word3_ = getDataForCurStageOfStr(i, j - 2);
                            word4_ = getDataForCurStageOfStr(i, j - 3);
                        }

                        // A run that crosses a gap or the grid edge has a null word and is
                        // skipped. For example, with words at (2,5) to (5,5) spelling a listed
                        // idiom, the k = 0 pass at i = 2, j = 5 adds it with the positions in that
                        // order.
                        if (word1_ != null && word2_ != null && word3_ != null && word4_ != null)
                        {
                            //拼接成一个字符串
                            string idiom = word1_.word + word2_.word + word3_.word + word4_.word;
                            if (isIncludeIdiom(idiom))
                            {
                                //添加到成语列表
                                StageIdiomItem item = new StageIdiomItem();
                                item.posArr = new List<Vector2>();
                                item.idiom = idiom;
                                item.posArr.Add(new Vector2(word1_.x, word1_.y));
                                item.posArr.Add(new Vector2(word2_.x, word2_.y));
                                item.posArr.Add(new Vector2(word3_.x, word3_.y));
                                item.posArr.Add(new Vector2(word4_.x, word4_.y));
                                stageIdiomsList.Add(item);
                            }
                        }
                    }
                }
            }
        }

        public void initWordCells(int stageId)
        {
            // A saved stage is resumed only when it exists and its index is not below
            // iUnlockStage; otherwise the stage is loaded from config and stored as the player's
            // current stage.
            bool isNewStage = false;
            if (Global.gPlayerData.curStage == null ||
                Global.gPlayerData.curStage.stageIndex < Global.gPlayerData.iUnlockStage)
            {
                isNewStage = true;
            }
            // The first call builds the 81-cell pool; later calls reuse it after a reset.
            if (_wordList.Count == 0)
            {
                initAllBaseCells();
            }
            else
            {
                resetWordCells();
            }
            StageData data = null;
            if (isNewStage)
            {
                data = stageData = loadStageJson(stageId);
                Global.gPlayerData.curStage = data;
            }
            else
            {
                data = stageData = Global.gPlayerData.curStage;
            }

            // setStageWordData reads the stageData set just above; the first focus goes to the
            // first blank found by loopSearchSpace.
            loadOriginStage(data);
            setStageWordData();
            setNextFocusCell(true, null);
            // A resumed stage can already hold finished or wrong idioms, so both coloring passes
            // run to restore their look; a fresh stage has only states 0 and 1 and skips them.
            if (!isNewStage)
            {
                changeColorAnimation(true);
                changeColorAnimation(false);
            }
            
        }

        /// <summary>
        /// Copies the children into a list before destroying them, logging each name.
        /// </summary>
        private void destoryAllCells()
        {
            List<Transform> list = new List<Transform>();
            foreach (Transform child in transform)
            {
                list.Add(child);
                UnityEngine.Debug.Log(child.gameObject.name);
            }

            for (int i = 0; i < list.Count; i++)
            {
                GameObject.Destroy(list[i].gameObject);
            }
        }

        public void ClearCurCells()
        {
            // Empties the pool and destroys every child object under this transform.
            _wordList.Clear();
            destoryAllCells();
        }

        public void setWordCellFocus(CellUnit cell)
        {
            // IndexOf returns -1 for a cell not in the pool, which the int overload ignores.
            int code = _wordList.IndexOf(cell);
            setWordCellFocus(code);
        }

        public void setWordCellFocus(WordData word)
        {
            if (word == null)
            {
                return;
            }
            // Null words are ignored; otherwise the grid position maps to its pool index.
            int index = word.y * GRID_SIZE + word.x;
            setWordCellFocus(index);
        }

        public void setWordCellFocus(int index)
        {
            // Out-of-range indexes, -1 included, leave focus unchanged.
            if (index < 0 || index >= _wordList.Count)
            {
                return;
            }

            // Clears focus on every other cell so at most one stays focused, then records the
            // index.
            for (int i = 0; i < _wordList.Count; i++)
            {
                CellUnit cell = _wordList[i];
                cell.setFocus(index == i);
            }
            _curFocusIndex = index;
        }


        // true 成功 false失败
        public bool setCurWordCellAnswer(WordData fillData)
        {
            // Needs a focused cell and returns false without one. Passes the word field of
            // fillData on; the cell's setAnswer decides the result.
            if (_curFocusIndex == -1)
            {
                return false;
            }

            string sourceStr = fillData.word;
            bool isOk = false;
            CellUnit obj = _wordList[_curFocusIndex];
            if (obj)
            {
                isOk = obj.setAnswer(sourceStr);
            }
            return isOk;
        }

        // 选择移动动画后回调 bool类型
        public void setCurWordCellAnswerWithCell(AnswerCellUnit answerCell, Action<bool> cb)
        {
            // Rejects the request through cb(false) while a move animation is running or nothing
            // is focused, so only one answer moves at a time.
            if (_isMoving || _curFocusIndex == -1 || null == _wordList[_curFocusIndex])
            {
                cb(false);
                return;
            }
            CellUnit wordCell = _wordList[_curFocusIndex];   // 当前矩阵格子

            // The answer cell is hidden while a copy of its text moves to the grid cell; the
            // answer is applied only when the move finishes.
            answerCell.setVisible(false);

            GameEvents.uiEvent.PlayCellMoveAni(answerCell.gameObject, wordCell.gameObject, answerCell.getText().text, () =>
            {

                bool ret = setCurWordCellAnswer(answerCell.getData());
                cb(ret);
                _isMoving = false;
            });

            // Set right after starting the animation; the completion callback clears it once the
            // answer has been applied and cb has run.
            _isMoving = true;
        }

        /// <summary>
        /// These wrappers look up the cell at a grid position and forward to it, skipping positions
        /// that have no cell.
        /// </summary>
        private void setCellSuccessState(Vector2 wordPos)
        {
            CellUnit wordCell = getCellUnit(wordPos);
            if (wordCell)
            {
                wordCell.setSuccessState();
            }

        }

        private void setCellErrorState(Vector2 wordPos)
        {
            CellUnit wordCell = getCellUnit(wordPos);
            if (wordCell)
            {
                wordCell.setErrorState();
            }
        }

        private void setCellErrorAnimation(Vector2 wordPos)
        {
            CellUnit wordCell = getCellUnit(wordPos);
            if (wordCell)
            {
                wordCell.errorAnimation();
            }
        }

        /// <summary>
        /// index is the cell's place in its idiom, 0 to 3; changeColorAnimation hands the callback
        /// only to the fourth cell.
        /// </summary>
        private void setCellSuccessAnimation(Vector2 wordPos, int index, Action callback = null)
        {
            CellUnit wordCell = getCellUnit(wordPos);
            if (wordCell)
            {
                wordCell.successAnimation(index,callback);
            }
        }

        /// <summary>
        /// Scans every found idiom and acts on the states of its four words (0 empty, 1 not listed
        /// in wordsZone, 2 correct, 3 wrong, 4 locked). With isRight_ true it shows successes, with
        /// false it shows errors. The result carries the number of complete idioms and, from the
        /// success pass, the positions of newly completed ones so the caller can lock them.
        /// </summary>
        public ChageColorData changeColorAnimation(bool isRight_, Action callback = null)
        {
            ChageColorData res = new ChageColorData();
            int completeNum = 0;
            List<Vector2> lockingArr_ = new List<Vector2>();
            bool isHaveAction = false;

            for (int i = 0; i < stageIdiomsList.Count; i++)
            {
                StageIdiomItem item = stageIdiomsList[i];

                Vector2 pos1 = item.posArr[0];
                Vector2 pos2 = item.posArr[1];
                Vector2 pos3 = item.posArr[2];
                Vector2 pos4 = item.posArr[3];

                WordData word_1 = getDataForCurStageOfStr(pos1);
                WordData word_2 = getDataForCurStageOfStr(pos2);
                WordData word_3 = getDataForCurStageOfStr(pos3);
                WordData word_4 = getDataForCurStageOfStr(pos4);

                int state1 = word_1.state;
                int state2 = word_2.state;
                int state3 = word_3.state;
                int state4 = word_4.state;

                if (isRight_)
                {
                    // All four words are state 1 or 4: the idiom was finished earlier, so it only
                    // gets the static success look and counts as complete, with no sound.
                    bool strGroupComplete = (state1 == 1 || state1 == 4)
                                && (state2 == 1 || state2 == 4)
                                && (state3 == 1 || state3 == 4)
                                && (state4 == 1 || state4 == 4);

                    if (strGroupComplete)
                    {
                        setCellSuccessState(pos1);
                        setCellSuccessState(pos2);
                        setCellSuccessState(pos3);
                        setCellSuccessState(pos4);
                        completeNum++;
                        //成语格子全部完成
                        continue;
                    }

                    // Reached only when not every word is 1 or 4, so this means the idiom is
                    // complete and at least one word was just answered correctly (state 2).
                    // Example: states 1, 2, 4, 1 animate here, while 1, 4, 4, 1 were handled
                    // above.
                    bool strGroupSuccess = (state1 == 1 || state1 == 2 || state1 == 4)
                                && (state2 == 1 || state2 == 2 || state2 == 4)
                                && (state3 == 1 || state3 == 2 || state3 == 4)
                                && (state4 == 1 || state4 == 2 || state4 == 4);

                    if (strGroupSuccess)
                    {
                        //锁定的数组记录1
                        lockingArr_.Add(pos1);
                        lockingArr_.Add(pos2);
                        lockingArr_.Add(pos3);
                        lockingArr_.Add(pos4);

                        setCellSuccessAnimation(pos1, 0);
                        setCellSuccessAnimation(pos2, 1);
                        setCellSuccessAnimation(pos3, 2);
                        // The callback goes to the last cell of each newly completed idiom, so
                        // with two idioms completed by one fill it is handed to both.
                        setCellSuccessAnimation(pos4, 3, callback);

                        //改变成语颜色   成语格子成功
                        isHaveAction = true;
                        completeNum++;
                    }
                }
                else
                {
                    // Error pass: fully correct idioms are skipped; an idiom with every word
                    // filled but not all correct holds at least one state 3 and is marked wrong.
                    // An idiom that still has an empty word (state 0) is left alone.
                    bool strGroupSuccess = (state1 == 1 || state1 == 2 || state1 == 4)
                                 && (state2 == 1 || state2 == 2 || state2 == 4)
                                 && (state3 == 1 || state3 == 2 || state3 == 4)
                                 && (state4 == 1 || state4 == 2 || state4 == 4);

                    if (strGroupSuccess)
                    {
                        continue;
                    }

                    bool strGroupFail = (state1 == 1 || state1 == 2 || state1 == 3 || state1 == 4)
                                    && (state2 == 1 || state2 == 2 || state2 == 3 || state2 == 4)
                                    && (state3 == 1 || state3 == 2 || state3 == 3 || state3 == 4)
                                    && (state4 == 1 || state4 == 2 || state4 == 3 || state4 == 4);

                    if (strGroupFail)
                    {
                        //是否焦点格子
                        int index1 = (int)(pos1.y * GRID_SIZE + pos1.x);
                        int index2 = (int)(pos2.y * GRID_SIZE + pos2.x);
                        int index3 = (int)(pos3.y * GRID_SIZE + pos3.x);
                        int index4 = (int)(pos4.y * GRID_SIZE + pos4.x);

                        // If the focused cell belongs to the wrong idiom, its cells play the error
                        // animation; otherwise they only switch to the error look.
                        bool isFocus = _curFocusIndex == index1 || _curFocusIndex == index2 || _curFocusIndex == index3 || _curFocusIndex == index4;

                        if (isFocus)
                        {
                            //焦点播放动画
                            setCellErrorAnimation(pos1);
                            setCellErrorAnimation(pos2);
                            setCellErrorAnimation(pos3);
                            setCellErrorAnimation(pos4);
                        }
                        else
                        {
                            //不是焦点改变颜色
                            setCellErrorState(pos1);
                            setCellErrorState(pos2);
                            setCellErrorState(pos3);
                            setCellErrorState(pos4);
                        }



                        //改变成语颜色   成语格子失败
                        isHaveAction = true;
                    }

                }

            }

            // One sound per call, not per idiom: right when any idiom was newly completed, wrong
            // plus a light phone vibration when any idiom was marked wrong.
            if (isRight_)
            {
                //正确音效
                if (isHaveAction)
                {
                    SoundMgr.Inst.PlaySound("right");
                }
            }
            else
            {
                //错误音效
                if (isHaveAction)
                {
                    SoundMgr.Inst.PlaySound("wrong");
                    ShakePhone.ShakeLight();
                }
            }

            // completeNum counts both earlier finished and newly completed idioms, and stays 0 in
            // the error pass.
            res.idiomNum = completeNum;
            res.lockingArr = lockingArr_;
            return res;
        }

        //自动设置下一个焦点(自动排波命令)
        public void autoSetNextFocusCell(WordData fillData, Action callback = null)
        {
            // Handles a fill of the focused cell and needs _curFocusIndex set, since it indexes
            // _wordList with it. The current focus is saved first but stored in _lastFocusIndex
            // only at the end, so while setNextFocusCell runs, _lastFocusIndex still holds the
            // cell filled on the previous call.
            int lastFocusIndex = _curFocusIndex;

            CellUnit wordCell = _wordList[_curFocusIndex];
            WordData wordData = wordCell.getData();

            //改变成语格子状态返回值 标记 是否有格子产生正确的结果
            int state = changeWordState(fillData, wordData);

            // A correct fill runs the success pass, locks the words of each newly completed idiom,
            // then runs the error pass, which can flag a crossing idiom; a wrong fill runs only
            // the error pass, and a cleared fill (state 0) runs neither.
            if (state == 2)
            {
                //播放动画表现形式
                ChageColorData colorData = changeColorAnimation(true, callback);
                List<Vector2> lockingArr = colorData.lockingArr;
                int idiomNum = colorData.idiomNum;

                for (int i = 0; i < lockingArr.Count; i++)
                {
                    Vector2 item = lockingArr[i];
                    //锁定单词
                    lockingWord((int)item.x, (int)item.y);
                }

                //改变颜色不涉及动画
                changeColorAnimation(false);
            }
            else if (state == 3)
            {
                changeColorAnimation(false);
            }

            //设置下一组单词 传格子
            setNextFocusCell(false, wordData);

            _lastFocusIndex = lastFocusIndex;
        }

        //获取矩阵格子当前的 焦点格子下标
        public int getMatrixCurFocusIndex()
        {
            return _curFocusIndex;
        }


        //检查关卡是否通过
        public bool checkStageIsClear()
        {
            // Every pooled cell must pass checkAnswer, hidden ones included; the first failure
            // stops the scan.
            bool isOk = true;
            //获取属性信息
            for (int i = 0; i < _wordList.Count; i++)
            {
                CellUnit wordCell = _wordList[i];
                if (!wordCell.checkAnswer())
                {
                    isOk = false;
                    break;
                }
            }


            if (isOk)
            {
                // Counts a passed stage and forgets the last focus, so the next stage does not
                // narrow its focus using a cell from this one.
                Global.gPlayerData.iPassStage++;
                _lastFocusIndex = -1;
            }
            return isOk;
        }

        /// <summary>
        /// Focuses the first cell whose getState() is 0, scanning rows from y = 8 down to 0 and
        /// each row left to right, i.e. top-left first on screen. With blanks at (3,8) and (0,2) it
        /// picks (3,8), index 75. _curFocusIndex becomes -1 when no blank remains.
        /// </summary>
        public void loopSearchSpace()
        {
            int nextFocusIndex = -1;
            for (int j = GRID_SIZE - 1; j >= 0; j--)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    int index = j * GRID_SIZE + i;
                    CellUnit item = _wordList[index];

                    if (item && item.getState() == 0)
                    {
                        item.setFocus(true);
                        nextFocusIndex = index;
                        break;
                    }
                }
                if (nextFocusIndex != -1)
                {
                    break;
                }
            }

            _curFocusIndex = nextFocusIndex;
        }

        /// <summary>
        /// For every blank cell, each idiom through it adds a candidate recording how many cells
        /// precede that idiom's first blank; after sorting by that count, the first candidate's
        /// cell index becomes _curFocusIndex. Unlike loopSearchSpace it only stores the index and
        /// does not call setFocus. The candidate list is rebuilt on each call.
        /// </summary>
        public void SearchSpaceCloseHead()
        {
            staticAutoFocusItem.Clear();
            int nextFocusIndex = -1;
            for (int j = GRID_SIZE - 1; j >= 0; j--)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    int index = j * GRID_SIZE + i;
                    CellUnit item = _wordList[index];

                    if (item && item.getState() == 0)
                    {
                        Vector2[][] res = getInsideIdiom(index);
                        AutoFocusItem[] nextData = new AutoFocusItem[MAX_WORD_IN_IDIOM_NUM];
                        StaticAutoFocusItem(res, nextData, new Vector2(i,j));
                        staticAutoFocusItem.Sort((AutoFocusItem a, AutoFocusItem b) => {
                            return a.count.CompareTo(b.count);
                        });
                    }
                }
            }
            if (staticAutoFocusItem.Count > 0)
            {
                nextFocusIndex = staticAutoFocusItem[0].indexInGrid;
            }

            _curFocusIndex = nextFocusIndex;
        }

        /// <summary>
        /// Returns two slots for the cell at cellIndex: [0] the horizontal idiom containing it, [1]
        /// the vertical one, null where there is none. Direction is read from the positions: any
        /// later cell sharing the first cell's x marks the idiom vertical. If several idioms of one
        /// direction contain the cell, the last one in stageIdiomsList wins. Example: (4,7), (4,6),
        /// (4,5), (4,4) goes to slot 1.
        /// </summary>
        public Vector2[][] getInsideIdiom(int cellIndex)
        {
            Vector2[][] insideIdiom = new Vector2[MAX_WORD_IN_IDIOM_NUM][];

            for (int i = 0; i < stageIdiomsList.Count; i++)
            {
                StageIdiomItem item = stageIdiomsList[i];
                Vector2[] arr = new Vector2[IDIOM_WORD_NUM];
                bool isInside = false;
                bool isVerti = false;
                int xIndex = -1;
                for (int j = 0; j < item.posArr.Count; j++)
                {
                    Vector2 cell = item.posArr[j];
                    int cellIndex_ = (int)(cell.y * GRID_SIZE + cell.x);


                    if (xIndex == -1)
                    {
                        xIndex = (int)cell.x;
                    }
                    else
                    {
                        if (xIndex == (int)cell.x)
                        {
                            isVerti = true;
                        }
                    }
                    arr[j] = cell;

                    if (cellIndex == cellIndex_)
                    {
                        isInside = true;
                    }
                }
                if (isInside)
                {
                    if (!isVerti)
                    {
                        insideIdiom[0] = arr;
                    }
                    else
                    {
                        insideIdiom[1] = arr;
                    }
                }
            }

            return insideIdiom;
        }


        //设置下一个焦点,跨格子
        public void setNextFocusCell(bool isFirst_, WordData newGrid_)
        {
            // Moves the focus after a fill. On the first call of a stage it takes the first blank
            // from loopSearchSpace. Otherwise it looks at the idioms through the current cell,
            // drops that cell's focus, finds each idiom's first blank and focuses one of them;
            // when neither idiom has a blank it falls back to loopSearchSpace.
            bool isFirst = isFirst_;
            if (isFirst)
            {
                loopSearchSpace();
            }
            else
            {
                Vector2[][] idiomPosArr = getInsideIdiom(_curFocusIndex);


                CellUnit wordCell_ = _wordList[_curFocusIndex];
                if (null != wordCell_)
                {
                    wordCell_.setFocus(false);
                }

                AutoFocusItem[] nextData = new AutoFocusItem[MAX_WORD_IN_IDIOM_NUM];
                bool foundSpaceInIdiom = false;

                // When the previous fill's cell lies in one of the two idioms, only that idiom is
                // kept, moved into slot 0, so input continues in the same direction. For example,
                // after filling (2,5) and then (3,5), a vertical idiom through (3,5) is dropped in
                // favour of the horizontal one.
                if (_lastFocusIndex != -1 && idiomPosArr.Length > 1)
                {
                    bool isFind = false;
                    Vector2[] res = null;
                    for (int i = 0; i < idiomPosArr.Length; i++)
                    {
                        Vector2[] arr = idiomPosArr[i];
                        if (arr == null)
                        {
                            continue;
                        }
                        for (int j = 0; j < arr.Length; j++)
                        {
                            Vector2 item = arr[j];
                            int cellIndex = (int)(item.y * GRID_SIZE + item.x);

                            if (cellIndex == _lastFocusIndex)
                            {
                                isFind = true;
                                break;
                            }
                        }


                        if (isFind)
                        {
                            res = arr;
                            break;
                        }
                    }
                    if (res != null)
                    {
                        Array.Clear(idiomPosArr, 0, idiomPosArr.Length);
                        idiomPosArr[0] = res;
                    }
                }


                // For each slot: word is the first blank in reading order, count the number of
                // cells before it, and index the position of newGrid_ (the cell just filled)
                // within the idiom. Example: states 1, 2, 0, 0 give word = third cell and count =
                // 2.
                for (int i = 0; i < idiomPosArr.Length; i++)
                {
                    nextData[i] = new AutoFocusItem();
                    Vector2[] arr = idiomPosArr[i];
                    bool beforeFirstGap = true;
                    int count = 0;
                    if (arr != null)
                    {
                        for (int j = 0; j < IDIOM_WORD_NUM; j++)
                        {
                            Vector2 item = arr[j];

                            WordData word_ = getDataForCurStageOfStr((int)item.x, (int)item.y);
                            if (newGrid_.x == word_.x && newGrid_.y == word_.y)
                            {
                                nextData[i].index = j;
                            }

                            if (word_.state == 0 && beforeFirstGap)
                            {
                                nextData[i].word = word_;
                                beforeFirstGap = false;
                                foundSpaceInIdiom = true;
                            }
                            else if (beforeFirstGap)
                            {
                                count++;
                            }
                            nextData[i].count = count;
                        }
                    }
                }


                if (foundSpaceInIdiom)
                {
                    WordData nextFocusWord = null;



                    bool hasIdiom = idiomPosArr[0] != null || null != idiomPosArr[1];
                    bool hasMultiCellIdiom = (idiomPosArr[0] != null && idiomPosArr[0].Length > 1) || (idiomPosArr[1] != null && idiomPosArr[1].Length > 1);
                    bool bothHaveGap = nextData[0].word != null && null != nextData[1].word;

                    if (!hasIdiom && hasMultiCellIdiom && bothHaveGap)
                    {
                        //优先关系比较

                        if (nextData[0].count > nextData[1].count)
                        {
                            nextFocusWord = nextData[0].word;
                        }
                        else if (nextData[0].count == nextData[1].count)
                        {
                            if (nextData[0].index < nextData[1].index)
                            {
                                nextFocusWord = nextData[0].word;

                            }
                            else
                            {
                                nextFocusWord = nextData[1].word;
                            }
                        }
                        else
                        {
                            nextFocusWord = nextData[1].word;

                        }
                    }
                    else
                    {
                        // Later slots overwrite earlier ones here, so when both idioms have a
                        // blank, the vertical idiom's blank is chosen.
                        for (int i = 0; i < MAX_WORD_IN_IDIOM_NUM; i++)
                        {
                            if (nextData[i].word != null)
                            {
                                nextFocusWord = nextData[i].word;
                            }
                        }
                    }


                    setWordCellFocus(nextFocusWord);

                }
                else
                {
                    //跨格子找空格子

                    loopSearchSpace();
                }
            }
        }


        /// <summary>
        /// The same narrowing as in setNextFocusCell, used by setNextFocusCell_New: keeps only the
        /// idiom that also holds the previous fill, placed in slot 0.
        /// </summary>
        private void ReduceByInSameIdiom(Vector2[][] idiomPosArr)
        {
            if (_lastFocusIndex != -1 && idiomPosArr.Length > 1)
            {
                bool isFind = false;
                Vector2[] res = null;
                for (int i = 0; i < idiomPosArr.Length; i++)
                {
                    Vector2[] arr = idiomPosArr[i];
                    if (arr == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < arr.Length; j++)
                    {
                        Vector2 item = arr[j];
                        int cellIndex = (int)(item.y * GRID_SIZE + item.x);

                        if (cellIndex == _lastFocusIndex)
                        {
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        res = arr;
                        break;
                    }
                }
                if (res != null)
                {
                    Array.Clear(idiomPosArr, 0, idiomPosArr.Length);
                    idiomPosArr[0] = res;
                }
            }
        }

        /// <summary>
        /// Fills nextData per slot as setNextFocusCell does (first blank, cells before it, position
        /// of newGrid_) and reports whether any idiom still has a blank.
        /// </summary>
        private bool FoundSpaceInIdiom(Vector2[][] idiomPosArr, AutoFocusItem[] nextData, WordData newGrid_)
        {
            bool foundSpaceInIdiom = false;
            for (int i = 0; i < idiomPosArr.Length; i++)
            {
                nextData[i] = new AutoFocusItem();
                Vector2[] arr = idiomPosArr[i];
                bool beforeFirstGap = true;
                int count = 0;
                if (arr == null)
                {
                    continue;
                }
                for (int j = 0; j < IDIOM_WORD_NUM; j++)
                {
                    Vector2 item = arr[j];

                    WordData word_ = getDataForCurStageOfStr((int)item.x, (int)item.y);
                    if (newGrid_.x == word_.x && newGrid_.y == word_.y)
                    {
                        nextData[i].index = j;
                    }

                    if (word_.state == 0 && beforeFirstGap)
                    {
                        nextData[i].word = word_;
                        beforeFirstGap = false;
                        foundSpaceInIdiom = true;
                    }
                    else if (beforeFirstGap)
                    {
                        count++;
                    }
                    nextData[i].count = count;
                }
            }
            return foundSpaceInIdiom;
        }

        /// <summary>
        /// Builds one candidate per idiom through spacePos: indexInGrid is that blank's pool index
        /// and count the number of cells before the idiom's first blank; the candidate is appended
        /// to staticAutoFocusItem.
        /// </summary>
        private void StaticAutoFocusItem(Vector2[][] idiomPosArr, AutoFocusItem[] nextData, Vector2 spacePos)
        {
            for (int i = 0; i < idiomPosArr.Length; i++)
            {
                nextData[i] = new AutoFocusItem();
                Vector2[] arr = idiomPosArr[i];
                bool beforeFirstGap = true;
                int count = 0;
                if (arr == null)
                {
                    continue;
                }
                for (int j = 0; j < IDIOM_WORD_NUM; j++)
                {
                    Vector2 item = arr[j];

                    WordData word_ = getDataForCurStageOfStr((int)item.x, (int)item.y);
                    if (spacePos.x == word_.x && spacePos.y == word_.y)
                    {
                        nextData[i].index = j;
                        nextData[i].indexInGrid = (int)spacePos.y * GRID_SIZE + (int)spacePos.x;
                    }

                    if (word_.state == 0 && beforeFirstGap)
                    {
                        nextData[i].word = word_;
                        beforeFirstGap = false;
                    }
                    else if (beforeFirstGap)
                    {
                        count++;
                    }
                    nextData[i].count = count;
                    staticAutoFocusItem.Add(nextData[i]);
                }
            }
        }

        /// <summary>
        /// Picks the focus word from nextData; in the fallback loop a later slot overwrites an
        /// earlier one, so the vertical idiom's blank wins when both idioms have one.
        /// </summary>
        private WordData GetNextFocus(Vector2[][] idiomPosArr, AutoFocusItem[] nextData)
        {
            WordData nextFocusWord = null;
            bool hasIdiom = idiomPosArr[0] != null || null != idiomPosArr[1];
            bool hasMultiCellIdiom = (idiomPosArr[0] != null && idiomPosArr[0].Length > 1) || (idiomPosArr[1] != null && idiomPosArr[1].Length > 1);
            bool bothHaveGap = nextData[0].word != null && null != nextData[1].word;

            if (!hasIdiom && hasMultiCellIdiom && bothHaveGap)
            {
                if (nextData[0].count > nextData[1].count)
                {
                    nextFocusWord = nextData[1].word;
                }
                else if (nextData[0].count == nextData[1].count)
                {
                    if (nextData[0].index < nextData[1].index)
                    {
                        nextFocusWord = nextData[0].word;

                    }
                    else
                    {
                        nextFocusWord = nextData[1].word;
                    }
                }
                else
                {
                    nextFocusWord = nextData[1].word;

                }
            }
            else
            {
                for (int i = 0; i < MAX_WORD_IN_IDIOM_NUM; i++)
                {
                    if (nextData[i].word != null)
                    {
                        nextFocusWord = nextData[i].word;
                    }
                }
            }
            return nextFocusWord;
        }

        //设置下一个焦点,跨格子
        public void setNextFocusCell_New(bool isFirst_, WordData newGrid_)
        {
            // A variant of setNextFocusCell built from the helpers above, falling back to
            // SearchSpaceCloseHead instead of loopSearchSpace; the first call of a stage goes
            // straight to SearchSpaceCloseHead. It also needs a valid _curFocusIndex.
            if (isFirst_)
            {
                SearchSpaceCloseHead();
                return;
            }
            CellUnit wordCell_ = _wordList[_curFocusIndex];
            if (null != wordCell_)
            {
                wordCell_.setFocus(false);
            }
            Vector2[][] idiomPosArr = getInsideIdiom(_curFocusIndex);
            ReduceByInSameIdiom(idiomPosArr);
            AutoFocusItem[] nextData = new AutoFocusItem[MAX_WORD_IN_IDIOM_NUM];
            bool foundSpaceInIdiom = FoundSpaceInIdiom(idiomPosArr, nextData, newGrid_);
            if (!foundSpaceInIdiom)
            {
                //跨格子找空格子
                SearchSpaceCloseHead();
                return;
            }

            WordData nextFocusWord = GetNextFocus(idiomPosArr, nextData);
            setWordCellFocus(nextFocusWord);
        }

        //鼠标拖动主动放置后，矩阵格子调用自动答出成语
        public void autoMakeIdiomAnswer()
        {
            //直接根据下标取出格子
            if (_curFocusIndex != -1)
            {
                //对焦点格子操作
                CellUnit wordCell_ = _wordList[_curFocusIndex];
                //获取焦点格子当前的字母
                string word_ = wordCell_.getData().word;
                //循环所有的格子，如果有相同的字母 并且又是连接线答出来的就回到盒子里面
                for (int i = 0; i < _wordList.Count; i++)
                {
                    // Skips the focused cell itself. Every other cell whose fillWord equals the
                    // focused cell's correct word and whose state is 3 (wrong) has its answer
                    // cancelled, before the focused cell is refocused and a click on that word is
                    // simulated.
                    CellUnit item = _wordList[i];
                    if (item == wordCell_)
                    {
                        continue;
                    }
                    WordData dataItem = item.getData();
                    if (dataItem != null && dataItem.fillWord == word_ && dataItem.state == 3)
                    {
                        item.cancelAnswer(null, false);
                    }
                }
                //把当前选中的格子设置为焦点格子
                GameEvents.uiEvent.setWordCellFocus(wordCell_);

                //模拟字母盒子被点击
                GameEvents.uiEvent.doFakeClickItem(word_);
            }

        }


        //成语面板抖动动画
        public void PlayShakeAni()
        {
            // Animator.Update(0) applies the newly played state at once instead of waiting for the
            // next frame.
            shakeCameraAni.Play("cameraShake");
            shakeCameraAni.Update(0);
        }

        #endregion
    }
}
