/*
 * Shows a fill bar while "gameScene" loads asynchronously, and starts that load as soon as the
 * page is awakened. When loading ends, the page closes and its GameObject is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
public class UILoading : UIPage
{

    private Image sliderImg;
    private float curFillAmount;
    public UILoading() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UILoading";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        sliderImg = RegistCompent<Image>("sliderImg");
        SceneMgr.Inst.LoadSceneAsync("gameScene", OnLoadingEnd, OnLoading);

    }

    private void OnLoadingEnd() {
        PageMgr.ClosePage<UILoading>();
        Object.Destroy(transform.gameObject);



    }
    private void OnLoading(float progress) {
        // Taking the maximum keeps the bar from moving backward, so a report of 0.6 followed by
        // 0.5 leaves it at 0.6.
        curFillAmount = Mathf.Max(curFillAmount, progress);
        sliderImg.fillAmount = curFillAmount;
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
