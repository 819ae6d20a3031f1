/*
 * A result page shown after a judge answer, with a boxed bool in m_data saying whether the answer
 * was right. A right answer shows reward buttons that add 1 or 2 physical, refresh the physical
 * text, and close both judge pages. A wrong answer offers closing both pages, or a retry that
 * closes only this page and asks UIJudgeLayer for a new case through its registered delegate.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIJudgeResult : UIPage
{
    public UIJudgeResult() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIJudgeResult";
    }
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        registerCompents();
    }
    
    Image imgTextWin;
    Image imgTextLose;
    GameObject nodeWinBtns;
    GameObject nodeLoseBtns;
    void registerCompents() {
        nodeWinBtns = transform.Find("success_btns").gameObject;
        nodeLoseBtns = transform.Find("failed_btns").gameObject;
        imgTextWin = this.RegistCompent<Image>("img_text_win");
        imgTextLose = this.RegistCompent<Image>("img_text_lose");

        RegistBtnAndClick("success_btns/btn_get_reward", OnBtnGetReward);
        RegistBtnAndClick("success_btns/btn_double_reward", OnBtnGetDoubleReward);
        RegistBtnAndClick("failed_btns/btn_fail", OnBtnClose);
        RegistBtnAndClick("failed_btns/btn_fail_ad", OnBtnReJudge);
    }

    public override void Active()
    {
        base.Active();

    }

    public override void Refresh()
    {
        base.Refresh();
        updateJudgeInfo();
    }

    private void updateJudgeInfo()
    {
        // m_data must be a boxed bool, as sent by UIJudgeLayer.doAnswerQuestion; anything else
        // makes this cast throw.
        bool visible = (bool)m_data;
        nodeWinBtns.SetActive(visible);
        nodeLoseBtns.SetActive(visible == false);
        imgTextWin.gameObject.SetActive(visible);
        imgTextLose.gameObject.SetActive(visible == false);
    }

    void doAcceptReward(bool isDouble = false) {
        int num = isDouble ? 2 : 1; 
        Global.gPlayerData.addPhysical(num, false);
        GameEvents.uiEvent.RefreshPhysicalText();
        PageMgr.ClosePage<UIJudgeLayer>();
        PageMgr.ClosePage<UIJudgeResult>();
    }
    private void OnBtnGetReward(string btnName)
    {
        doAcceptReward();
    }
    private void OnBtnGetDoubleReward(string btnName)
    {
        doAcceptReward(true);
    }
    private void OnBtnReJudge(string btnName)
    {
        PageMgr.ClosePage<UIJudgeResult>();
        // UIJudgeLayer stays open underneath and rebuilds its question in place.
        GameEvents.uiEvent.updateJudgeQuestion();
    }
    private void OnBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIJudgeResult>();
        PageMgr.ClosePage<UIJudgeLayer>();
    }
}
