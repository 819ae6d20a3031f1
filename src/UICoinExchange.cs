/*
 * Exchanges in-game money for coins at a fixed 10000 money per coin. The input field holds the
 * coin count; the min, max, minus and plus buttons rewrite its text, and every change runs
 * OnInputFieldChanged, which shows the cost and enables Exchange only when the player can afford
 * it. Exchange re-parses the text, checks the balance again, moves money into coins, raises the
 * refresh events with the old balance and a negative change, and saves the player data.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UICoinExchange : UIPage
{
    public int mCurExchangeCount = 1;  //点击的次数
    public const int CostMoney = 10000;
    Button _CloseBtn;
    Button _MinBtn;
    Button _MaxBtn;
    Button _SubtractBtn;
    Button _PlusBtn;
    InputField _InputField;
    Text _CurCostMoneyText;
    Button _ExchangeBtn;
    public UICoinExchange() :
         base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UICoinExchange";
        topmode = UITopMode.AddTop;
        openMode = OpenMode.CloseGameMain;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    void registerCompents()
    {
        _CloseBtn = RegistBtnAndClick("Image/CloseBtn", OnBtnClose);
        _MinBtn = RegistBtnAndClick("Image/CenterNumBox/minBtn", OnMinBtnClick);
        _MaxBtn = RegistBtnAndClick("Image/CenterNumBox/maxBtn", OnMaxBtnClick);
        _SubtractBtn = RegistBtnAndClick("Image/CenterNumBox/subtractBtn", OnSubtractBtnClick);
        _PlusBtn = RegistBtnAndClick("Image/CenterNumBox/plusBtn", OnPlusBtnClick);
        _InputField = RegistCompent<InputField>("Image/CenterNumBox/InputField");
        _InputField.onValueChanged.AddListener(OnInputFieldChanged);
        _CurCostMoneyText = RegistCompent<Text>("Image/CurCostMoneyText");
        _ExchangeBtn = RegistBtnAndClick("Image/ExchangeBtn", OnExchangeBtnClick);
        // This runs once so the cost label and button state match the field's starting text.
        OnInputFieldChanged(_InputField.text);
    }
    void OnBtnClose(String obj)
    {
        PageMgr.ClosePage<UICoinExchange>();
    }

    void OnMinBtnClick(String obj)
    {
        _InputField.text = "1";
    }

    void OnMaxBtnClick(String obj)
    {
        // The max is the owned money divided by the cost in MoneyData, written into the field as
        // its Value text.
        var canExchangeCoinCount = Global.gPlayerData.nOwnMoney / (MoneyData)CostMoney;
        _InputField.text = canExchangeCoinCount.Value;
    }

    void OnSubtractBtnClick(String obj)
    {
        // Unparsable text counts as 0, as in OnInputFieldChanged.
        int.TryParse(_InputField.text, out var curInputCount);
        if (curInputCount <= 0)
        {
            return;
        }
        curInputCount -= 1;
        _InputField.text = curInputCount.ToString();
    }

    void OnPlusBtnClick(String obj)
    {
        int.TryParse(_InputField.text, out var curInputCount);
        // There is no upper bound here; OnInputFieldChanged disables Exchange once the count costs
        // more than the player owns.
        curInputCount += 1;
        _InputField.text = curInputCount.ToString();
    }

    void OnExchangeBtnClick(String obj)
    {
        int.TryParse(_InputField.text, out var curInputCount);
        // MoneyData math, so a large count does not overflow.
        var curCostMoneyCount = (MoneyData)curInputCount * CostMoney;
        // Zero, negative or unparsable counts do nothing.
        if (curInputCount > 0)
        {
            // The balance is checked again here, since it may have changed after the field was
            // last validated.
            if (curCostMoneyCount > Global.gPlayerData.nOwnMoney)
            {
                return;
            }
            Global.gPlayerData.iOwnCoin += curInputCount;
            var oldMoney = Global.gPlayerData.nOwnMoney;
            Global.gPlayerData.nOwnMoney -= curCostMoneyCount;
            // The negative change is built by putting "-" before the cost text, so a cost of 30000
            // gives "-30000".
            var subMoney = (MoneyData)("-" + curCostMoneyCount.Value);
            GameEvents.uiEvent.RefreshOwnMoneyText.Invoke(oldMoney, subMoney, true);
            GameEvents.uiEvent.RefreshOwnCoinText.Invoke(Global.gPlayerData.iOwnCoin.ToString());
            // Only RefreshCoinShop is checked for null; the other two events are invoked directly.
            if (GameEvents.uiEvent.RefreshCoinShop != null)
            {
                GameEvents.uiEvent.RefreshCoinShop.Invoke();
            }
            Global.gPlayerData.SaveData();
            SoundMgr.Inst.PlaySound("ui_get_reward");
        }
    }

    void OnInputFieldChanged(string str)
    {
        int curInputCount;
        if (!int.TryParse(str, out curInputCount))
        {
            curInputCount = 0;
        }
        // Negative input such as "-3" is replaced with "0".
        if (curInputCount < 0)
        {
            // Setting the text runs this handler again with "0", which fills in the cost.
            _InputField.text = "0";
            return;
        }
        var curCostMoneyCount = (MoneyData)curInputCount * CostMoney;
        if (curCostMoneyCount > Global.gPlayerData.nOwnMoney)
        {
            _ExchangeBtn.interactable = false;
        }
        else
        {
            _ExchangeBtn.interactable = true;
        }
        // The cost label updates even when the cost is too high to pay.
        _CurCostMoneyText.text = curCostMoneyCount.getShowLabel();
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }


}
