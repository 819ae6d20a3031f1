/*
 * Runs the marriage screen, which offers three masked brides, each with a bouncing finger hint.
 * Tapping a mask reveals a random wife in that slot and opens the result page with her data. The
 * remove button instead reveals an ugly wife in a random slot that is still masked. The two
 * temporary lists track the slots still masked. They are refilled on every Refresh and whenever
 * the result page fires the reselect event hooked up in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Config;
using DG.Tweening;

public class UIMarryLayer : UIPage
{
    private List<Image> _maskWifeArray = null;
    private List<Image> _tipFingers = null;
    private List<Image> _unmaskWifeArray = null;

    private List<Image> _tmpMaskWifes = null;
    private List<Image> _tmpUnMaskWifes = null;

    /// <summary>
    /// Assigning uiPath here sets which prefab the page loads.
    /// </summary>
    public UIMarryLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIMarryLayer";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        // MarryUtils is initialised before any wife can be drawn from it.
        MarryUtils.init();
        this.registerCompents();
        this.initFingerActions();
        // The result page calls this hook to reset the slots without closing this page.
        GameEvents.uiEvent.reselectWife = this.reselectWife;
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

    // ==========================================
    // functions
    // ==========================================
    private void registerCompents()
    {
        _maskWifeArray = new List<Image>();
        _tipFingers = new List<Image>();
        _unmaskWifeArray = new List<Image>();
        _tmpMaskWifes = new List<Image>();
        _tmpUnMaskWifes = new List<Image>();

        this.RegistBtnAndClick("btn_close", onBtnClose);
        this.RegistBtnAndClick("img_bottom_bg/btn_remove_one_ugly", onBtnRemoveOneUglyWife);

        // Slot i ties together the mask button, finger and revealed image found by the same
        // number, so index i means the same slot in all three lists.
        for (int i=0;i<3; i++)
        {
            this.RegistBtnAndClick("node_wife/mask_wife/btn_bride_"+i, onClickMaskWife);
            this._maskWifeArray.Add(this.RegistCompent<Image>("node_wife/mask_wife/btn_bride_" + i));
            this._tipFingers.Add(this.RegistCompent<Image>("node_wife/mask_wife/img_finger_" + i));
            this._unmaskWifeArray.Add(this.RegistCompent<Image>("node_wife/unmask_wife/img_wife_" + i));
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        resetMaskAndUnMaskWifes();
    }

    public void reselectWife()
    {
        resetMaskAndUnMaskWifes();
    }

    private void updateShareAndAdButtons()
    {
    }

    private void resetMaskAndUnMaskWifes()
    {
        // The temporary lists are rebuilt from the full arrays, so every slot counts as masked
        // again after a reset.
        this._tmpMaskWifes.Clear();
        this._tmpUnMaskWifes.Clear();

        this._maskWifeArray.ForEach((i) => {
            this._tmpMaskWifes.Add(i);
        });
        this._unmaskWifeArray.ForEach((i) => {
            this._tmpUnMaskWifes.Add(i);
        });
        
        foreach (var item in this._maskWifeArray)
        {
            item.gameObject.SetActive(true);
        }
        foreach (var item in this._unmaskWifeArray)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in this._tipFingers)
        {
            item.gameObject.SetActive(true);
        }
    }

    private void initFingerActions()
    {
        // The finger tweens are started once in Awake and loop for the life of the page, so
        // Refresh only toggles the fingers' visibility.
        for (var i = 0; i < this._tipFingers.Count; i++)
        {
            var finger = this._tipFingers[i];
            // A random delay between 0 and 1 second keeps the three fingers from bouncing in step.
            var delay = (float)CSUtils.randomFloat(0, 1);
            this.doFingerMoveAction(finger,delay);
        }
    }

    private void doFingerMoveAction(Image finger,float delay = 0)
    {
        if (finger != null)
        {
            var orignPos = finger.rectTransform.anchoredPosition;
            // The finger first moves up 30; its tween target is then 50 below that. With a start y
            // of 0 it jumps to 30 and swings between 30 and -20.
            orignPos.y += 30;
            finger.rectTransform.anchoredPosition = orignPos;
            // The tween animates the local copy orignPos, not the transform, and the OnUpdate
            // callback below writes each frame's value to the finger.
            var tweener = DOTween.To(
                () => orignPos,
                x => orignPos = x,
                new Vector2(orignPos.x, orignPos.y - 50),
                0.5f
            ).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo).SetDelay(delay);

            tweener.OnUpdate(()=> {
                finger.rectTransform.anchoredPosition = orignPos;
            });
        }
    }

    private bool checkIfNeedToPassUglyWife()
    {
        // With one or no masked slot left, no slot is given up, so the last mask always stays for
        // the player to pick.
        if (this._tmpMaskWifes.Count <= 1)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "没有丑妻了！");
            return false;
        }
        return true;
    }

    private void enableAllButtons(bool enable)
    {
        
    }

    private void doPassOneUglyWife()
    {
        var tmpMaskWifes = this._tmpMaskWifes;
        // The random index is taken from the temporary list, so only slots still masked can be
        // picked, and IndexOf maps it back to the slot's fixed position.
        var randomIndex = CSUtils.randomInt(0, tmpMaskWifes.Count - 1);
        var randomMask = tmpMaskWifes[randomIndex];
        var index = this._maskWifeArray.IndexOf(randomMask);

        // Both temporary lists drop the same position because they were filled in the same slot
        // order.
        this._tmpMaskWifes.RemoveAt(randomIndex);
        this._tmpUnMaskWifes.RemoveAt(randomIndex);

        var wife = MarryUtils.getRandomWife(WifeType.Ugly);
        _showUnMaskOneWife(wife, index, () =>
        {
            this.enableAllButtons(true);
        });
        this.enableAllButtons(false);
        this.updateShareAndAdButtons();
    }

    private void _showUnMaskOneWife(wifeCell wife , int index ,Action callback)
    {
        var mask = this._maskWifeArray[index];
        var unMask = this._unmaskWifeArray[index];

        // Revealing a slot hides its finger and mask and shows the revealed image in its place.
        this._tipFingers[index].gameObject.SetActive(false);
        mask.gameObject.SetActive(false);
        unMask.gameObject.SetActive(true);
        var url = "UIAtlas/woman/" + wife.img;
        // The sprite path is the woman atlas folder plus the wife's image name, and SetNativeSize
        // resizes the image to fit that sprite.
        unMask.sprite = Game.ResourceMgr.LoadSprite(url);
        unMask.SetNativeSize();

        // The callback runs at once, before this method returns.
        if (callback != null)
        {
            callback();
        }
    }

    private void getOneRandomWife(int index, Action<wifeCell> callback)
    {
        // 获得另外一个不是丑妻的美女
        // 前期丑妻很少，后期丑陋很多是
        var lowThreshold = 0.5f;
        List<Image> tmpUnMaskWifes = this._tmpUnMaskWifes;
        // The threshold depends on how many slots are still masked: 0.5 for three, 0.25 for two
        // and 0 for one, so the LowWife pool becomes more likely as ugly wives are removed.
        if (tmpUnMaskWifes.Count == 2)
        {
            lowThreshold = 0.25f;
        }
        else if (tmpUnMaskWifes.Count == 1)
        {
            lowThreshold = 0;
        }
        var ran = (float)CSUtils.randomFloat(0d, 1d);
        // For example, a roll of 0.3 gives HighWife when three slots are masked but LowWife when
        // only two are.
        var includeLowType = ran >= lowThreshold;
        var curWifeType = includeLowType ? WifeType.LowWife : WifeType.HighWife;

        var wife = MarryUtils.getRandomWife(curWifeType);

        _showUnMaskOneWife(wife, index,()=> 
        {
            this.enableAllButtons(true);
            if (callback != null)
            {
                callback(wife);
            }
        });
        this.enableAllButtons(false);        
    }

    // ==========================================
    // buttons actions
    // ==========================================
    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIMarryLayer>();
        PageMgr.ShowPage<UIMainMenu>();
    }

    private void onBtnRemoveOneUglyWife(string btnName)
    {
        if(this.checkIfNeedToPassUglyWife())
        {
            this.doPassOneUglyWife();
        }
    }

    private void onClickMaskWife(string btnName)
    {
        // The slot number is the text after the last underscore of the button name, so
        // "btn_bride_2" gives slot 2.
        var arr = btnName.Split('_');
        var index = int.Parse(arr[arr.Length - 1]);
        this.getOneRandomWife(index, (wife) => {
            PageMgr.ShowPage<UIMarryResult>(wife);
        });
    }
    
}
