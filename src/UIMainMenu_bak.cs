/*
 * Main menu page: it binds buttons that open other pages, shows house and officer sprites,
 * rebuilds two horizontal scroll lists of wives and children ordered by time, and shows an energy
 * countdown. Awake binds the widgets and hooks handlers on GameEvents.uiEvent so other code can
 * push list, button, energy, money and diamond updates. Refresh redraws everything from
 * Global.gPlayerData. A repeating timer named "MainMenuRecoverEnergy" updates the energy countdown
 * each second until energy is full, and Hide destroys it. Start Game spends energy only when the
 * passed stage equals the unlocked stage.
 */
using Game;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIMainMenu_bak : UIPage
{
    private Button _startGameBtn;
    private Button _btnLogin;
    private Button _btnAchive;
    private Button _btnSettings;
    private Button _btnExpand;
    private Button _btnLottery;
    private Button _btnJudge;
    private Button _btnMarry; // 爱情
    private Button _btnHouse; // 房产
    private Button _btnBirth; // 园丁
    private Button _btnPromotion; // 仕途
    private Image _houseImg;
    private Image _officerImg;
    private Image _imgTxtFullEnergy;
    private GameObject mExpandDotObj;
    private GameObject mLoginDotObj;
    private GameObject mLotteryDotObj;
    private GameObject _wifeScrollContent;
    private GameObject _childScrollContent;
    /// <summary>
    /// These are the scroll content widths as laid out in the prefab, read once in
    /// registerCompents. A rebuilt list never makes its content narrower than these widths.
    /// </summary>
    private float _originWifeScrollWidth;
    private float _originChildScrollWidth;
    private Text _operateTips;
    private Text _txtEnergy;
    private Text _txtEnergyCd;
    private Text _expandText;
    private Text _diamondText;
    private Text _coinText;

    private Text moneyText;
    private Image fingerImg;
    private Tween curTween;

    private bool isCanShowRedDot = false;

    public UIMainMenu_bak() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIMainMenu";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        registerCompents();
        registerEvent();
    }

    private void registerCompents()
    {
        // On an iPhone X layout the top-left node's anchored y is set to -50.
        if (isInIponeX())
        {
            RectTransform leftTopNodeRectTransform = RegistCompent<RectTransform>("leftTopNode");
            Vector2 pos = leftTopNodeRectTransform.anchoredPosition;
            pos.y = -50;
            leftTopNodeRectTransform.anchoredPosition = pos;
        }

        this._wifeScrollContent = transform.Find("wife_scrollView/Viewport/Content").gameObject;
        this._childScrollContent = transform.Find("child_scrollView/Viewport/Content").gameObject;
        // The widths are captured here, before any list rebuild changes sizeDelta, so they keep
        // the prefab's original values.
        Vector2 size = this._wifeScrollContent.transform.GetComponent<RectTransform>().rect.size;
        this._originWifeScrollWidth = size.x;
        size = this._childScrollContent.transform.GetComponent<RectTransform>().rect.size;
        this._originChildScrollWidth = size.x;

        _startGameBtn = RegistBtnAndClick("bottomNode/btn_startGame", onStartGameClick, true);
        _btnLogin = RegistBtnAndClick("expandNode/btnBase/btn_login", onBtnLogin, true);
        _btnAchive = RegistBtnAndClick("expandNode/btnBase/btn_achive", onBtnAchive, true);
        _btnSettings = RegistBtnAndClick("expandNode/btnBase/btn_setting", onBtnSettings, true);
        _btnExpand = RegistBtnAndClick("expandNode/btnBase/buttonbase/btnExpand", onBtnExpand, true);
        _btnLottery = RegistBtnAndClick("bottomNode/btn_lottery", onBtnLottery, true);
        _btnJudge = RegistBtnAndClick("bottomNode/btn_judge", onBtnJudge, true);
        _btnMarry = RegistBtnAndClick("bottomNode/btn_marry", onBtnMarry, true);
        _btnHouse = RegistBtnAndClick("bottomNode/btn_house", onBtnHouse, true);
        _btnBirth = RegistBtnAndClick("bottomNode/btn_birth", onBtnBirth, true);
        _btnPromotion = RegistBtnAndClick("bottomNode/btn_promotion", onBtnPromotion, true);
        // houseImg and img_officer are registered both as click targets and as Images, so the same
        // objects show the sprites and open UIHouse or UIOfficer.
        RegistBtnAndClick("houseImg", onClickHouseImg, true);
        RegistBtnAndClick("bottomNode/img_bottom_bg/img_officer", this.onClickOfficerImg, true);
        _houseImg = this.RegistCompent<Image>("houseImg");
        _officerImg = this.RegistCompent<Image>("bottomNode/img_bottom_bg/img_officer");
        _imgTxtFullEnergy = this.RegistCompent<Image>("leftTopNode/energyNode/img_txt_energyFull");
        mExpandDotObj = RegistCompent<RectTransform>("expandNode/btnBase/buttonbase/dot").gameObject;
        mLoginDotObj = RegistCompent<RectTransform>("expandNode/btnBase/btn_login/dot").gameObject;
        mLotteryDotObj = RegistCompent<RectTransform>("bottomNode/btn_lottery/dot").gameObject;
        _txtEnergy = this.RegistCompent<Text>("leftTopNode/energyNode/txtEnergy");
        _txtEnergyCd = this.RegistCompent<Text>("leftTopNode/energyNode/txtEnergtyCd");
        _operateTips = this.RegistCompent<Text>("bottomNode/img_bottom_bg/txt_operateTips");
        _expandText = this.RegistCompent<Text>("expandNode/btnBase/buttonbase/dot/Text");

        _diamondText = this.RegistCompent<Text>("leftTopNode/img_diamond_res_bg/Text_diamond_num");
        _coinText = this.RegistCompent<Text>("leftTopNode/img_coin_res_bg/Text_coin_num");
        fingerImg = this.RegistCompent<Image>("bottomNode/ShowLabel/guideImg");
    }

    private void registerEvent()
    {
        // The first three handlers are assigned with =, which replaces any earlier handler. The
        // last four are added with +=, so each Awake adds another subscriber.
        GameEvents.uiEvent.updateChildList = updateChildList;
        GameEvents.uiEvent.updateMarryWifeList = updateMarryWifeList;
        GameEvents.uiEvent.updateMainMenuBtnStates = updateUnlockBtnStates;
        GameEvents.uiEvent.RefreshPhysicalText += () => { _txtEnergy.text = "" + Global.gPlayerData.physical; };
        GameEvents.uiEvent.RefreshDiamondText += (string str) => { _diamondText.text = str; };
        GameEvents.uiEvent.RefreshOwnCoinText += (string str) => { _coinText.text = str; };

        GameEvents.uiEvent.RefreshLvExp += RefreshLvExpSlider;
    }

    public override void Refresh()
    {
        base.Refresh();

        // Everything is read again from Global.gPlayerData. updateEnergyValue may also start the
        // per-second timer.
        updateHouseImage();
        updateOfficerImage();
        updateMarryWifeList();
        updateChildList();
        updateOperateTips();
        updateEnergyValue();
        updateUnlockBtnStates();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        // Stops the per-second energy timer while the page is hidden; Refresh starts it again
        // through updateEnergyValue.
        TimerMgr.Instance.Destroy("MainMenuRecoverEnergy");
        base.Hide();
    }

    private void updateUnlockBtnStates()
    {
        updateHouseBtn();
        updateJudgeBtn();
        updateMarryBtn();
        updateBirthBtn();
    }

    private void updateHouseBtn()
    {
    }

    private void updateJudgeBtn()
    {
        // Each entry button is shown only when its utils lookup returns a non-null item.
        bool isShow = (null != JudgeUtils.isVisibleJudge());
        _btnJudge.gameObject.SetActive(isShow);
    }
    private void updateMarryBtn()
    {
        bool isShow = (null != MarryUtils.getTriggerMarryItem());
        _btnMarry.gameObject.SetActive(isShow);
    }

    private void updateBirthBtn()
    {
        bool isShow = (null != BirthUtils.getTriggerBirthItem());
        _btnBirth.gameObject.SetActive(isShow);
    }

    private void updateHouseImage()
    {
        Config.houseCell curHouseConfig = UnlockUtils.getHouse();
        // If no house config is found, the previous sprite stays in place.
        if (curHouseConfig != null)
        {
            // "{1:D2}" pads the resource value to two digits, so 3 gives "UIAtlas/buildings/03".
            // The D format needs an integral value.
            string strSpriteBgName = string.Format("{0:S}{1:D2}", "UIAtlas/buildings/",
                curHouseConfig.resource);
            this._houseImg.sprite = Game.ResourceMgr.LoadSprite(strSpriteBgName);
            this._houseImg.SetNativeSize();
        }
    }

    private void updateOfficerImage()
    {
        Config.positionCell curPositionConfig = UnlockUtils.getCurPositionData();
        if (curPositionConfig != null)
        {
            string strSpriteBgName = string.Format("{0:S}{1:D2}", "UIAtlas/man/",
                curPositionConfig.resource);
            this._officerImg.sprite = Game.ResourceMgr.LoadSprite(strSpriteBgName);
            this._officerImg.SetNativeSize();
        }
    }

    private void updateMarryWifeList()
    {
        Transform parent = _wifeScrollContent.transform;
        // The height is read before the children are cleared and is reused when the content is
        // resized.
        Vector2 parentSize = parent.GetComponent<RectTransform>().rect.size;
        // Old previews are removed first, so each call rebuilds the list from scratch.
        CSUtils.ClearAllChild(parent);
        List<WifeChildInfo> wifeList = Global.gPlayerData.wife;

        List<orderWifeChild> list = new List<orderWifeChild>();
        foreach (WifeChildInfo cinfo in wifeList)
        {
            int id = cinfo.id;
            int count = cinfo.count;
            List<long> times = cinfo.addTimes;
            // Creates one entry per instance: an id with count copies takes one time from addTimes
            // for each copy. addTimes must hold at least count items, or the index throws.
            for (int i = 0; i < count; ++i)
            {
                orderWifeChild temp = new orderWifeChild();
                temp.id = id;
                temp.time = times[i];
                list.Add(temp);
            }
        }

        //排序
        list.Sort(delegate (orderWifeChild left, orderWifeChild right)
            {
                // Sorts by time in ascending order, oldest first; equal times compare as 0.
                // List.Sort is unstable, so entries with equal times may come out in any order.
                if (left.time > right.time)
                {
                    return 1;
                }
                else if (left.time == right.time)
                {
                    return 0;
                }
                return -1;
            }
        );

        float curWidth = 0;
        List<WifePreview> prewivesObjs = new List<WifePreview>();
        foreach (orderWifeChild owinfo in list)
        {
            Config.wifeCell curWifeData = MarryUtils.getWifeData(owinfo.id);
            WifePreview wifepre = Game.ResourceMgr.CreateWifePreview();
            wifepre.Init(curWifeData);
            Vector2 prerect = wifepre.transform.GetComponent<RectTransform>().rect.size;
            // Preview widths are summed to size the content. Three previews 200 wide give 600,
            // which replaces the original width only if it is larger.
            curWidth += prerect.x;
            prewivesObjs.Add(wifepre);
        }

        float totalWidth = Math.Max(_originWifeScrollWidth, curWidth);
        // Only the width changes; the height keeps the value read before clearing.
        parent.GetComponent<RectTransform>().sizeDelta = new Vector2(totalWidth, parentSize.y);
        foreach (WifePreview curpre in prewivesObjs)
        {
            // The scale is saved and restored around SetParent, because SetParent with its default
            // worldPositionStays adjusts localScale to keep the world scale. Each preview's local
            // position is set to zero.
            Vector3 curScale = curpre.transform.localScale;
            curpre.transform.SetParent(parent);
            curpre.transform.localPosition = Vector3.zero;
            curpre.transform.localScale = curScale;
        }
    }

    /// <summary>
    /// Mirrors updateMarryWifeList step for step, using gPlayerData.children,
    /// BirthUtils.getChildData, ChildPreview and the child scroll's original width.
    /// </summary>
    public void updateChildList()
    {
        Transform parent = _childScrollContent.transform;
        Vector2 parentSize = parent.GetComponent<RectTransform>().rect.size;
        CSUtils.ClearAllChild(parent);
        List<WifeChildInfo> childList = Global.gPlayerData.children;

        List<orderWifeChild> list = new List<orderWifeChild>();
        foreach (WifeChildInfo cinfo in childList)
        {
            int id = cinfo.id;
            int count = cinfo.count;
            List<long> times = cinfo.addTimes;
            for (int i = 0; i < count; ++i)
            {
                orderWifeChild temp = new orderWifeChild();
                temp.id = id;
                temp.time = times[i];
                list.Add(temp);
            }
        }

        //排序
        list.Sort(delegate (orderWifeChild left, orderWifeChild right)
        {
            if (left.time > right.time)
            {
                return 1;
            }
            else if (left.time == right.time)
            {
                return 0;
            }
            return -1;
        }
        );

        float curWidth = 0;
        List<ChildPreview> prechildObjs = new List<ChildPreview>();
        foreach (orderWifeChild owinfo in list)
        {
            Config.childCell curData = BirthUtils.getChildData(owinfo.id);
            ChildPreview childpre = Game.ResourceMgr.CreateChildPreview();
            childpre.Init(curData);
            Vector2 prerect = childpre.transform.GetComponent<RectTransform>().rect.size;
            curWidth += prerect.x;
            prechildObjs.Add(childpre);
        }

        float totalWidth = Math.Max(_originChildScrollWidth, curWidth);
        parent.GetComponent<RectTransform>().sizeDelta = new Vector2(totalWidth, parentSize.y);
        foreach (ChildPreview curpre in prechildObjs)
        {
            Vector3 curScale = curpre.transform.localScale;
            curpre.transform.SetParent(parent);
            curpre.transform.localPosition = Vector3.zero;
            curpre.transform.localScale = curScale;
        }
    }

    private void updateOperateTips()
    {
        // "{1:D2}" pads getNextJob's result to two digits, so 5 becomes "05"; the value must be an
        // integer type.
        string strText = string.Format("{0:S}{1:D2}{2:S}", "还差",
            UnlockUtils.getNextJob(), "关可以升级");
        _operateTips.text = strText;
    }

    private void updateEnergyValue()
    {
        // 开启每秒刷新体力数值
        updateEnergyCdTime();
        // The display is updated once right away. The repeating timer is added only while energy
        // is below MaxEnergyValue, and updateEnergyCdTime destroys it once energy is full.
        if (Global.gPlayerData.physical < GameDefine.MaxEnergyValue)
        {
            TimerMgr.Instance.AddTimerRepeat("MainMenuRecoverEnergy", 1, updateEnergyCdTime);
        }
    }

    private void updateEnergyCdTime()
    {
        // Fullness is read before physicalUpdate runs. If that call raises energy to the maximum,
        // this tick still shows the countdown, and the timer is destroyed only on the next tick.
        bool physicalIsFull = Global.gPlayerData.physical >= GameDefine.MaxEnergyValue;
        // The returned int is treated as seconds and formatted by ChageSecondsToMinutes for the
        // countdown text.
        int surplusTime = Global.gPlayerData.physicalUpdate();
        this._imgTxtFullEnergy.gameObject.SetActive(physicalIsFull);
        this._txtEnergyCd.gameObject.SetActive(!physicalIsFull);
        _txtEnergyCd.text = CSUtils.ChageSecondsToMinutes(surplusTime);
        _txtEnergy.text = "" + Global.gPlayerData.physical;
        if (physicalIsFull)
        {
            TimerMgr.Instance.Destroy("MainMenuRecoverEnergy");
        }
    }

    private void PlayVideoComplete()
    {

    }

    private void UpdateTime()
    {

    }

    private void RefreshPowerUpRedDot()
    {
    }

    //扩展红点
    private void RefreshExpandDot()
    {
        int curCount = getIsShowRedDot();
        // The dot is shown only when the count is above zero, and its text shows the count.
        mExpandDotObj.SetActive((curCount > 0));
        _expandText.text = curCount.ToString();
    }

    private void RefreshLoginDot()
    {
        if (!isCanShowRedDot)
        {
            return;
        }
        // The login dot appears when UISignIn.IsSameDay() is false, but only once isCanShowRedDot
        // is true.
        mLoginDotObj.SetActive(!UISignIn.IsSameDay());
    }

    private void RefreshLvExpSlider()
    {
    }

    private void HideAllRedDot()
    {
    }

    private void InitAllRedDot()
    {
    }

    private int getIsShowRedDot()
    {
        return 0;
    }

    private void onStartGameClick(string obj)
    {
        Debug.Log("iPassStage: " + Global.gPlayerData.iPassStage + "  iUnlockStage: " + Global.gPlayerData.iUnlockStage);
        // When the passed stage equals the unlocked stage, reducePhysical must succeed before
        // buyStage and the start. If it fails, UIEnergyNotEnough opens and the menu stays open.
        // Otherwise the game starts at iUnlockStage without spending energy.
        if (Global.gPlayerData.iPassStage == Global.gPlayerData.iUnlockStage)
        {
            if (Global.gPlayerData.reducePhysical())
            {
                Global.gPlayerData.buyStage();
                // The menu is closed before StartGame fires, in both branches.
                PageMgr.ClosePage<UIMainMenu_bak>();
                GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
            }
            else
            {
                PageMgr.ShowPage<UIEnergyNotEnough>();
            }
        }
        else
        {
            PageMgr.ClosePage<UIMainMenu_bak>();
            GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
        }
    }

    private void onBtnSettings(string obj)
    {
        PageMgr.ShowPage<UISettings>();
    }
    private void onBtnExpand(string obj)
    {
        Debug.Log("onBtnExpand");
    }

    private void onBtnLogin(string obj)
    {
        PageMgr.ShowPage<UISignIn>();
    }

    private void onBtnAchive(string obj)
    {
        Debug.Log("onBtnAchive");
    }

    private void onBtnLottery(string obj)
    {
        Debug.Log("onBtnLottery");
        PageMgr.ShowPage<UISlotLayer>();
    }

    private void onBtnJudge(string obj)
    {
        Debug.Log("onBtnJudge");
        PageMgr.ShowPage<UIJudgeLayer>();
    }

    private void onBtnMarry(string obj)
    {
        Debug.Log("onBtnMarry");
        PageMgr.ShowPage<UIMarryLayer>();
    }

    private void onBtnHouse(string obj)
    {
        Debug.Log("onBtnHouse");
    }

    private void onBtnBirth(string obj)
    {
        Debug.Log("onBtnBirth");
        PageMgr.ShowPage<UIBirthLayer>();
    }

    private void onBtnPromotion(string obj)
    {
        Debug.Log("onBtnPromotion");
    }

    private void onClickHouseImg(string obj)
    {
        Debug.Log("onClickHouseImg");
        PageMgr.ShowPage<UIHouse>();
    }

    private void onClickOfficerImg(string obj)
    {
        Debug.Log("onClickOfficerImg");
        PageMgr.ShowPage<UIOfficer>();
    }

    private void guide(GameObject item1, GameObject item2)
    {
        // Shows the finger and clears its rotation before placing it at either target.
        fingerImg.gameObject.SetActive(true);
        fingerImg.rectTransform.localEulerAngles = Vector3.zero;
        fingerImg.transform.position = item2.transform.position;
        // Setting the world position and then reading anchoredPosition converts each target's
        // position into the finger's anchored coordinates, shifted 50 units down.
        Vector2 pos2 = fingerImg.rectTransform.anchoredPosition;
        pos2.y -= 50;

        fingerImg.transform.position = item1.transform.position;
        Vector2 pos1 = fingerImg.rectTransform.anchoredPosition;
        pos1.y -= 50;

        // Tweens the local copy pos1 toward pos2 over one second with linear easing, restarting
        // forever. Each update writes pos1 into the finger's anchoredPosition.
        DOTween.To(() => pos1, x => pos1 = x, pos2, 1)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Restart)
            .OnUpdate(() => fingerImg.rectTransform.anchoredPosition = pos1);
    }

    private void EndGuide()
    {
        // Only hides the finger image.
        fingerImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Holds one wife or child instance's config id and its added time, so all instances can be
    /// sorted together by time.
    /// </summary>
    private class orderWifeChild
    {
        public int id;
        public long time;
    }
}
