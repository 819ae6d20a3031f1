/*
 * A judge mini-game page that builds a random case from the currently unlocked judge entry and
 * offers three shuffled answers. Awake initialises JudgeUtils, binds the widgets, preloads every
 * sprite list once, and publishes updateJudgeQuestion on GameEvents.uiEvent so UIJudgeResult can
 * ask for a new case. Refresh hides all figure images and rebuilds the question. The case type (1
 * divorce, 2 lost livestock, 3 theft) picks the random ids, the visible figures and the dialog
 * text. An answer opens UIJudgeResult with that answer's correctness. Hide passes the current
 * unlock entry to JudgeUtils.changeJudgeLevel and updates the main menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Config;
using System;

/// <summary>
/// One answer option. index is its position 1–3 before shuffling, and isRight marks the correct
/// one.
/// </summary>
[Serializable]
public class AnswerData
{
    public int index;
    public bool isRight;
    public string str;
}

public class UIJudgeLayer : UIPage
{
    public UIJudgeLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIJudgeLayer";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        JudgeUtils.init();

        registerCompents();
        initAllIconsArray();

        // The retry button on UIJudgeResult calls this delegate, so it works only after this page
        // has been awoken.
        GameEvents.uiEvent.updateJudgeQuestion = updateJudgeQuestion;
    }

    public override void Active()
    {
        base.Active();

        SoundMgr.Inst.PlaySound("win");
    }

    public override void Hide()
    {
        base.Hide();
        // judgeUnlockData is whatever the last updateJudgeQuestion stored, which may be null if no
        // judge was visible.
        JudgeUtils.changeJudgeLevel(judgeUnlockData);
        GameEvents.uiEvent.updateMainMenuBtnStates();
    }

    Image divorceManNode;
    Image divorceBabyNode;
    Image shareLeftManNode;
    Image shareRightManNode;
    Image animalNode;
    Image itemNode;
    Image fatherHead;
    Image childHead;

    Text _textQuestion;
    Text suitorName;
    Text accusedName;

    List<Text> _answerTexts;

    void registerCompents() {
        _answerTexts = new List<Text>();
        divorceManNode = this.RegistCompent<Image>("node_question/img_greenman");
        divorceBabyNode = this.RegistCompent<Image>("node_question/img_baby");
        fatherHead = this.RegistCompent<Image>("node_question/img_greenman/img_head");
        childHead = this.RegistCompent<Image>("node_question/img_baby/img_baby_head");
        shareLeftManNode = this.RegistCompent<Image>("node_question/img_famer02");
        shareRightManNode = this.RegistCompent<Image>("node_question/img_famer01");
        animalNode = this.RegistCompent<Image>("node_question/img_animal");
        itemNode = this.RegistCompent<Image>("node_question/img_item");
        suitorName = this.RegistCompent<Text>("node_question/img_name_bg02/text_name_02");
        accusedName = this.RegistCompent<Text>("node_question/img_name_bg01/text_name_01");
        _textQuestion = this.RegistCompent<Text>("node_question/img_dlg_bg/text_question");

        RegistBtnAndClick("btn_close", onBtnClose);
        // The buttons are named btn_answer_0 to btn_answer_2. onBtnAnswer parses that trailing
        // digit, so button i, _answerTexts[i] and answerArr[i] all refer to the same slot.
        for (int i = 0; i < 3; i ++) {
            RegistBtnAndClick("img_btns_bg/btn_answer_" + i, onBtnAnswer);
            _answerTexts.Add(this.RegistCompent<Text>("img_btns_bg/btn_answer_" + i + "/text"));
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        resetAllImagesVisible();
        updateJudgeQuestion();
    }

    private void updateShareAndAdButtons()
    {
    }

    private void enableAllButtons(bool enable) {
    }

    /// <summary>
    /// Each case type turns on a different subset of figures, so everything is hidden first so none
    /// is left over from the previous case.
    /// </summary>
    void resetAllImagesVisible() {
        divorceManNode.gameObject.SetActive(false);
        divorceBabyNode.gameObject.SetActive(false);
        shareLeftManNode.gameObject.SetActive(false);
        shareRightManNode.gameObject.SetActive(false);
        animalNode.gameObject.SetActive(false);
        itemNode.gameObject.SetActive(false);
    }

    List<Sprite> itemArr;
    List<Sprite> headImgArr;
    List<Sprite> wifeImgArr;
    List<Sprite> farmerImgArr;
    List<Sprite> livestockArr;

    /// <summary>
    /// The list counts set the random ranges in initJudgeData: 7 items, 10 heads, 11 wives, 4
    /// farmers and 4 animals. Ids are 1-based and always read back as list[id - 1].
    /// </summary>
    private void initAllIconsArray() {
        itemArr = new List<Sprite>();
        headImgArr = new List<Sprite>();
        wifeImgArr = new List<Sprite>();
        livestockArr = new List<Sprite>();
        farmerImgArr = new List<Sprite>();
        answerArr = new List<AnswerData>();

        string picPath;
        for (int i = 1; i <= 7; i ++) {
            picPath = string.Format("UIAtlas/judge/item/item{0:D2}", i);
            itemArr.Add(Game.ResourceMgr.LoadSprite(picPath));
        }
        for (int i = 1; i <= 10; i ++) {
            picPath = string.Format("UIAtlas/judge/baby/baby_{0:D2}", i);
            headImgArr.Add(Game.ResourceMgr.LoadSprite(picPath));
        }
        for (int i = 1; i <= 11; i ++) {
            picPath = string.Format("UIAtlas/woman/{0:D2}", i);
            wifeImgArr.Add(Game.ResourceMgr.LoadSprite(picPath));
        }
        for (int i = 1; i <= 4; i ++) {
            picPath = string.Format("UIAtlas/judge/farmer/{0:D2}", i);
            farmerImgArr.Add(Game.ResourceMgr.LoadSprite(picPath));
        }
        for (int i = 1; i <= 4; i ++) {
            picPath = string.Format("UIAtlas/judge/animal/animal{0:D2}", i);
            livestockArr.Add(Game.ResourceMgr.LoadSprite(picPath));
        }
    }

    judgeUnlockCell judgeUnlockData;
    judgeTypeCell caseData;
    int npcID;
    // 正确答案Id
    int correctID;
    // 证据Id
    int evidenceID;
    
    string npcStr;
    string plaintiffStr;

    List<AnswerData> answerArr;

    public void updateJudgeQuestion() {
        // When isVisibleJudge returns null, nothing is rebuilt, and after Refresh all figures stay
        // hidden.
        judgeUnlockData = JudgeUtils.isVisibleJudge();
        if (judgeUnlockData != null) {
            caseData = JudgeUtils.getJudgeTypeData(judgeUnlockData.caseId);

            int judgeType = caseData.type;
            initJudgeData(judgeType);
        }
    }

    public void initJudgeData(int judgeType) {
        int max = 0;
        if (judgeType == 1) {
            int HEAD_MAX = this.headImgArr.Count;
            int WOMAN_MAX = this.wifeImgArr.Count;
            max = HEAD_MAX;
            // correctID picks the father's head. npcID picks the wife sprite, which is used only
            // for type 1.
            correctID = CSUtils.randomInt(1, HEAD_MAX);
            npcID = CSUtils.randomInt(1, WOMAN_MAX);
        }
        else if (judgeType == 2) {
            int LIVESTOCK_MAX = livestockArr.Count;
            max = LIVESTOCK_MAX;
            correctID = CSUtils.randomInt(1, LIVESTOCK_MAX);
        }
        else if (judgeType == 3) {
            int ITEM_MAX = itemArr.Count;
            max = ITEM_MAX;
            correctID = CSUtils.randomInt(1, ITEM_MAX);
        }
        // This coin flip decides whether the evidence matches the correct id, and through that
        // which option is the right answer.
        bool hasPair = CSUtils.randomInt(1, 100) > 50;
        if (hasPair) {
            evidenceID = correctID;
        }
        else {
            // Otherwise the evidence is drawn from every id except the correct one. For example,
            // max 4 and correctID 2 give idList [1,3,4], and randomInt(1,3) - 1 picks one of those
            // three.
            List<int> idList = new List<int>();
            for (int i = 1; i <= max; i ++) {
                if (correctID != i) {
                    idList.Add(i);
                }
            }
            evidenceID = idList[CSUtils.randomInt(1, max - 1) - 1];
        }
        // man01 and man02 are comma-separated name lists; one random entry of each becomes the
        // plaintiff and the accused.
        string[] arr = caseData.man01.Split(',');
        plaintiffStr = arr[CSUtils.randomInt(1, arr.Length) - 1];
        arr = caseData.man02.Split(',');
        npcStr = arr[CSUtils.randomInt(1, arr.Length) - 1];

        answerArr.Clear();
        for (int i = 1; i < 4; i ++)
        {
            AnswerData aData = new AnswerData();
            string temp = string.Empty;
            if (i == 1) {
                temp = caseData.option01;
            }
            else if (i == 2) {
                temp = caseData.option02;
            }
            else if (i == 3) {
                temp = caseData.option03;
            }
            aData.str = temp;
            // When the evidence matches, option01 is right; otherwise option03 is right. option02
            // is never marked right.
            aData.isRight = hasPair ? i == 1 : i == 3;
            aData.index = i;
            answerArr.Add(aData);
        }
        // The shuffle runs after isRight is set, so correctness moves with each option's text.
        shuffleAnswers();

        if (judgeType == 1) {
            judgeForDivorce();
        }
        else if (judgeType == 2) {
            judgeForLivestockLoss();
        }
        else if (judgeType == 3) {
            judgeForTheft();
        }
        // Slot i shows answerArr[i], which is the same entry doAnswerQuestion reads when button i
        // is pressed.
        for (int i = 0; i < 3; i ++) {
            _answerTexts[i].text = answerArr[i].str;
        }
    }

    private void shuffleAnswers()
    {
        // The comparer ignores the data and returns 1, 0 or -1 from a random roll of 1–10, so the
        // final order comes from those random results.
        answerArr.Sort((AnswerData left, AnswerData right) =>
        {
            int rd = CSUtils.randomInt(1, 10);
            if (rd < 5)
            {
                return 1;
            }
            else if (rd == 5)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });
    }

    private void judgeForDivorce() {
        divorceManNode.gameObject.SetActive(true);
        divorceBabyNode.gameObject.SetActive(true);
        shareRightManNode.gameObject.SetActive(true);

        _textQuestion.text = caseData.dialog;
        // The father's head shows the correct id and the child's head shows the evidence id, so
        // the two heads match exactly when hasPair is true.
        fatherHead.sprite = headImgArr[correctID - 1];
        childHead.sprite = headImgArr[evidenceID - 1];
        suitorName.text = plaintiffStr;

        shareRightManNode.sprite = wifeImgArr[npcID - 1];
        accusedName.text = npcStr;
    }

    // 走失的牲畜
    private void judgeForLivestockLoss() {
        animalNode.gameObject.SetActive(true);
        shareLeftManNode.gameObject.SetActive(true);
        shareRightManNode.gameObject.SetActive(true);

        string str = caseData.dialog;
        // %1s becomes the accused's name and %2s the name of the correct animal. The picture shows
        // evidenceID, so it matches the named animal only when hasPair is true.
        str = str.Replace("%1s", npcStr);
        str = str.Replace("%2s", JudgeUtils.getLiveStockName(correctID));
        _textQuestion.text = str;
        suitorName.text = plaintiffStr;

        int id = CSUtils.randomInt(0, farmerImgArr.Count - 1);
        shareLeftManNode.sprite = farmerImgArr[id];

        accusedName.text = npcStr;
        // The right farmer is the next sprite after the left one, wrapping around. With 4 farmers,
        // left 3 gives right 0, so the two never share a sprite.
        id = (id + 1) % farmerImgArr.Count;
        shareRightManNode.sprite = farmerImgArr[id];

        animalNode.sprite = livestockArr[evidenceID - 1];
    }

    // 被偷走的东西
    private void judgeForTheft() {
        shareLeftManNode.gameObject.SetActive(true);
        shareRightManNode.gameObject.SetActive(true);
        itemNode.gameObject.SetActive(true);

        string str = caseData.dialog;
        str = str.Replace("%1s", npcStr);
        // Same scheme as the livestock case: the dialog names the correct item and the image shows
        // the evidence item.
        str = str.Replace("%2s", JudgeUtils.getPropertyName(correctID));
        _textQuestion.text = str;
        suitorName.text = plaintiffStr;

        int id = CSUtils.randomInt(0, farmerImgArr.Count - 1);
        shareLeftManNode.sprite = farmerImgArr[id];

        itemNode.sprite = itemArr[evidenceID - 1];

        accusedName.text = npcStr;
        id = (id + 1) % farmerImgArr.Count;
        shareRightManNode.sprite = farmerImgArr[id];
    }

    void doAnswerQuestion(int index)
    {
        Debug.Log("doAnswerQuestion: " + index);

        // isRight is passed as page data, and UIJudgeResult reads it as a bool.
        PageMgr.ShowPage<UIJudgeResult>(answerArr[index].isRight);
    }


    void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIJudgeLayer>();
    }

    void onBtnAnswer(string btnName)
    {
        // "btn_answer_2" or a path ending in it splits on '_' to a last part "2", which gives
        // index 2.
        string[] arr = btnName.Split('_');
        int index = int.Parse(arr[arr.Length - 1]);
        doAnswerQuestion(index);
    }
}
