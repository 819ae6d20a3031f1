/*
 * Drives the top currency bar, which shows money, earnings per second, diamonds and energy with
 * its recovery countdown. Active subscribes the update handlers to the UI events and Hide removes
 * them, so the two must be called in pairs or handlers run twice. While energy is below its
 * maximum, a repeating one-second timer keyed by this instance calls the countdown update until
 * energy is full. Money changes count up over 0.2 seconds with a punch-scale effect, and gains
 * start a flying icon effect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using Config;

public class UIMoneyGroup : MonoBehaviour
{
    #region 组件

    public Button DebugAddGoldBtn;

    public Button DebugAddDiamondBtn;

    public Text _MoneyText;
    public Text _EarningsText;
    public Image _PhysicStarImg;
    public Text _PhysicText;
    public Text _PhysicCdText;
    public Button _GemBtn;
    public Text _GemText;
    #endregion
    string timerId = string.Empty;
    public GameObject addCoinObj;
    Vector3 moneyTextValue = new Vector3(0.2f, 0.2f, 0.2f);
    /// <summary>
    /// The object is looked up by the "physicbg" child name on first access and cached afterwards.
    /// </summary>
    public GameObject _addCoinObj
    {
        get
        {
            if (addCoinObj == null)
            {
                addCoinObj = transform.Find("physicbg").gameObject;
            }
            return addCoinObj;
        }
    }
    /// <summary>
    /// The last punch tween is kept so that it can be killed before a new one starts and the scale
    /// does not stack.
    /// </summary>
    DG.Tweening.Tweener punchScale;
    /// <summary>
    /// This one list is reused for each effect call: it holds the icon's screen position followed
    /// by the currency type.
    /// </summary>
    List<object> moneyEffectData = new List<object>();

    // Use this for initialization
    void Start()
    {
        Refresh();
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the diamond button is hidden.
            _GemBtn.gameObject.SetActive(value: false);
        }
        UpdateIphoneXAdjust();
    }
    /// <summary>
    /// 激活界面
    /// </summary>
    public void Active()
    {
        registerEvent();
    }
    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        unRegisterEvent();
        if (Global.gPlayerData.physical < GameDefine.MaxEnergyValue)
        {
            TimerMgr.Instance.Destroy(timerId);
        }
    }


    /// <summary>
    /// 注册事件
    /// </summary>
    void registerEvent()
    {
        GameEvents.uiEvent.RefreshOwnMoneyText += UpdateMoneyText;
        GameEvents.uiEvent.RefreshEarningsText += UpdateEarninsRate;
        GameEvents.uiEvent.RefreshDiamondText += UpdateDiamondText;
        GameEvents.uiEvent.RefreshPhysicalText += UpdatePhysicalText;
    }

    void unRegisterEvent()
    {
        GameEvents.uiEvent.RefreshOwnMoneyText -= UpdateMoneyText;
        GameEvents.uiEvent.RefreshEarningsText -= UpdateEarninsRate;
        GameEvents.uiEvent.RefreshDiamondText -= UpdateDiamondText;
        GameEvents.uiEvent.RefreshPhysicalText -= UpdatePhysicalText;
    }

    public void Refresh()
    {
        _MoneyText.text = Global.gPlayerData.nOwnMoney.getShowLabel();
        _GemText.text = Global.gPlayerData.iOwnDiamond.ToString();
        if (PageMgr.allPages["UIMainMenu"] != null)
        {
            UIMainMenu uiMainMenu = PageMgr.allPages["UIMainMenu"] as UIMainMenu;
            UpdateEarninsRate(uiMainMenu.mergeGunMgr.getEarnings());
        }
        // The label set from setPhysicalNum is rewritten by UpdatePhysicalText on the next line.
        _PhysicText.text = Global.gPlayerData.setPhysicalNum() + string.Empty;
        UpdatePhysicalText();
        updateEnergyCdTime();
    }
    void UpdateIphoneXAdjust()
    {
        if (CSUtils.IsIphoneXFamily())
        {
            // On iPhone X family screens the bar is lowered by 64 units on an XR and by 44 on the
            // others.
            float y = CSUtils.IsIphoneXR() ? 64 : 44;
            Vector3 pos = this.transform.localPosition;
            this.transform.localPosition = new Vector3(pos.x, pos.y - y, pos.z);
        }
    }

    /// <summary>
    /// 刷新货币UI
    /// </summary>
    void UpdateMoneyText(MoneyData oldMoneyData, MoneyData changeMoneyData, bool isPlayAnim)
    {
        float ratio = 0f;
        float to = 1.0f;
        float duration = 0.2f;

        MoneyData curMoneyData = 0;

        // The ratio runs from 0 to 1, and each frame shows old plus change times ratio. For
        // example, old 100 and change 50 show 120 at ratio 0.4.
        var tweener = DOTween.To(
            () => ratio,
            x => ratio = x,
            to,
            duration
        );
        tweener.OnUpdate(() =>
        {
            curMoneyData = oldMoneyData + changeMoneyData * ratio;
            _MoneyText.text = curMoneyData.getShowLabel();
        });

        tweener.OnComplete(() =>
        {
            // At the end the label is set to the player's stored money, so the final text matches
            // the saved value whatever the last tween frame showed.
            _MoneyText.text = Global.gPlayerData.nOwnMoney.getShowLabel();
        });
        if (punchScale != null)
        {
            punchScale.Kill(false);
            _MoneyText.transform.localScale = Vector3.one;
        }
        punchScale = _MoneyText.transform.DOPunchScale(moneyTextValue, duration, 10, 1).OnComplete(() => {
            _MoneyText.transform.localScale = Vector3.one;
        });

        // The flying effect runs only for a gain when isPlayAnim is set, and only if the gold icon
        // exists at that full hierarchy path.
        if (!changeMoneyData.isnegative && isPlayAnim)
        {
            GameObject goldIcon = GameObject.Find("UIMainMenu_new(Clone)/UIMoneyGroup(Clone)/moneybg/img_gold_icon");
            if (goldIcon != null)
            {
                moneyEffectData.Clear();
                moneyEffectData.Add((Vector2)goldIcon.transform.position);
                moneyEffectData.Add(MoneyType.Money);
                PageMgr.ShowPage<UIMoneyEffect>(moneyEffectData);
            }
        }
    }
    void UpdateEarninsRate(string str)
    {
        _EarningsText.text = str + "/s";
    }
    void UpdateCoinText(string coinCount)
    {
        _PhysicText.text = coinCount;
    }
    /// <summary>
    /// 刷新钻石的UI
    /// </summary>
    void UpdateDiamondText(string gemCount)
    {
        // The current label is parsed and compared with the new count, so the effect plays only on
        // an increase, such as "50" becoming "80".
        if (System.Convert.ToInt64(_GemText.text) < System.Convert.ToInt64(gemCount))
        {
            GameObject diamondIcon = GameObject.Find("UIMainMenu_new(Clone)/UIMoneyGroup(Clone)/gembg/Image");
            if (diamondIcon != null)
            {
                moneyEffectData.Clear();
                moneyEffectData.Add((Vector2)diamondIcon.transform.position);
                moneyEffectData.Add(MoneyType.Diamond);
                PageMgr.ShowPage<UIMoneyEffect>(moneyEffectData);
            }
        }
        _GemText.text = gemCount;
    }

    private void UpdatePhysicalText()
    {
        _PhysicText.text = string.Empty + Global.gPlayerData.physical;
        if (Global.gPlayerData.physical < GameDefine.MaxEnergyValue)
        {
            // The timer id includes the instance id, so each bar has its own timer that Hide and
            // updateEnergyCdTime can destroy.
            timerId = "MoneyGroupRecoverEnergy" + this.GetInstanceID();
            TimerMgr.Instance.AddTimerRepeat(timerId, 1.0f, updateEnergyCdTime);
        }
    }

    private void updateEnergyCdTime()
    {
        // isFull is read before physicalUpdate runs, so it reflects the energy at the start of
        // this tick.
        var isFull = Global.gPlayerData.physical >= GameDefine.MaxEnergyValue;
        // The value returned here is shown as a minutes-and-seconds countdown.
        var curLeavingTime = Global.gPlayerData.physicalUpdate();
        _PhysicCdText.gameObject.SetActive(!isFull);
        _PhysicCdText.text = CSUtils.ChageSecondsToMinutes(curLeavingTime);
        _PhysicText.text = string.Empty + Global.gPlayerData.physical;
        if (isFull)
        {
            TimerMgr.Instance.Destroy(timerId);
        }
    }
    /// <summary>
    /// 添加货币按钮点击
    /// </summary>
    public void onAddMoneyBtnClick()
    {
    }

    /// <summary>
    /// 增加钻石按钮点击
    /// </summary>
    public void onAddGemBtnClick()
    {
        if (Application.platform == RuntimePlatform.Android || !GameDefine.EnableDiamondShop)
        {
            // The prompt says there are not enough diamonds; it is shown on Android or when the
            // diamond shop is disabled.
            UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
        }
        else
        {
            PageMgr.ShowPage<UIDiamondShop>();
        }
    }

    public void onBtnDebugAddGold()
    {
        // The current money total is passed as the amount.
        Global.gPlayerData.ChangeMoney2(Global.gPlayerData.nOwnMoney);
    }

    public void onBtnDebugAddDiamond()
    {
        Global.gPlayerData.ChangeDiamond(10000);
    }

}
