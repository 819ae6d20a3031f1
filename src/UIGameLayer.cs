/*
 * Main puzzle page. On Awake it registers its buttons, hides the floating move cell, hands three
 * of its methods to GameEvents.uiEvent delegates and starts an endless back-and-forth on the
 * help-tips image. Each Refresh rebuilds the word and answer cells only when the unlocked stage
 * has changed, updates the stage label and hint button, and disables the back button while the
 * guide is active. The hint button spends a free tip when one is left and otherwise asks for a
 * rewarded ad; both paths end in autoMakeIdiomAnswer for the focused cell.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 游戏界面
/// </summary>
public class UIGameLayer : UIPage {
    private Button _btnHelp;
    private Button _btnBackMain;
    private Image _imgTextHelpTips;
    private Image _tipsIcon;
    private Image _imgMoveCell;
    private Text _textMoveCell;
    private Text _freeCount;
    private Text StageText;

    /// <summary>
    /// 当前关卡ID
    /// </summary>
    int _curStageId = 0;

    #region 声明周期

    public UIGameLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None) {
        uiPath = "UIPrefab/UIGameLayer";
        openMode = OpenMode.CloseGameMain;
    }

    public override void Awake(GameObject go) {
        base.Awake(go);
        RegistBtnAndClick("btn_debugHelp", onBtnDebugHelp);
        _btnHelp = RegistBtnAndClick("btn_help", onBtnHelp);
        _btnBackMain = RegistBtnAndClick("btn_backMain", onBtnBackMain);
        _imgTextHelpTips = RegistCompent<Image>("img_text_help_tips");
        _imgMoveCell = RegistCompent<Image>("moveCell");
        _tipsIcon = RegistCompent<Image>("btn_help/icon");
        _freeCount = RegistCompent<Text>("btn_help/Text");
        _textMoveCell = RegistCompent<Text>("moveCell/text");

        StageText = RegistCompent<Text>("head/textStageLevel");
        _imgMoveCell.gameObject.SetActive(false);
        // These delegates are assigned rather than added to, so other code calling through
        // GameEvents.uiEvent reaches the most recently woken UIGameLayer.
        GameEvents.uiEvent.PlayHurtAni = PlayHurtAni;
        GameEvents.uiEvent.initGameCells = initGameCells;
        GameEvents.uiEvent.PlayCellMoveAni = PlayMoveCellAni;

        // Moves the tips image to local x 50 over 0.5 s and back, looping without end; the tween
        // is not kept in a field.
        var helpTipsMove = _imgTextHelpTips.transform.DOLocalMoveX(50, 0.5f);
        helpTipsMove.SetLoops(-1, LoopType.Yoyo);
        helpTipsMove.Play();
    }


    public override void Refresh() {
        base.Refresh();
        initGameCells();
        SetStageText();
        updateHelpBtn();
        // While the guide is active the back button cannot be pressed.
        _btnBackMain.interactable = !Global.gPlayerData.getIsGuide();
         
    }

    public override void Active() {
        base.Active();
    }

    public override void Hide() {
        // The guide popup is closed together with this page.
        PageMgr.ClosePage<UIGuide>();
        base.Hide();
    }
    protected override void onOpened() {
        // Runs after the page has opened and shows UIGuide only when the player data reports the
        // guide active.
        updateGuide();
    }
    #endregion
    public void initGameCells() {
        int curStageLevelId = Global.gPlayerData.iUnlockStage;
        // Example: with cells built for stage 5 and iUnlockStage still 5, nothing is rebuilt;
        // after stage 6 unlocks, both cell sets are built for 6 and 6 is remembered.
        if(_curStageId == curStageLevelId) {
            return;
        }
        GameEvents.uiEvent.initWordCells(curStageLevelId);
        GameEvents.uiEvent.initAnswerCells(curStageLevelId);

        SetStageText();
        _curStageId = curStageLevelId;
    }

    public void resetGameCells() {
        GameEvents.uiEvent.resetWordCells();
        GameEvents.uiEvent.resetAnswerCells();
    }

    public void SetStageText() {
        int stageId = Global.gPlayerData.iUnlockStage;
        StageText.text = "第" + stageId + "关";
    }
    void updateHelpBtn() {
        // With freeTipsNum at 2 the count shows "2" over the tips icon; at 0 or below the count is
        // hidden and the video icon loaded, matching onBtnHelp's switch to an ad.
        bool needAd = Global.gPlayerData.freeTipsNum <= 0;
        _freeCount.text = Global.gPlayerData.freeTipsNum.ToString();
        _freeCount.gameObject.SetActive(!needAd);
        string iconPath = needAd ? "UIAtlas/buttons/cy_video3" : "UIAtlas/buttons/cy_tips";
        _tipsIcon.sprite = Game.ResourceMgr.LoadSprite(iconPath);
        // The image is resized to the sprite just loaded.
        _tipsIcon.SetNativeSize();
    }
    /// <summary>
    /// 播受击动画
    /// </summary>
    /// <param name="d">受击值</param>
    /// <param name="world3dpos">受击值播放位置</param>
    public void PlayHurtAni(float d, Vector3 world3dpos) {
    }
    private void updateGuide() {
        if (Global.gPlayerData.getIsGuide()) {
            PageMgr.ShowPage<UIGuide>();
        }

    }

    /// <summary>
    /// 字块移动动画
    /// </summary>
    private void PlayMoveCellAni(GameObject src, GameObject dst, string word, System.Action cb) {
        // One shared image serves every move, so this call reuses it and resets its rotation and
        // colour.
        SoundMgr.Inst.PlaySound("merge_gun");
        Image moveCell = _imgMoveCell;
        _textMoveCell.text = word;
        moveCell.gameObject.SetActive(true);
        moveCell.rectTransform.localEulerAngles = Vector3.zero;

        // The image is placed on dst and then on src only to read both world positions back in its
        // own anchored space.
        moveCell.transform.position = dst.transform.position;
        Vector2 endPos = moveCell.rectTransform.anchoredPosition;

        moveCell.transform.position = src.transform.position;
        Vector2 startPos = moveCell.rectTransform.anchoredPosition;
        float distance = Vector2.Distance(endPos, startPos);
        // Duration grows with distance so the speed stays fixed: a 600-unit path with a
        // MoveCellSpeed of 1200 takes 0.5 s.
        float duration = distance / GameDefine.MoveCellSpeed;
        // DOTween animates the local copy startPos, and OnUpdate writes it to the image each
        // frame.
        var moveTween = DOTween.To(() => startPos, x => startPos = x, endPos, duration);
        moveCell.color = Color.white;
        moveTween.SetEase(Ease.OutSine).OnUpdate(() => {
            moveCell.rectTransform.anchoredPosition = startPos;
        }).OnComplete(() => {
            moveCell.gameObject.SetActive(false);
            // cb is invoked without a null check, so callers must pass one.
            cb();
        });
    }

    private void onBtnBackMain(string btnName) {
        PageMgr.ClosePage<UIGameLayer>();
        PageMgr.ShowPage<UIMainMenu>();
    }

    private void onBtnHelp(string btnName) {
        // An index of -1 means no cell is focused; the prompt is shown and no tip or ad is used.
        if (GameEvents.uiEvent.getMatrixCurFocusIndex() == -1) {
            UIRoot.CreatePromptText("UIPrefab/titleText", "请选中一个字块！");
            return;
        }
        if (Global.gPlayerData.freeTipsNum > 0) {
            // The tip is spent and the button updated at once, so pressing with one tip left
            // switches the icon to the video one.
            Global.gPlayerData.freeTipsNum--;
            updateHelpBtn();
            GameEvents.uiEvent.autoMakeIdiomAnswer();
        }
        else {
            ThirdPartEventTool.UnitWatchAd("getanswer_video");
            ThirdPartMgr.ShowRewardedAd(PlayComplete);
        }
    }

    /// <summary>
    /// Only a completed ad fills the answer, and freeTipsNum is left unchanged either way.
    /// </summary>
    private void PlayComplete(bool isSuc) {
        Debug.Log("PlayComplete: " + isSuc);
        if (isSuc) {
            GameEvents.uiEvent.autoMakeIdiomAnswer();
            ThirdPartEventTool.UnitWatchAdEnd("getanswer_video");
        }
        else {
            Debug.Log($"自动提示广告播放失败");
        }
    }

    /// <summary>
    /// Same focus check as onBtnHelp, but the answer is filled without spending a tip or showing an
    /// ad.
    /// </summary>
    private void onBtnDebugHelp(string btnName) {
        if (GameEvents.uiEvent.getMatrixCurFocusIndex() == -1) {
            UIRoot.CreatePromptText("UIPrefab/titleText", "请选中一个字块！");
            return;
        }
        GameEvents.uiEvent.autoMakeIdiomAnswer();
    }
}
