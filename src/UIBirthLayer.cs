/*
 * Shows a fixed page with a birth question. Awake initialises BirthUtils and MarryUtils, binds the
 * widgets and registers updateBirthQuestion as the shared uiEvent hook, which UIBirthResult calls
 * to ask for a new question. Each Refresh, or each call through that hook, draws a triggered birth
 * entry. If there is one, the page shows a random wife portrait and a random question with three
 * answers. Picking an answer opens UIBirthResult with BOY for the first button and GIRL for the
 * other two.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIBirthLayer : UIPage {
    #region private members 
    private Image _wifeImg;
    private Text _textQuestion;
    private Config.birthlevelCell _birthUnlockData;
    private List<Text> _answerTexts;
    #endregion
    #region public api
    public UIBirthLayer() :
       base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIBirthLayer";
    }
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        BirthUtils.init();
        MarryUtils.init();
        registerCompents();
        // The hook is assigned, not added, so this page replaces any earlier handler.
        GameEvents.uiEvent.updateBirthQuestion = updateBirthQuestion;
    }
    public override void Active()
    {
        base.Active();
        SoundMgr.Inst.PlaySound("win");
    }
    public override void Hide()
    {
        base.Hide();
    }
    #endregion
    #region internal api
    private void registerCompents()
    {
        _answerTexts = new List<Text>();
        _wifeImg = RegistCompent<Image>("node_question/img_wife");
        _textQuestion = RegistCompent<Text>("node_question/img_dlg_bg/text_question");
        RegistBtnAndClick("btn_close", onBtnClose);
        for (int i = 0; i < 3; i++ )
        {
            // The buttons are named btn_answer_0 to btn_answer_2, and onBtnAnswer parses that
            // suffix back into the answer index.
            RegistBtnAndClick("img_bottom_bg/btn_answer_" + i, onBtnAnswer);
            _answerTexts.Add(RegistCompent<Text>("img_bottom_bg/btn_answer_" + i + "/text"));
        }
    }
    public override void Refresh()
    {
        base.Refresh();
        updateBirthQuestion();
    }
    private void updateShareAndAdButtons()
    {
    }
    private void enableAllButtons(bool enable)
    {
    }
    private int getRandomWifeId()
    {
        List<int> wifeids = new List<int>();
        var list = Global.gPlayerData.wife;
        // Each wife id is added once per count, so wife 3 with count 2 and wife 5 with count 1
        // give the list [3, 3, 5] to pick from.
        for (int i = 0; i < list.Count; i++ )
        {
            var data = list[i];
            for (int j = 0; j < data.count; j++)
            {
                wifeids.Add(data.id);
            }
        }
        return CSUtils.randomArrayItems(wifeids, 1)[0];
    }
    public void updateRandomWife()
    {
        int wifeId = getRandomWifeId();
        Config.wifeCell wifeinfo = MarryUtils.getWifeData(wifeId);
        if (null != wifeinfo)
        {
            Sprite sprite = Game.ResourceMgr.LoadSprite("UIAtlas/woman/" + wifeinfo.img);
            _wifeImg.sprite = sprite;
            _wifeImg.SetNativeSize();
        }
    }
    public void updateRandomQuestion()
    {
        Config.questionCell cell = BirthUtils.getRandomQuestion();
        if (null != cell)
        {
            _textQuestion.text = cell.text;
        }
        else
        {
            // With no question, the question and answer texts keep whatever they showed before.
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            string txt = string.Empty;
            if ( i == 0)
            {
                txt = cell.answer01;
            }
            else if ( i == 1)
            {
                txt = cell.answer02;
            }
            else if ( i == 2)
            {
                txt = cell.answer03;
            }
            if (null != _answerTexts[i])
            {
                _answerTexts[i].text = txt;
            }
        }
    }
    public void updateBirthQuestion()
    {
        Config.birthlevelCell cell = BirthUtils.getTriggerBirthItem();
        if (cell != null)
        {
            // When no entry is triggered, nothing on the page changes.
            _birthUnlockData = cell;
            updateRandomWife();
            updateRandomQuestion();
        }
    }
    private void doAnswerQuestion(int index)
    {
        UnityEngine.Debug.Log("doAnswerQuestion: " + index);
        // Index 0 maps to BOY, and indexes 1 and 2 map to GIRL.
        ChildType childtype = (index == 0) ? ChildType.BOY : ChildType.GIRL;
        PageMgr.ShowPage<UIBirthResult>(childtype);
    }
    #endregion
    #region UI events
    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIBirthLayer>();
    }
    private void onBtnAnswer(string btnName)
    {
        // Only the part after the last underscore is used, so "btn_answer_2", or a path ending in
        // it, yields 2.
        string[] items = btnName.Split('_');
        int index = System.Int32.Parse(items[items.Length - 1]);
        doAnswerQuestion(index);
    }
    #endregion
}
