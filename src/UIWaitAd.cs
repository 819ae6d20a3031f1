/*
 * Wait page whose static isWaitLoadingAd follows it: Active sets it, Hide clears it, and
 * HideAndShowText hides the page and then shows a prompt.
 */
using UnityEngine;

/// <summary>
/// 等激励视频加载的界面: 全屏遮挡加一行等待文字。显示期间 isWaitLoadingAd 为 true，
/// ThirdPartAds 据此不再重复请求广告。
/// </summary>
public class UIWaitAd : UIPage
{
    /// <summary>
    /// Static, so other code can read it without a page instance.
    /// </summary>
    public static bool isWaitLoadingAd = false;

    public UIWaitAd() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIWaitAd";
    }

    public override void Active()
    {
        base.Active();
        isWaitLoadingAd = true;
    }

    public override void Hide()
    {
        isWaitLoadingAd = false;
        base.Hide();
    }

    /// <summary>
    /// 等待超时: 关掉等待界面，飘字提示广告还没准备好
    /// </summary>
    public void HideAndShowText()
    {
        Hide();
        UIRoot.CreatePromptText("UIPrefab/titleText", "广告还没准备好，请稍后再试");
    }
}
