/*
 * Runs the stage editor page. Refresh takes an EditorData and, when only a stage number is given,
 * loads that saved stage into a slot layout; it then redraws the 9×9 grid through EditorMatrix.
 * Generate picks a first idiom, optionally one starting with the typed characters. It then fills
 * every other slot with an unused dictionary idiom that agrees with the letters already placed
 * where slots cross, retrying from a cleared layout up to the retry count. A cell reported through
 * onSetIdiomWordZone toggles the hidden letter in each slot crossing it. Save checks the layout,
 * converts it to StageData and writes it through EditorlUtil. Grid cells appear either as (x, y)
 * or as the index y*9+x.
 */
using System.Collections.Generic;
using System;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Config;


public class EditorUIMain : UIPage
{
    #region data field

    /// <summary>
    /// Dictionary config; initAllIdiomsList copies its idiom column once, in Awake.
    /// </summary>
    private readonly idiomDictConfig _idiomDictCfg = idiomDictConfig.getInstace();

    #endregion

    #region ui field

    private Button _generateBtn;

    private Button _saveBtn;

    private ToggleGroup _dirsGroup;

    private ToggleGroup _layoutGroup;

    private Slider _idiomNumSlider;

    private Slider _retrySlider;

    private InputField _idiomNumInput;

    private InputField _retryNumInput;

    private InputField _startWordInput;

    private Text _textTitle;

    private Text _textStartPos;

    #endregion

    #region action interface

    /// <summary>
    /// Grid cell (x, y) chosen as the start. It defaults to (2, 6), is updated by
    /// onWordCellFocusChanged, and is turned into an index by updateStartFocus.
    /// </summary>
    private Vector2 _startPos;

    private string _startWords;

    private int _startOrient;

    private int _idiomNum;

    private int _retryNum;

    private EditorMode _editorMode;

    private int _stageIndex;

    #endregion

    /// <summary>
    /// Every dictionary idiom in row order; all generation filters from this pool.
    /// </summary>
    private List<string> _allIdiomsList;

    /// <summary>
    /// The slot layout being edited. It is the same list object as EditorData.data, so generation
    /// and word-zone toggles change the caller's list as well.
    /// </summary>
    private List<LayoutIdiomItem> _layoutIdiomList;

