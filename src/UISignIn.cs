/*
 * Runs a seven-day daily sign-in page. The seven SignInItem rows are set up once in Awake. Each
 * time the page opens, CheckState compares the stored yyyyMMdd date with today to enable or
 * disable the claim and ad buttons, and picks the config row for the next day. Claiming, either
 * directly or through a rewarded ad for double the amount, advances signInDays, stores today's
 * date, redraws the rows and closes the page half a second later.
 */
using Config;
using Game;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISignIn : UIPage
{
    /// <summary>
    /// Set by CheckState; false once the stored date equals today.
    /// </summary>
    private bool canSignIn;
    private List<SignInItem> items = new List<SignInItem>();
    /// <summary>
    /// Config row for the day about to be claimed. It is assigned only when canSignIn is true, and
    /// both claim paths read it.
    /// </summary>
    private daysLoginCell curDayData;

    private Button signInButton;
    private Button doubleButton;
    private Text SignInText;

    #region 经典UI框架自带函数

    public UISignIn() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UISignIn";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    #endregion 经典UI框架自带函数

    #region 经典UI框架自带函数

    public override void Active()
    {
        base.Active();
        // The state is checked again each time the page appears, so the buttons follow the current
        // date.
        RefreshUI();
    }

    public override void Hide()
    {
        base.Hide();
    }

    #endregion 经典UI框架自带函数

    #region 注册控件

    private void registerCompents()
    {
        SignInText = RegistCompent<Text>("baseNode/bottom_btns/signInButton/txt");
        RegistBtnAndClick("baseNode/closebutton", OnCloseClick);
        signInButton = RegistBtnAndClick("baseNode/bottom_btns/signInButton", OnSigninClick);
        doubleButton = RegistBtnAndClick("baseNode/bottom_btns/doubleButton", OnVideoClick);
        //添加
        for (int i = 1; i <= 7; i++)
        {
            // Rows are looked up by day 1 to 7, matching the prefab children Item1 to Item7. The
            // list order matters because RefreshUI indexes items[i - 1].
            SignInItem item = AddCompentInChildren<SignInItem>(string.Format("baseNode/panel/Item{0}", i));
            item.Init(Config.daysLoginConfig.getInstace().getCell(i));
            items.Add(item);
        }
    }

    private void OnSigninClick(string obj)
    {
        // Data is updated before the reward is read, yet curDayData still holds the row CheckState
        // chose. That is because the CheckState inside RefreshUI now sees today as signed in and
        // leaves curDayData alone, while also disabling both buttons.
        updateSignInData();

        if (curDayData.type == 1)
        {
        }
        else if (curDayData.type == 2)
        {
            Global.gPlayerData.ChangeDiamond(curDayData.reward);
        }
        else
        {
            Global.gPlayerData.ChangeDiamond(curDayData.reward);
        }

        SoundMgr.Inst.PlaySound("ui_get_reward");

        // The page closes after a 0.5 s delay, run as a coroutine on the button component.
        signInButton.StartCoroutine(delayClose());
    }

    private IEnumerator delayClose()
    {
        yield return new WaitForSeconds(0.5f);
        PageMgr.ClosePage<UISignIn>();
    }

    private void OnVideoClick(string obj)
    {
        ThirdPartEventTool.UnitWatchAd("login_video");
        // The reward is granted only in the callback, and only when the ad reports success.
        ThirdPartMgr.ShowRewardedAd(RewardResut);
    }

    private void RewardResut(bool isSuccess)
    {
        if (isSuccess)
        {
            ThirdPartEventTool.UnitWatchAdEnd("login_video");
            updateSignInData();

            if (curDayData.type == 1)
            {
            }
            else if (curDayData.type == 2)
            {
                // The ad path grants twice the configured reward.
                Global.gPlayerData.ChangeDiamond(curDayData.reward * 2);
            }
            else
            {
                Global.gPlayerData.ChangeDiamond(curDayData.reward * 2);
            }

            SoundMgr.Inst.PlaySound("ui_get_reward");

            doubleButton.StartCoroutine(delayClose());
        }
        else
        {
            Debug.Log("观看免费领取加速视频失败");
        }
    }

    private void OnCloseClick(string obj)
    {
        PageMgr.ClosePage<UISignIn>();
    }

    #endregion 注册控件

    #region 初始化

    private void RefreshUI()
    {
        CheckState();
        for (int i = 1; i <= 7; i++)
        {
            items[i - 1].Refresh(canSignIn);
        }
    }

    #endregion 初始化

    #region 数据更新

    private void updateSignInData()
    {
        Global.gPlayerData.signInDays += 1;
        // The whole date is stored as yyyyMMdd, e.g. 20261214.
        Global.gPlayerData.signInTimeDay = Today();
        RefreshUI();
    }

    #endregion 数据更新

    #region 检查
    /// <summary>
    /// 更新签到状态
    /// </summary>
    private void CheckState()
    {
        // Any stored date other than today allows a claim, whether the last claim was yesterday or
        // several days ago.
        canSignIn = IsSameDay() ? false : true;

        if (canSignIn)
        {
            // After the day 7 claim, signInDays is 8, so the next claim wraps back to the day 1
            // row.
            if (Global.gPlayerData.signInDays > 7)
            {
                Global.gPlayerData.signInDays = 1;
            }

            curDayData = Config.daysLoginConfig.getInstace().getCell(Global.gPlayerData.signInDays);
            Global.SetText(SignInText, "领取");
        }
        else
        {
            Global.SetText(SignInText, "已签到");
        }

        signInButton.interactable = canSignIn;
        doubleButton.interactable = canSignIn;

        // Invoked without a null check, so a listener must already be attached.
        GameEvents.uiEvent.RefreshLoginDot();
    }

    /// <summary>
    /// 今天的日期 yyyyMMdd，签到时间按这个存
    /// </summary>
    private static int Today()
    {
        DateTime now = DateTime.Now;
        return now.Year * 10000 + now.Month * 100 + now.Day;
    }

    /// <summary>
    /// Returns true when the stored date (yyyyMMdd) is today's. A stored 0 means the player
    /// never signed in.
    /// </summary>
    public static bool IsSameDay()
    {
        if (Global.gPlayerData.signInTimeDay == 0)
        {
            return false;
        }

        if (Global.gPlayerData.signInTimeDay == Today())
        {
            return true;
        }

        return false;
    }
    #endregion 检查
}
