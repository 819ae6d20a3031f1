/*
 * Drives a three-reel slot machine page. Awake caches the three reel content nodes and their
 * shared start position, and fills the prize list from the slot config. Refresh shows one random
 * symbol on every reel and chooses which play button to show. A play is paid for either by a
 * rewarded ad or with slot money. doGetLotteryOnce picks the result first, builds reel strips
 * whose last symbol is the result, tweens the reels, and when the last reel finishes it grants the
 * prize and re-enables the buttons.
 */
using DG.Tweening;
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Config;
using UnityEngine.EventSystems;

public class UISlotLayer : UIPage
{
    private Button _btnAdSlot;
    private Button _btnCoinSlot;
    private Text _textCoinNum;
    private Image _imgDialog;
    private Transform _tipsLayout;

    /// <summary>
    /// Content nodes of the three reels. Each tween moves one of these upward to scroll its stacked
    /// symbols.
    /// </summary>
    private Transform[] _slotItemBgs;
    /// <summary>
    /// Taken from reel 0 and reused for all three reels, so the reels must share the same local
    /// position inside their masks.
    /// </summary>
    private Vector3 _originPos;

    #region 经典UI框架自带函数

    public UISlotLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UISlotLayer";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
        initBonusDesc();
    }

    #endregion 经典UI框架自带函数

    #region 注册控件

    private void registerCompents()
    {
        _slotItemBgs = new Transform[3];
        RegistBtnAndClick("btn_close", onBtnClose);
        _btnAdSlot = RegistBtnAndClick("buttons/btn_ad_slot", onBtnGetFreeSlot);
        _btnCoinSlot = RegistBtnAndClick("buttons/btn_coin_slot", onBtnGetCoinSlot);
        _textCoinNum = RegistCompent<Text>("buttons/btn_coin_slot/text_coin_num");
        _imgDialog = RegistCompent<Image>("img_dialog");
        _tipsLayout = _imgDialog.transform.Find("node_layout").transform;
        // Reel masks are named img_mask0 to img_mask2. The array size of 3 fixes the reel count
        // used by every loop below.
        for (int i = 0; i < 3; i++)
        {
            Image mask = RegistCompent<Image>("img_slot_bg/img_mask" + i);
            _slotItemBgs[i] = mask.transform.Find("node_content");
        }
        _originPos = _slotItemBgs[0].localPosition;
    }

    #endregion 注册控件

    #region 自定义函数

    public override void Refresh()
    {
        base.Refresh();

        updateReadyBonusIcon();
        updateShareAndAdButtons();
        updateSlotCoinNum();
    }

    #endregion 自定义函数

    #region 经典UI框架自带函数

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

    #endregion 经典UI框架自带函数

    #region 自定义函数

    private void updateSlotCoinNum()
    {
        _textCoinNum.text = Global.gPlayerData.slotMoney.ToString();
    }

    public void updateShareAndAdButtons()
    {
        // With enough slot money only the coin button is shown, and otherwise only the ad button,
        // so exactly one play option is visible.
        bool isEnough = Global.gPlayerData.slotMoney >= GameDefine.SlotCost;
        _btnAdSlot.gameObject.SetActive(!isEnough);
        _btnCoinSlot.gameObject.SetActive(isEnough);
    }

    /// <summary>
    /// 初始化老虎机文本
    /// </summary>
    public void initBonusDesc()
    {
        slotConfig mConfig = slotConfig.getInstace();
        // Config keys are the strings "100" upward, one per row; with 12 rows, keys 100 to 111 are
        // read.
        for (int i = 100; i < 100 + mConfig.RowNum; i++)
        {
            string key = string.Format("{0:D}", i);
            slotCell cell = mConfig.getCell(key);
            // Rows of type -1 are the no-win results and get no prize tip. Missing keys are
            // skipped as well.
            if (cell != null && cell.type != -1)
            {
                SlotBonusTipsItem obj = ResourceMgr.CreateSlotBonusTipsItem();
                obj.transform.SetParent(_tipsLayout);
                obj.transform.localScale = Vector3.one;
                obj.Init(cell);
            }
        }
    }

    /// <summary>
    /// 刷新奖励显示
    /// </summary>
    private void updateReadyBonusIcon()
    {
        // One sprite is chosen and shown on all three reels. Each reel is reset to the start
        // position so the next spin starts from the same place.
        Sprite frame = SlotUtils.getRandomSlotSpriteFrame();
        foreach (Transform item in _slotItemBgs)
        {
            CSUtils.ClearAllChild(item);
            item.localPosition = _originPos;
            GameObject obj = new GameObject();
            obj.transform.SetParent(item);

            Image img = obj.AddComponent<Image>();
            img.preserveAspect = true;
            img.sprite = frame;
            img.SetNativeSize();
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 获取结果
    /// </summary>
    /// <returns></returns>
    private slotCell getRandomSlotResultItem()
    {
        slotCell nextItem = null;
        // The player's first play draws from getRandomValidSlotItem. After two type -1 results in
        // a row, the next draw also uses it and the counter is reset.
        if (Global.gPlayerData.slotNum == 0)
        {
            nextItem = SlotUtils.getRandomValidSlotItem();
        }
        else
        {
            if (SlotUtils.continueSlotEmptyNum >= 2)
            {
                nextItem = SlotUtils.getRandomValidSlotItem();
                SlotUtils.continueSlotEmptyNum = 0;
            }
            else
            {
                nextItem = SlotUtils.getRandomItem();
                if (nextItem.type == -1)
                {
                    SlotUtils.continueSlotEmptyNum++;
                }
                else
                {
                    SlotUtils.continueSlotEmptyNum = 0;
                }
            }
        }
        // Incremented after the choice, so only the first play takes the slotNum == 0 branch.
        Global.gPlayerData.slotNum++;
        return nextItem;
    }

    #region 老虎机动画
    /// <summary>
    /// 展示老虎机动画
    /// </summary>
    private void showLotteryAction(slotCell slotItem, Action callback)
    {
        // Each reel gets SlotActItemNum - 1 random filler images, then one result image, so the
        // result is always the last child.
        int num = GameDefine.SlotActItemNum;
        foreach (var item in _slotItemBgs)
        {
            CSUtils.ClearAllChild(item);
            item.localPosition = _originPos;
            for (int i = 0; i < num - 1; i++)
            {
                GameObject obj = new GameObject();
                obj.transform.SetParent(item);

                Image img = obj.AddComponent<Image>();
                img.preserveAspect = true;
                img.sprite = SlotUtils.getRandValidSlotSpriteFrames(1)[0];
                img.SetNativeSize();
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
            }
        }

        List<Sprite> frames = null;
        // A miss shows three separately drawn symbols; a win shows the prize's symbol on all three
        // reels.
        if (slotItem.type == -1)
        {
            frames = SlotUtils.getRandValidSlotSpriteFrames(3);
        }
        else
        {
            frames = new List<Sprite>();
            Sprite frame = SlotUtils.getSlotSpriteFrame(slotItem);
            for (int i = 0; i < 3; i++)
            {
                frames.Add(frame);
            }
        }
        for (int i = 0; i < _slotItemBgs.Length; ++i)
        {
            Transform item = _slotItemBgs[i];
            GameObject obj = new GameObject();
            obj.transform.SetParent(item);

            Image img = obj.AddComponent<Image>();
            img.preserveAspect = true;
            img.sprite = frames[i];
            img.SetNativeSize();
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }

        for (int i = 0; i < _slotItemBgs.Length; i++)
        {
            // Only the last reel's tween carries the callback. All tweens start together with the
            // same duration, so the callback fires once, after the last reel stops.
            Action action = i == _slotItemBgs.Length - 1 ? callback : null;
            doSlotScroll(_slotItemBgs[i], action);
        }
    }

    private void doSlotScroll(Transform transform, Action callback)
    {
        int actNum = GameDefine.SlotActItemNum - 1;
        // The reel rises 157 units per filler symbol: with SlotActItemNum 10, that is 9 × 157 =
        // 1413 above the start.
        int distance = 157 * actNum;
        if (null != transform)
        {
            Vector3 pos = _originPos;
            float y = _originPos.y + distance;
            // The target has x 0 and z 1 whatever _originPos holds, so those coordinates are
            // tweened toward these values too.
            Vector3 targetPos = new Vector3(0f, y, 1f);

            // The tween animates a local Vector3, and OnUpdate copies it to the reel on each
            // update.
            var twCore = DOTween.To(
                () => pos,//获取值
                (x) => pos = x,//设置值
                targetPos,//目标值
                GameDefine.SlotActionTime);//动画时间

            twCore.SetEase(Ease.InOutSine);
            twCore.OnUpdate(() =>
            {
                transform.localPosition = pos;
            });
            twCore.OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
    /// <summary>
    /// 执行抽奖
    /// </summary>
    private void doGetLotteryOnce()
    {
        slotCell slotItem = getRandomSlotResultItem();
        // The callback captures slotItem and runs when the last reel stops.
        showLotteryAction(slotItem, () =>
        {
            if (slotItem != null && slotItem.type != -1)
            {
                getSlotRewardResult(slotItem);
                UIRoot.CreatePromptText("UIPrefab/TitleText", "恭喜中奖啦！");
            }
            else
            {
                UIRoot.CreatePromptText("UIPrefab/TitleText", "喔唷，这次没中奖, 再试试吧！");
            }

            _btnAdSlot.interactable = true;
            _btnCoinSlot.interactable = true;
            updateShareAndAdButtons();
        });

        // The buttons are disabled right after the tweens start and re-enabled in the callback, so
        // no second play can begin while the reels spin.
        _btnAdSlot.interactable = false;
        _btnCoinSlot.interactable = false;
    }


    private void getSlotRewardResult(slotCell slotItem)
    {
        // Type 1 prizes go to addPhysical and type 2 prizes to slot money, which can switch the
        // visible play button. Other types grant nothing here.
        if (slotItem.type == 1)
        {
            Global.gPlayerData.addPhysical(slotItem.num, false);
            GameEvents.uiEvent.RefreshPhysicalText();
        }
        else if (slotItem.type == 2)
        {
            Global.gPlayerData.slotMoney += slotItem.num;
            updateSlotCoinNum();
            updateShareAndAdButtons();
        }
    }

    #endregion 老虎机动画

    #endregion 自定义函数

    #region 按键

    /// <summary>
    /// 关闭按钮点击事件
    /// </summary>
    /// <param name="btnName"></param>
    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UISlotLayer>();
    }

    /// <summary>
    /// 免费老虎机次数
    /// </summary>
    /// <param name="btnName"></param>
    private void onBtnGetFreeSlot(string btnName)
    {
        Debug.Log("onBtnGetFreeSlot");

        // A failed or skipped ad does nothing; only a success starts a play.
        ThirdPartMgr.ShowRewardedAd((isSuc) => {
            if (isSuc)
            {
                doGetLotteryOnce();
            }
        });
    }

    /// <summary>
    /// 金币兑换一次机会
    /// </summary>
    /// <param name="btnName"></param>
    private void onBtnGetCoinSlot(string btnName)
    {
        Debug.Log("onBtnGetCoinSlot");
        // The cost is checked here even though the coin button is hidden when money is short. It
        // is deducted before the spin, so the shown balance drops as the reels start.
        if (Global.gPlayerData.slotMoney < GameDefine.SlotCost)
        {
            return;
        }

        Global.gPlayerData.slotMoney -= GameDefine.SlotCost;
        updateSlotCoinNum();
        updateShareAndAdButtons();

        doGetLotteryOnce();
    }

    #endregion 按键
}