    public EditorUIMain()
        : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/StageEditor/EditorUIMain";
    }

    #region unity line 

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
        _startPos = new Vector2(2, 6);

        // The page starts in config-layout mode. This disables the direction toggles and the
        // idiom-number slider, and it keeps updateStartFocus from moving the focus.
        EditorlUtil.layoutSrcType = LayoutSrcType.Config;
        updateComponentState();

        initGridMatrix();
        initAllIdiomsList();
    }

    public override void Refresh()
    {
        base.Refresh();
        // m_data has to be an EditorData. A null layout with stage 0 leaves the grid empty, and
        // Generate then refuses to run.
        EditorData data = m_data as EditorData;
        _editorMode = data.mode;
        _layoutIdiomList = data.data;
        _stageIndex = data.stageIndex;
        _textTitle.text = data.mode == EditorMode.Stage ? "关卡编辑" : "模板编辑";

        // 编辑已保存的关卡: 从文件载入并转成布局; 格子按布局重画, 不留上次编辑的字
        if (_layoutIdiomList == null && _stageIndex > 0)
        {
            EditorMatrix.Inst.initWordCells(_stageIndex);
            _layoutIdiomList = EditorMatrix.Inst.getStageIdiomLayout();
        }

        resetMatrixGrid();
        if (_layoutIdiomList != null)
        {
            fillMatrixGridWithIdiomGroup(_layoutIdiomList);
        }
    }

    public override void Active()
    {
        base.Active();
        // The handlers are set on the shared EditorMatrix each time the page becomes active,
        // replacing any handlers set before.
        EditorMatrix.Inst.onFocusChanged = onWordCellFocusChanged;
        EditorMatrix.Inst.onSetIdiomWordZone = onSetIdiomWordZone;
        updateStartFocus();
    }
    

    public override void Hide()
    {
        base.Hide();
    }	

    #endregion

    #region main ui line

    private void registerCompents()
    {
		RegistBtnAndClick("btn_close",onBtnClose);


        _generateBtn = RegistBtnAndClick("bottom_btns/btn_generate",onBtnGenerate);
        _saveBtn = RegistBtnAndClick("bottom_btns/btn_save",onBtnSave);

        _dirsGroup = RegistCompent<ToggleGroup>("node_settings/node_direction");
        _layoutGroup = RegistCompent<ToggleGroup>("node_settings/node_stage");
        _idiomNumInput = RegistCompent<InputField>("node_settings/node_num/input_num");
        _retryNumInput = RegistCompent<InputField>("node_settings/node_retry/input_retry");
        _startWordInput = RegistCompent<InputField>("node_settings/node_start_word/input_start_word");
        _textStartPos = RegistCompent<Text>("node_settings/node_start_pos/text_start_pos");
        _textTitle = RegistCompent<Text>("text_title");

        _idiomNumSlider = RegistCompent<Slider>("node_settings/node_num/slider_num");
        _retrySlider = RegistCompent<Slider>("node_settings/node_retry/slider_retry");
        // Both sliders share one handler, which tells them apart by GameObject name.
        _idiomNumSlider.onValueChanged.AddListener((value) =>
        {
            OnSliderValueChange(value, _idiomNumSlider);
        });
        _retrySlider.onValueChanged.AddListener((value) =>
        {
            OnSliderValueChange(value, _retrySlider);
        });

        // build layout toggle event
        Toggle[] layoutToggles = _layoutGroup.transform.GetComponentsInChildren<Toggle>();
        for (int i = 0; i < layoutToggles.Length; ++i)
        {
            // Copying into a loop-local variable gives each listener its own toggle to report.
            Toggle toggle = layoutToggles[i];
            toggle.onValueChanged.AddListener((value) =>
            {
                OnLayoutToggleClick(toggle, value);
            });
        }
    }

    private void updateComponentState()
    {
        // The Config source disables the direction toggles and the idiom-number slider; any other
        // source enables them. The retry slider is never touched.
        bool isEnabled = (LayoutSrcType.Config == EditorlUtil.layoutSrcType);
        Toggle[] dirs = this._dirsGroup.transform.GetComponentsInChildren<Toggle>();
        foreach (Toggle item in dirs)
        {
            item.interactable = !isEnabled;
        }

        this._idiomNumSlider.interactable = !isEnabled;
    }

    private void updateStartFocus()
    {
        if (EditorlUtil.layoutSrcType != LayoutSrcType.Config)
        {
            // Row-major index with 9 columns: the default (2, 6) gives 6*9+2 = 56.
            int index = (int)(_startPos.y * 9 + _startPos.x);
            EditorMatrix.Inst.setWordCellFocusIndex(index);
        }
    }

    private void initGridMatrix()
    {
        resetMatrixGrid();
    }

    private void resetMatrixGrid()
    {
        EditorMatrix.Inst.resetWordCells();
        updateStartFocus();
    }

    private void initAllIdiomsList()
    {
        _allIdiomsList = new List<string>();
        for (int i = 0; i < _idiomDictCfg.RowNum; i++)
        {
            // Config rows are numbered from 1, hence i + 1.
            idiomDictCell cell = _idiomDictCfg.getCell(i + 1);
            _allIdiomsList.Add(cell.idiom);
        }
    }
    #endregion


    #region all idiom line
    private int GetOrient()
    {
        int orient = 0;
        // The first active toggle that is on decides. A name other than toggle0 or toggle1, or no
        // toggle on, gives 0.
        IEnumerable<Toggle> actives = _dirsGroup.ActiveToggles();
        foreach (Toggle toggle in actives)
        {
            if (toggle.isOn)
            {
                switch (toggle.name)
                {
                    case "toggle0":
                        orient = 0;
                        break;
                    case "toggle1":
                        orient = 1;
                        break;
                }

                break;
            }
        }

        return orient;
    }

    private List<string> GetRandIdiomsWithWordAndIndex(string word, int index, bool showWarning = false)
    {
        List<string> filterList = new List<string>();

        for (int i = 0; i < _allIdiomsList.Count; ++i)
        {
            string idiom = _allIdiomsList[i];
            // IndexOf reports the first occurrence, so word must first appear exactly at index.
            // With index 0, this keeps the idioms that start with word.
            if (idiom.IndexOf(word) == index)
            {
                filterList.Add(idiom);
            }
        }

        // Only with showWarning does an empty result become a prompt plus null; otherwise the
        // caller gets an empty list.
        if (filterList.Count == 0 && showWarning)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "没有找到指定字符" + word + "在第" + (index + 1) + "位的成语！");
            return null;
        }

        return filterList;
    }

    private List<string> GetIdiomsWithPosWordList(List<string> idiomsList, List<IdiomPosWord> wordList)
    {
        List<string> result = new List<string>();

        for (int i = 0; i < idiomsList.Count; i++)
        {
            string idiom = idiomsList[i];

            // Idioms already placed in the layout are skipped, so a stage never repeats an idiom.
            if (EditorlUtil.isIdiomExistsInLayoutIdioms(_layoutIdiomList, idiom))
            {
                continue;
            }

            bool isValid = true;
            // Every constraint must hold, and an empty wordList accepts every unused idiom. For
            // example, the constraints (0, 'A') and (3, 'B') keep only idioms whose first 'A' is
            // letter 0 and whose first 'B' is letter 3.
            for (int j = 0; j < wordList.Count; j++)
            {
                IdiomPosWord posWord = wordList[j];
                if (idiom.IndexOf(posWord.word) != posWord.index)
                {
                    isValid = false;
                    break;
                }
            }

            if (isValid)
            {
                result.Add(idiom);
            }
        }

        return result;
    }

    private string GetRandIdiomWithPosWord(List<string> idiomsList, List<IdiomPosWord> wordList)
    {
        List<string> resultList = GetIdiomsWithPosWordList(idiomsList, wordList);
        // An empty string, not null, signals that no idiom fits; otherwise one of the matches is
        // returned.
        return resultList.Count == 0 ? string.Empty : CSUtils.randomArrayItems(resultList, 1)[0];
    }

    private string GetFirstIdiom(string startWord = "")
    {
        // An empty argument falls back to the text typed in the start-word field at the last
        // Generate.
        if (startWord == string.Empty && _startWords != string.Empty)
        {
            startWord = _startWords;
        }

        // More than four characters is rejected with a prompt and null, which
        // fillMatrixGridWithLayout treats as already reported.
        if (startWord.Length > 4)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "起始字符不能超过4个！");
            return null;
        }

        List<string> filterList = _allIdiomsList;
        if (string.Empty != startWord)
        {
            filterList = GetRandIdiomsWithWordAndIndex(startWord, 0);
        }

        List<string> resultList = CSUtils.randomArrayItems(filterList, 1);
        // Returns an empty string when no dictionary idiom starts with the given characters.
        return resultList.Count > 0 ? resultList[0] : string.Empty;
    }

    private List<LayoutIdiomItem> getStageIdiomLayout_bak()
    {
        List<LayoutIdiomItem> layoutIdiomList = null;

        if(LayoutSrcType.Config == EditorlUtil.layoutSrcType)
        {
            layoutIdiomList = LayoutTplUtil.getTplStageIdiomLayout(3); 
        }

        _layoutIdiomList = layoutIdiomList;
        return layoutIdiomList;
    }

    /// <summary>
    /// Fills the slots in list order. Slot 0 takes firstIdiom without any check; each later slot
    /// takes an unused idiom that agrees with the letters its crossing slots already hold. Returns
    /// false at the first slot with no match, leaving that slot and the ones after it empty.
    /// </summary>
    private bool GenerateFinalIdiomsGroup(List<LayoutIdiomItem> layoutIdiomList, string firstIdiom)
    {
        bool flag = true;
        string curIdiom = firstIdiom;

        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem layoutItem = layoutIdiomList[i];
            if (i == 0)
            {
                layoutItem.idiom = firstIdiom;
            }
            else
            {
                // Passing false leaves out empty cells, so only letters already placed constrain
                // this slot.
                List<IdiomPosWord> wordList = EditorlUtil.getExistWordsInIdiomPos(layoutIdiomList, layoutItem,false);
                curIdiom = GetRandIdiomWithPosWord(_allIdiomsList, wordList);
                if (string.Empty == curIdiom)
                {
                    flag = false;
                    break;
                }

                layoutItem.idiom = curIdiom;
            }

            // Re-sorting the slots after i moves those with the most already-filled crossing
            // letters to the front of the rest, so later iterations fill the most constrained slots
            // first; the filled slots up to i keep their places.
            layoutIdiomList.Sort(i + 1, layoutIdiomList.Count - i - 1, Comparer<LayoutIdiomItem>.Create((left, right) => 
            {
                List<IdiomPosWord> leftWordList = EditorlUtil.getExistWordsInIdiomPos(layoutIdiomList, left,false);
                List<IdiomPosWord> rightWordList = EditorlUtil.getExistWordsInIdiomPos(layoutIdiomList, right,false);
                
                // Example: a slot whose cells already hold 2 letters returns -1 against a slot
                // holding 1, so it moves ahead of it.
                if (leftWordList.Count < rightWordList.Count)
                {
                    return 1;
                }

                if (leftWordList.Count == rightWordList.Count)
                {
                    return 0;
                }

                return -1;
            } ));
        }

        return flag;
    }

    /// <summary>
    /// Draws each slot's four cells. Every cell gets focus; when the slot has an idiom, each cell
    /// also gets its letter as the answer, plus the hidden marker for letter numbers listed in
    /// wordsZone.
    /// </summary>
    private void fillMatrixGridWithIdiomGroup(List<LayoutIdiomItem> layoutIdiomList)
    {
        for (int i = 0; i < layoutIdiomList.Count; ++i)
        {
            LayoutIdiomItem layoutItem = layoutIdiomList[i];
            Vector2 startPos = layoutItem.startPos;
            int orient = layoutItem.orient;

            Vector2 pos = Vector2.zero;
            for (int j = 0; j < 4; j++)
            {
                // Orient 0 steps right in x; orient 1 steps down in y. A slot starting at (2, 6)
                // with orient 1 covers (2,6), (2,5), (2,4) and (2,3).
                pos.x = (orient == 0) ? (int)(startPos.x + j) : startPos.x;
                pos.y = (orient == 1)     ? (int)(startPos.y - j) : startPos.y;

                Game.CellUnit unit = EditorMatrix.Inst.getCellUnit(pos);
                // Positions for which getCellUnit returns null are skipped.
                if (null != unit)
                {
                    unit.setFocus(true);
                    // Empty slots only get focus, so a layout shows its shape before any idioms
                    // are generated.
                    if (layoutItem.idiom != string.Empty)
                    {
                        unit.setBlank();
                        unit.setAnswer(string.Format("{0}", layoutItem.idiom[j]));
                        if (layoutItem.wordsZone.IndexOf(j) != -1)
                        {
                            unit.setWordZoneState(true);
                        }
                    }
                }
            }
        }   
    }

    private bool fillMatrixGridWithLayout()
    {
        List<LayoutIdiomItem> layoutIdiomList = _layoutIdiomList;
        string firstIdiom = GetFirstIdiom
        ();

        // null means GetFirstIdiom already showed its prompt. An empty string means no idiom
        // matched, which is reported here.
        if (firstIdiom == null)
        {
            return false;
        }

        if (firstIdiom == string.Empty)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "未找到指定开头的成语！");
            return false;
        }   

        bool success = GenerateFinalIdiomsGroup(layoutIdiomList, firstIdiom);
        // The grid is drawn even on failure, showing the slots that were filled before the dead
        // end.
        fillMatrixGridWithIdiomGroup(layoutIdiomList);
        return success;
    }

    private bool makeStageOnce()
    {
        resetMatrixGrid();
        return fillMatrixGridWithLayout();
    }

    /// <summary>
    /// Clears the idioms and hidden-letter marks so each attempt starts from the bare layout; any
    /// wordsZone choices are lost on every Generate.
    /// </summary>
    private void resetLayoutItemList(List<LayoutIdiomItem> layoutIdiomList)
    {
        if (null == layoutIdiomList)
            return;

        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem item = layoutIdiomList[i];
            item.idiom = string.Empty;
            item.wordsZone.Clear();
        }
    }

    private void tryToMakeStageData()
    {
        if (EditorlUtil.layoutSrcType == LayoutSrcType.Random)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "暂不支持随机布局！");
            return;
        }

        // 没有布局 (未选中关卡就打开关卡编辑) 时无从生成
        if (null == _layoutIdiomList)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "关卡布局不完整！");
            return;
        }

        _generateBtn.interactable = false;

        bool success = false;
        // Runs up to _retryNum fresh attempts. With 0, nothing is cleared or drawn. If every
        // attempt fails, the grid keeps the last attempt's partial fill.
        for (int i = 0; i < _retryNum; i++)
        {
            resetLayoutItemList(_layoutIdiomList);
            success = makeStageOnce();
            if (success)
            {
                break;
            }
        }

        _generateBtn.interactable = true;
    }

    #endregion

    #region event handle line
    private void OnLayoutToggleClick(Toggle toggle, bool isSwitch)
    {
        if (isSwitch)
        {
            // Only switching a toggle on sets the source, so the toggle that the group switches
            // off cannot override the one switched on.
            EditorlUtil.layoutSrcType = toggle.name == "toggle0" ? LayoutSrcType.Config : LayoutSrcType.Random;
        }

        updateComponentState();
    }

    void onWordCellFocusChanged(int index)
    {
        // Inverse of y*9+x: 56 gives x = 56 % 9 = 2 and y = 56 / 9 = 6.
        int x = index % 9;
        int y = index / 9;

        _startPos.x = x;
        _startPos.y = y;

        _textStartPos.text = "(" + x + "," + y + ")";
    }

    private void onSetIdiomWordZone(int gridIndex)
    {
        if (null == _layoutIdiomList)
            return;

        int gridX = gridIndex % 9;
        int gridY = gridIndex / 9;

        Vector2 pos = new Vector2(gridX, gridY);
        // A crossing cell lies on two slots, so its letter number is toggled in both, keeping the
        // hidden state the same in each.
        List<LayoutIdiomItem> passIdioms = EditorlUtil.getPassByIdioms(_layoutIdiomList,pos);
        for (int i = 0; i < passIdioms.Count; ++i)
        {
            LayoutIdiomItem idiom = passIdioms[i];
            int wordIndex = EditorlUtil.getIdiomIndexWithGridPos(idiom, pos);

            if (idiom.wordsZone.IndexOf(wordIndex) == -1)
            {
                idiom.wordsZone.Add(wordIndex);
            }
            else
            {
                idiom.wordsZone.Remove(wordIndex);
            }
        }

        fillMatrixGridWithIdiomGroup(_layoutIdiomList);
    }
    #endregion

    private void OnSliderValueChange(float value, Slider sender)
    {
        if ("slider_num" == sender.name)
        {
            _idiomNumInput.text = value + string.Empty;
        }
        else if ("slider_retry" == sender.name)
        {
            _retryNumInput.text = value + string.Empty;
        }
    }

    /// <summary>
    /// Returns to the manager page that matches the current mode; in any other mode, only this page
    /// closes.
    /// </summary>
    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<EditorUIMain>();
        if (_editorMode == EditorMode.LayoutTpl)
        {
            PageMgr.ShowPage<EditorTplManager>();
        }
        else if (_editorMode == EditorMode.Stage)
        {
            PageMgr.ShowPage<EditorStageManager>();
        }
        
    }

    void onBtnGenerate(string btnName)
    {
        _startWords = _startWordInput.text;
        _startOrient = GetOrient();
        // int.Parse throws FormatException on empty or non-numeric text, so Generate stops before
        // tryToMakeStageData runs.
        _idiomNum = int.Parse(_idiomNumInput.text);
        _retryNum = int.Parse(_retryNumInput.text);
        tryToMakeStageData();
    }

    void onBtnSave(string btnName)
    {
        // The layout needs at least three slots, and no slot may be left with an empty idiom.
        if (!EditorlUtil.isValidStageIdiomLayout(_layoutIdiomList))
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "关卡布局不完整！");
            return;
        }

        _saveBtn.interactable = false;

        // 写回本关; 模板编辑 (编号 0) 每次另存为新关卡
        int stageIndex = _stageIndex > 0 ? _stageIndex : EditorlUtil.getNewStageIndex();
        // For a new number, getNewStageIndex takes the highest saved number plus one: saved stages
        // 1, 2 and 5 give 6.
        EditorlUtil.saveStage(makeStageData(stageIndex));
        UIRoot.CreatePromptText("UIPrefab/TitleText", "保存关卡成功！");

        _saveBtn.interactable = true;
    }

    /**
     * 布局转成关卡数据, 与 MatrixCtrl.loadStageJson 由配置行生成的相同: 字按自上而下、自左而右排,
     * 隐藏的字为空白 (state 0), 其余为给出的字 (state 1)
     */
    private StageData makeStageData(int stageIndex)
    {
        StageData stageData = new StageData();
        // completeIdiom follows list order, which after generation is the re-sorted fill order,
        // not the order of the original layout.
        stageData.completeIdiom = _layoutIdiomList.ConvertAll(item => item.idiom);
        stageData.idiomNum = _layoutIdiomList.Count;
        stageData.stageIndex = stageIndex;
        stageData.wordArr = new List<WordData>();

        // Rows run from y = 8 down to 0 and x from 0 to 8, so the first word is the covered cell
        // nearest (0, 8). Cells that no slot covers are skipped.
        for (int y = 8; y >= 0; y--)
        {
            for (int x = 0; x < 9; x++)
            {
                Vector2 pos = new Vector2(x, y);
                List<LayoutIdiomItem> passIdioms = EditorlUtil.getPassByIdioms(_layoutIdiomList, pos);
                if (passIdioms.Count == 0)
                    continue;

                WordData word = new WordData();
                word.x = x;
                word.y = y;
                word.word = EditorlUtil.getWordInGridPos(_layoutIdiomList, pos).ToString();
                // A cell is stored as blank (0) if any slot through it marks that letter hidden.
                word.state = passIdioms.Exists(item => item.wordsZone.Contains(EditorlUtil.getIdiomIndexWithGridPos(item, pos))) ? 0 : 1;
                stageData.wordArr.Add(word);
            }
        }

        return stageData;
    }
}
