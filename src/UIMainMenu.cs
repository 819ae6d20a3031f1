/*
 * Runs the main menu page of a merge game. It finds its UI widgets, subscribes to game events, and
 * drives the merge board through a MergeGunMgr that it creates in Awake. Handlers read and change
 * shared player state in Global.gPlayerData, such as money, speed-buff time, UFO bonus time,
 * pending free guns and the guide step. String-keyed TimerMgr timers run the periodic free gun
 * drop and the speed-up countdown. Shop buys, free drops and UFO free guns all go through
 * CreateGun-style calls whose callbacks get a null item when no gun was placed. DOTween animates
 * the side panel, the guide finger, the trash can and purchase feedback.
 */
using Assets.CSScripts;
using Config;
using DG.Tweening;
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : UIPage
{
    /// <summary>
    /// Seconds between free gun drops. Awake scales it once by the PowerUp03 buff before starting
    /// the timer, so a buff of 0.25 turns 20 into 25.
    /// </summary>
    private float m_TotalFreeDropGunTime = 20;
    /// <summary>
    /// Key of the repeating TimerMgr timer that calls RefreshFreeDropGun; the same string
    /// identifies that timer in TimerMgr.
    /// </summary>
    private string freeDropGunKey = "freeDropGunKey";

    /// <summary>
    /// Static handles to the buy, start and trash objects, filled at the end of Awake. They point
    /// at the objects of whichever instance ran Awake last.
    /// </summary>
    public static GameObject BuyBtn;
    public static GameObject startGameBtn;
    public static GameObject TrashBtn;
    private Button _btnLogin;
    private Button _btnAchive;
    private Button _btnSettings;
    private Button _btnExpand;
    private Button _btnLottery;
    private Button _btnJudge;
    private Button _btnMarry;
    private Button _btnHouse;
    private Button _btnBirth;
    private Button _btnPromotion;
    private Button _btnStartGame;
    private Button _btnOneKeyBuy;
    private Button _btnShop;
    private Button _btnSpeedUp;
    private Button OpenSidePanelBtn;
    private Button CloseSidePanelBtn;
    private RectTransform OpenSideTwTrans;
    private GameObject SidePageObject;
    private Tween OpenOrCloseSideTween;
    private Image _houseImg;
    private Image _officerImg;
    private Image _imgPhysicStar;
    private Tween _physicMoveTween;
    private Image _btnTrash;
    private GameObject _bottomBtnNode;
    private GameObject mExpandDotObj;
    private GameObject mExpandDotObj1;
    private GameObject mLoginDotObj;
    private GameObject mLotteryDotObj;
    private GameObject _wifeScrollContent;
    private GameObject _childScrollContent;
    private float _originWifeScrollWidth;
    private float _originChildScrollWidth;
    private Text _oneKeyBuyText;
    private Image _oneKeyBuyIcon;
    private Text _speedupCdText;
    private Image _speedupIcon;
    private Text _operateTips;
    private Text _txtEnergy;
    private Text _txtEnergyCd;
    private Text _expandText;
    private Text _playerMoneyText;
    private Text _earningsText;
    private Text _diamondText;
    private Text _coinText;
    private Text moneyText;
    private Vector3 moneyTextValue = new Vector3(0.2f, 0.2f, 0.2f);
    private Image fingerImg;       // 指引手势

    /// <summary>
    /// The current guide-finger tweens, one of each kind. Each finger method kills its own kind
    /// before starting a new one, and KillMergeGuideTweens kills and clears all three.
    /// </summary>
    private Tween _curMoveTween;
    private Tween _curFadeInTween;
    private Tween _curFadeOutTween;

    public Button m_UFOImg;

    /// <summary>
    /// The UFO enters from x = -217 to x = 217 at y = 360 and leaves toward x = -440. The 434 in
    /// ShowUFOBonusTime is the 217 - (-217) distance of the entry flight.
    /// </summary>
    private readonly Vector3 ufoFrom = new Vector3(-217, 360, 0);
    private readonly Vector3 ufoTo = new Vector3(217, 360, 0);
    private readonly Vector3 ufoOut = new Vector3(-440, 360, 0);

    private Text _mergeGunBuffText;
    private GameObject gunglodEffect;
    private GameObject UFOParObject;
    private GameObject btnSpeedUpDotObj;
    private Slider m_LvExpSlider;
    private Text m_LvText;

    /// <summary>
    /// Gun id offered by the one-key buy button. RefreshBuyGunBtn sets it, and onBtnOneKeyBuy buys
    /// it.
    /// </summary>
    private int _curGunId = 1;
    private Transform gunNodeTrans;
    /// <summary>
    /// A fixed page that loads its layout from the given prefab path, with topmode set to AddTop.
    /// </summary>
    public UIMainMenu() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIMainMenu_new";
        topmode = UITopMode.AddTop;
    }

    private TweenPosition UFOTween;

    private GameObject _MoneyEffect;

    private Animator _earningTextUpAni;

    private Transform _earningTrans;

    private bool _isSideBtnExpand = false;
    private Vector3 _originSidePos;
    private MergeGunMgr _mergeGunMgr;
    /// <summary>
    /// Read-only access to the board manager. DestoryGun and RefreshFreeGetGun reach it through
    /// PageMgr.allPages to read and set delayCreateGunId.
    /// </summary>
    public MergeGunMgr mergeGunMgr
    {
        get
        {
            return _mergeGunMgr;
        }
    }

    private Tweener punchScale;

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        // registerCompents has to run first, because every later step, including the next line,
        // reads fields that it fills.
        registerCompents();
        registerEvent();
        _originSidePos = OpenSideTwTrans.localPosition;

        GameEvents.uiEvent.PlayEarningsTextUp += PlayEarningsTextUp;
        // The board manager is created here and bound to the gun node found by registerCompents.
        // The RefreshGunList subscription below depends on it existing.
        _mergeGunMgr = new MergeGunMgr();
        _mergeGunMgr.InitItem(gunNodeTrans);
        GameEvents.uiEvent.unLockGuns += ChangeGuns;
        GameEvents.uiEvent.RefreshFreeGetGun += RefreshFreeGetGun;

        // The buff is applied before the timer starts, so the repeat period uses the scaled value.
        m_TotalFreeDropGunTime *= 1 + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp03);
        // From now on RefreshFreeDropGun fires every m_TotalFreeDropGunTime seconds. It does
        // nothing until the guide reaches step 8.
        TimerMgr.Instance.AddTimerRepeat(freeDropGunKey, m_TotalFreeDropGunTime, RefreshFreeDropGun);

        GameEvents.uiEvent.BeginDragGun += BeginDragGun;
        GameEvents.uiEvent.EndDragGun += EndDragGun;
        GameEvents.uiEvent.DestoryGun += DestoryGun;
        GameEvents.uiEvent.CombinationGun += CombinationGun;
        GameEvents.uiEvent.DragCreateGun += DragCreateGun;
        GameEvents.uiEvent.RefreshMissionRedDot += RefreshMissionRedDot;

        GameEvents.uiEvent.PlayVideoComplete += PlayVideoComplete;
        GameEvents.uiEvent.RefreshSpeedTime += RefreshSpeedTime;
        GameEvents.uiEvent.RefreshSpinDot += RefreshSpinDot;
        GameEvents.uiEvent.RefreshLoginDot += RefreshLoginDot;
        // These two use plain assignment, not +=, so this page replaces any handler already stored
        // for guide begin and end.
        GameEvents.uiEvent.BeignMainGuide = guide;
        GameEvents.uiEvent.EndMainGuide = EndGuide;
        GameEvents.uiEvent.GlodRinEffect += GlodRinEffect;
        GameEvents.uiEvent.RefreshGunList += _mergeGunMgr.CreateGunItemGrid;
        GameEvents.uiEvent.DragOnDustbin += DoTrashAnim;
        // The statics are filled only after registerCompents has found the buttons.
        BuyBtn = _btnOneKeyBuy.gameObject;
        startGameBtn = _btnStartGame.gameObject;
        TrashBtn = _btnTrash.gameObject;
        HideAllRedDot();
        RefreshSpeedUpBtn();

        {
            // The buy button starts out offering the gun chosen by getMostCostEffectiveGun. The
            // same choice is re-made after each successful purchase.
            RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveGun());
        }
        UpdateBottomBtnIphoneXAdjust();
    }

    private void registerCompents()
    {
        // Every path is relative to the page's prefab root. The fields set here are read by nearly
        // every other method.
        gunNodeTrans = RegistCompent<Transform>("midNode/mergeBg/mansNode");

        _btnStartGame = RegistBtnAndClick("midNode/mergeBg/btn_startGame", onStartGameClick);
        _btnTrash = RegistCompent<Image>("midNode/bottom_btns/img_trash");

        _btnLottery = RegistBtnAndClick("midNode/btn_lottery", onBtnLottery);

        _btnOneKeyBuy = RegistBtnAndClick("midNode/bottom_btns/btn_onekey_buy", onBtnOneKeyBuy);
        _btnShop = RegistBtnAndClick("midNode/bottom_btns/btn_shop", onBtnShop);
        _btnSpeedUp = RegistBtnAndClick("midNode/bottom_btns/btn_speed", onBtnSpeedUp);
        _speedupCdText = RegistCompent<Text>("midNode/bottom_btns/btn_speed/cdText");
        // The countdown text stays hidden until UpdateTime finds speed-buff time left, and then it
        // swaps with the icon.
        _speedupCdText.gameObject.SetActive(false);
        _speedupIcon = RegistCompent<Image>("midNode/bottom_btns/btn_speed/icon");

        _bottomBtnNode = RegistCompent<RectTransform>("midNode/bottom_btns").gameObject;
        btnSpeedUpDotObj = RegistCompent<RectTransform>("midNode/bottom_btns/btn_speed/dot").gameObject;

        _btnLogin = RegistBtnAndClick("SidePage/Image/btn_checkin", onBtnLogin);
        _btnSettings = RegistBtnAndClick("SidePage/Image/btn_setting", onBtnSettings);

        OpenSidePanelBtn = RegistBtnAndClick("expandBg/btn_expand", OpenSidePanel);
        CloseSidePanelBtn = RegistBtnAndClick("SidePage/Image/btn_close", CloseSidePanel, false);
        // A click on the side page background also closes the panel.
        RegistBtnAndClick("SidePage", CloseSidePanel);

        SidePageObject = transform.Find("SidePage").gameObject;
        OpenSideTwTrans = RegistCompent<RectTransform>("SidePage/Image");
        // The side panel starts inactive. OpenSidePanel activates it, and the close tween's
        // OnComplete deactivates it again.
        SidePageObject.SetActive(false);

        fingerImg = RegistCompent<Image>("midNode/guideNode/guideImg");
        _imgPhysicStar = RegistCompent<Image>("img_physical");
        _imgPhysicStar.gameObject.SetActive(false);

        _oneKeyBuyIcon = RegistCompent<Image>("midNode/bottom_btns/btn_onekey_buy/mask/man_icon");
        _oneKeyBuyText = RegistCompent<Text>("midNode/bottom_btns/btn_onekey_buy/text_price");

        _playerMoneyText = RegistCompent<Text>("leftTopNode/img_gold_res_bg/Text_gold_num");
        _earningsText = RegistCompent<Text>("leftTopNode/img_gold_res_bg/Text_earn_speed");
        _diamondText = RegistCompent<Text>("leftTopNode/img_diamond_res_bg/Text_diamond_num");
        _coinText = RegistCompent<Text>("leftTopNode/img_coin_res_bg/Text_coin_num");

        gunglodEffect = RegistCompent<Transform>("GoldEffect/gun_gold").gameObject;

        mLoginDotObj = RegistCompent<Transform>("SidePage/Image/btn_checkin/dot").gameObject;
        mExpandDotObj = RegistCompent<Transform>("expandBg/btn_expand/dot").gameObject;
        mExpandDotObj1 = RegistCompent<Transform>("SidePage/Image/btn_close/dot").gameObject;

        m_UFOImg = RegistBtnAndClick("ufoNode/ufoImg", OnUFOClick);
        UFOParObject = m_UFOImg.transform.parent.gameObject;
        // The UFO parent starts hidden. RefreshUFO and UFOBonusTime show it, and the TweenPosition
        // on that same parent moves it.
        UFOParObject.SetActive(false);
        UFOTween = UFOParObject.GetComponent<TweenPosition>();
        _earningTextUpAni = RegistCompent<Animator>("midNode/mergeBg/showLabel/earningsLabel");
        _earningTrans = _earningTextUpAni.transform;
        // The earnings label acts as a hidden template. PlayEarningsTextUp spawns pooled copies of
        // it, and the template itself never shows.
        _earningTrans.gameObject.SetActive(false);
    }

    private void registerEvent()
    {
        GameEvents.uiEvent.RefreshDiamondText += (string str) =>
        {
        };

        GameEvents.uiEvent.RefreshOwnMoneyText += (MoneyData oldMoneyData, MoneyData changeMoneyData, bool b) =>
        {
        };

        GameEvents.uiEvent.RefreshOwnCoinText += (string str) =>
        {
        };

        GameEvents.uiEvent.RefreshEarningsText += (string str) =>
        {
        };
        // Total gun earnings arrive here on the way to the offline reward check.
        GameEvents.uiEvent.GetAllGunEarnings += (data) =>
        {
            JudgeShowOfflinePage(data);
        };
        GameEvents.uiEvent.RefreshBuyGunBtn += RefreshBuyGunBtn;
        GameEvents.uiEvent.RefreshCurGun += RefreshCurGun3d;
        GameEvents.uiEvent.UFOBonusTime += UFOBonusTime;
        GameEvents.uiEvent.ShowUFOBonusTime += ShowUFOBonusTime;
        GameEvents.uiEvent.RefreshLvExp += RefreshLvExpSlider;
    }

    /// <summary>
    /// Runs each time the page is refreshed. It restores guide state, the speed-up countdown, the
    /// UFO, any pending level-clear callback and the red dots, and calls base.Refresh last.
    /// </summary>
    public override void Refresh()
    {
        GuideMgr.Inst.InitGuide(Global.gPlayerData.guideStep);
        RefreshSpeedTime();
        RefreshUFO();
        RefreshLevelClearReward();
        InitAllRedDot();
        // Only while iPassStage is 1 does the board manager re-check the guide step.
        if (Global.gPlayerData.iPassStage == 1)
        {
            _mergeGunMgr.checkGuideStep();
        }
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

    private void updateUnlockBtnStates()
    {
    }

    private void UpdateBottomBtnIphoneXAdjust()
    {
        // On iPhone X family devices the bottom button row moves down 50 units. Awake calls this
        // once.
        if (CSUtils.IsIphoneXFamily())
        {
            Vector3 pos = _bottomBtnNode.transform.localPosition;
            _bottomBtnNode.transform.localPosition = new Vector3(pos.x, pos.y - 50, pos.z);
        }
    }

    private void JudgeShowOfflinePage(MoneyData data)
    {
        // No offline reward is given while the guide is at step 8 or earlier.
        if (Global.gPlayerData.guideStep <= 8)
        {
            return;
        }
        long lastQuitGameTime = Global.gPlayerData.LastOffLineTime;
        long nowTiem = DateTime.Now.Ticks;
        // DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds. For example,
        // 900,000,000 ticks is 90 seconds.
        int quitGameSeconds = (int) ((nowTiem - lastQuitGameTime) / 10000000f);
        // Offline seconds count down the free get-gun cooldown even when the absence is too short
        // for a reward.
        UpdateFreeGetGunTime(quitGameSeconds);
        float diffTime = (nowTiem - lastQuitGameTime) / 10000000f / 60f;// 离线的时间
        // Absences under two minutes give no reward.
        if (diffTime < 2)
        {
            return;
        }
        Debug.Log("diffTime = " + diffTime);
        MoneyData money = 0;
        // diffTime is in minutes, so the earnings are multiplied by 60 to match it.
        MoneyData earnings = data * 60;
        // Rows are read in id order, and the loop stops at the first row whose min_time is not
        // below diffTime. Each row counts its own band at its rate. For example, with rows (0–60,
        // rate 2) and (60–180, rate 1) and 90 minutes away, the sum is 60·E·2 + 30·E·1 = 150E.
        for (int i = 1; i <= offlineConfig.getInstace().RowNum; i++)
        {
            offlineCell offline = offlineConfig.getInstace().getCell(i);
            int minTime = offline.min_time;
            int maxTime = offline.max_time;
            int rate = offline.revenue_multiple;
            if (diffTime > minTime)
            {
                float time = 0;
                // A band that was fully passed counts maxTime - minTime minutes, and the band
                // diffTime falls inside counts only up to diffTime.
                if (diffTime >= maxTime)
                {
                    time = maxTime - minTime;
                }
                else
                {
                    time = diffTime - minTime;
                }
                MoneyData temp = earnings*time*rate;
                money = money + temp;
            }
            else
            {
                break;
            }
        }

        // A positive sum is scaled by 0.01 and then by 1 plus the PowerUp06 buff, so 150E with a
        // 0.1 buff gives 1.65E. The offline page only opens when money is above zero.
        if (money > 0)
        {
            money *= 0.01f;
            money *= 1 + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp06);
            PageMgr.ShowPage<UIOffline>(money);
        }
    }

    /// <summary>
    /// Subtracts elapsed seconds from the free get-gun cooldown, with 0 as the floor. For example,
    /// 100 minus 30 leaves 70, and 100 minus 150 leaves 0. A cooldown of zero or less is left as it
    /// is.
    /// </summary>
    public void UpdateFreeGetGunTime(int seconds)
    {
        if (Global.gPlayerData.fFreeGetGunTime > 0)
        {
            if (seconds >= Global.gPlayerData.fFreeGetGunTime)
            {
                Global.gPlayerData.fFreeGetGunTime = 0;
            }
            else
            {
                Global.gPlayerData.fFreeGetGunTime -= seconds;
            }
        }
    }

    private void updateHouseImage()
    {
        var house = UnlockUtils.getHouse();
        if (house != null)
        {
            // D2 pads the resource number to two digits, so resource 5 loads
            // "UIAtlas/buildings/05".
            var iconRes = string.Format("{0:S}{1:D2}", "UIAtlas/buildings/", house.resource);
            _houseImg.sprite= Game.ResourceMgr.LoadSprite(iconRes);
            _houseImg.SetNativeSize();
        }
    }

    private void updateOfficerImage()
    {
    }

    // 刷新当前枪械的3d模型
    private void RefreshCurGun3d()
    {
        
    }

    /// <summary>
    /// Shows the UFO and restarts its position tween from ufoFrom to ufoTo over 5 seconds. It also
    /// resets ShowUFOBonusTime to the GameDefine value.
    /// </summary>
    private void UFOBonusTime()
    {
        UFOParObject.SetActive(true);
        UFOTween.from = ufoFrom;
        UFOTween.to = ufoTo;
        UFOTween.Reset();
        UFOTween.duration = 5;
        Global.gPlayerData.ShowUFOBonusTime = GameDefine.ShowUFOBounsTime;
    }

    private void ShowUFOBonusTime()
    {
        // Only a visible UFO adds bonus time and flies out. If it is hidden, nothing changes.
        if (UFOParObject.activeSelf)
        {
            Global.gPlayerData.UFOBonusTime += GameDefine.GetUFOBonusTime;
            UFOTween.from = UFOParObject.transform.localPosition;
            UFOTween.to = ufoOut;
            UFOTween.Reset();
            // The exit speed matches the entry speed of 434 units per 5 seconds. From ufoTo the
            // distance to ufoOut is 657, so 657 / 434 × 5 ≈ 7.57 s.
            float time = (UFOParObject.transform.localPosition - ufoOut).magnitude / 434 * 5;
            UFOTween.duration = time;
            // A one-shot timer named "UFOOUT" hides the UFO when the flight should end, then
            // destroys itself.
            TimerMgr.Instance.AddTimer("UFOOUT", time,
                () =>
                {
                    UFOParObject.SetActive(false);
                    TimerMgr.Instance.Destroy("UFOOUT");
                });
        }
    }

    private void RefreshUFO()
    {
        // With no bonus time the UFO is shown where it stands, without restarting the tween.
        // Otherwise ShowUFOBonusTime sends any visible UFO out and adds bonus time.
        if (Global.gPlayerData.UFOBonusTime == 0)
        {
            Global.gPlayerData.ShowUFOBonusTime = GameDefine.ShowUFOBounsTime;
            UFOParObject.SetActive(true);
        }
        else
        {
            ShowUFOBonusTime();
        }
    }

    private void RefreshLevelClearReward()
    {
        // The page data runs only when it is an Action. Other data, including null, is ignored.
        Action process = m_data as Action;
        if (process != null)
        {
            process.Invoke();
        }
    }

    private void PlayEarningsTextUp(string Txt, Vector3 pos)
    {
        // The pool may hand back a fresh instance with no parent. Such an instance is parented
        // next to the template and given unit scale, so it renders in the same space.
        Transform item = PoolHelper.Inst.Spawn(_earningTrans);
        if (item.parent == null)
        {
            item.SetParent(_earningTrans.parent);
            item.localScale = Vector3.one;
        }
        item.localPosition = pos;
        item.Find("Text").GetComponent<Text>().text = "+$" + Txt;
        // Each floating "+$" label goes back to the pool 0.5 seconds after it is spawned.
        PoolHelper.Inst.Recycle(_earningTrans, item, 0.5f);
    }

    private void RefreshBuyGunBtn(int gunid)
    {
        _curGunId = gunid;
        gunCell cell = gunConfig.getInstace().getCell(gunid);
        // Finds the config key of the row that matches this gun and parses it as the icon number.
        // For example, key "3" loads "UIAtlas/man/03".
        string id = CSUtils.getFirstIdWithValue(gunConfig.getInstace().AllData, cell);
        var iconRes = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(id));
        _oneKeyBuyIcon.sprite = Game.ResourceMgr.LoadSprite(iconRes);
        // Price is the shop price times one minus the shop price ratio buff. For example, 1000
        // with a 0.2 buff shows 800.
        _curNeedBuyMoneyData =
            PowerUpMgr.getShopPirce(gunid)*(1 - Global.gPlayerData.GetTotalBuffValue((int) FuncParser.Magic.shop_pirce_ratio));
        _oneKeyBuyText.text = _curNeedBuyMoneyData.getShowLabel() ;
    }

    private void PlayVideoComplete()
    {
    }

    private void RefreshMergeGunBuff()
    {
        // Recomputes earnings from the current board items and raises RefreshEarningsText with the
        // result.
        GameEvents.uiEvent.RefreshEarningsText(PowerUpMgr.getEarnings(_mergeGunMgr._curItemList));
    }

    private void RefreshSpeedTime()
    {
        RefreshSpeedUpBtn();
        RefreshMergeGunBuff();
    }

    private void RefreshSpeedUpBtn()
    {
        // With no speed buff left, the red dot shows. Otherwise the dot hides and the countdown is
        // drawn now.
        if (Global.gPlayerData.iOwnSpeedBuffTime <= 0)
        {
            btnSpeedUpDotObj.SetActive(true);
        }
        else
        {
            btnSpeedUpDotObj.SetActive(false);
            UpdateTime();
            // Any timer under this key is destroyed before a new one-second repeat is added.
            TimerMgr.Instance.Destroy("GameMainSpeedUpKey");
            TimerMgr.Instance.AddTimerRepeat("GameMainSpeedUpKey", 1, UpdateTime);
        }
    }

    /// <summary>
    /// Draws the remaining buff time each second. This method reads iOwnSpeedBuffTime but does not
    /// change it.
    /// </summary>
    private void UpdateTime()
    {
        _speedupCdText.text = CSUtils.ChageSecondsToMinutes((int)Global.gPlayerData.iOwnSpeedBuffTime);
        // When time reaches zero, the icon returns in place of the text and the countdown timer
        // stops itself.
        if (Global.gPlayerData.iOwnSpeedBuffTime <= 0)
        {
            if (_speedupCdText.gameObject.activeSelf)
            {
                _speedupCdText.gameObject.SetActive(false);
                _speedupIcon.gameObject.SetActive(true);
            }
            _speedupCdText.text = string.Empty;
            TimerMgr.Instance.Destroy("GameMainSpeedUpKey");
        }
        else if (!_speedupCdText.gameObject.activeSelf)
        {
            _speedupCdText.gameObject.SetActive(true);
            _speedupIcon.gameObject.SetActive(false);
        }
    }

    private void RefreshCollectRedDot()
    {
    }

    private void RefreshMissionRedDot()
    {
    }

    private void RefreshSpinDot()
    {
    }

    /// <summary>
    /// All three dots show when UISignIn.IsSameDay returns false. They are on the check-in button,
    /// the expand button and the side panel's close button.
    /// </summary>
    private void RefreshLoginDot()
    {
        mLoginDotObj.SetActive(!UISignIn.IsSameDay());
        mExpandDotObj.SetActive(!UISignIn.IsSameDay());
        mExpandDotObj1.SetActive(!UISignIn.IsSameDay());
    }

    private void RefreshLvExpSlider()
    {
        UserLevelDataCell cell = UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv);
    }

    private void HideAllRedDot()
    {
    }

    private void InitAllRedDot()
    {
        RefreshLoginDot();
        InitShopFreeGunRedDot();
    }

    private int getIsShowRedDot()
    {
        return 0;
    }

    private void DragCreateGun(int obj)
    {
        RefreshMergeGunBuff();
    }

    private void CombinationGun()
    {
        ShakePhone.ShakeLight();
    }

    /// <summary>
    /// Runs after a gun is removed on the trash can. It recomputes earnings and plays a drop effect
    /// on the trash image.
    /// </summary>
    private void DestoryGun(GunItem item)
    {
        RefreshMergeGunBuff();
        Vector3 position = new Vector3(0, 50, 0);
        Game.PlayEffect.PlayGameEffect(ObjType.gun_drop, position, Vector3.forward, _btnTrash.gameObject, 2);
        // The repeating timer calls EndDragGun after one second, and EndDragGun destroys this same
        // timer, so it fires once.
        TimerMgr.Instance.AddTimerRepeat("delayHideTrash", 1, EndDragGun);
        // Pending UFO free guns are created one at a time as space frees up. The id is the
        // free-drop level unless RefreshFreeGetGun stored a delayed gun id.
        if (Global.gPlayerData.iUFOFreeGuns > 0)
        {
            int id = PowerUpMgr.GetFreeDropGunLevel();
            UIMainMenu gameMain = PageMgr.allPages["UIMainMenu"] as UIMainMenu;
            if (gameMain != null && gameMain.mergeGunMgr.delayCreateGunId != -1)
            {
                id = gameMain.mergeGunMgr.delayCreateGunId;
            }
            GameEvents.uiEvent.CreateGun(id, CreateGunType.UFOFreeGuns,
                (GunItem new_item) =>
                {
                    if (new_item != null)
                    {
                        // The pending count drops only when a gun was placed. When it reaches 0,
                        // the stored delay id goes back to -1, so later creations use the
                        // free-drop level.
                        Global.gPlayerData.iUFOFreeGuns--;
                        if (Global.gPlayerData.iUFOFreeGuns == 0)
                        {
                            gameMain.mergeGunMgr.delayCreateGunId = -1;
                        }
                    }
                });
        }
    }

    private void EndDragGun()
    {
        TimerMgr.Instance.Destroy("delayHideTrash");
    }

    private void BeginDragGun()
    {
    }

    /// <summary>
    /// The argument is not used. The current gun becomes the highest unlocked id, and the level-up
    /// page opens only when that id is above ShowUpLevelPanelNeedLv.
    /// </summary>
    private void ChangeGuns(int obj)
    {
        int maxLockGunId = Global.gPlayerData.iMaxLockedGunId;
        Global.gPlayerData.iCurUsedGunId = Global.gPlayerData.iMaxLockedGunId;
        
        int levelNeedToShowLevelUp = globalConfig.getInstace().ShowUpLevelPanelNeedLv;

        if (maxLockGunId > levelNeedToShowLevelUp)
        {
            PageMgr.ShowPage<UILevelUp>();
        }
        InitShopFreeGunRedDot();
    }

    public void RefreshFreeDropGun()
    {
        // The free-drop timer fires from Awake onward, but it creates nothing before guide step 8.
        if (Global.gPlayerData.guideStep < 8)
        {
            return;
        }
        int id = PowerUpMgr.GetFreeDropGunLevel();
        Debug.Log("RefreshFreeDropGun  gunid=" + id);
        GameEvents.uiEvent.CreateGun(id, CreateGunType.FreeGuns, 
            (GunItem item) =>
            {
                if (item != null)
                {
                }
            });
    }

    /// <summary>
    /// Creates a gun bought for free from the shop.
    /// </summary>
    private void RefreshFreeGetGun(int gunId)
    {
        GameEvents.uiEvent.CreateGun(gunId, CreateGunType.ShopBuy,
                (GunItem item) =>
                {
                    if (item != null)
                    {
                        // Gun ids start at 1, so id 3 increments buyGunsNum[2]. The buy button is
                        // then re-evaluated.
                        Global.gPlayerData.buyGunsNum[gunId - 1]++;
                        RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveGun());
                    }
                    else
                    {
                        // If no gun was placed, the purchase is kept as a pending UFO free gun and
                        // its id is stored. DestoryGun then creates exactly this gun once space
                        // frees.
                        Global.gPlayerData.iUFOFreeGuns++;
                        UIMainMenu gameMain = PageMgr.allPages["UIMainMenu"] as UIMainMenu;
                        if (gameMain != null)
                        {
                            gameMain.mergeGunMgr.delayCreateGunId = gunId;
                        }
                    }
                });
        InitShopFreeGunRedDot();
    }

    private void InitShopFreeGunRedDot()
    {
        
    }

    public void GlodRinEffect(bool isShow)
    {
        gunglodEffect.SetActive(isShow);
    }

    private bool isOnTrash = false;
    private Vector3 TrashScale = new Vector3(1.1f, 1.1f, 1.1f);
    /// <summary>
    /// The trash can animates only when the hover state changes. Over it, the can grows to 1.1 with
    /// OutBack; otherwise it shrinks to 1 with InBack, both in 0.3 seconds.
    /// </summary>
    public void DoTrashAnim(bool isOn)
    {
        if (isOn != isOnTrash)
        {
            isOnTrash = isOn;
            if (isOnTrash)
            {
                _btnTrash.transform.DOScale(TrashScale, 0.3f).SetEase(Ease.OutBack);
            }
            else
            {
                _btnTrash.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InBack);
            }
        }
    }

    /// <summary>
    /// 指引手势移动动画 （长按动画）
    /// </summary>
    /// <param name="item1">从item1开始</param>
    /// <param name="item2">移动到item2</param>
    private void fingerMove(GameObject item1,GameObject item2, Action cb = null,
        Vector2 offset1 = new Vector2(),Vector2 offset2 = new Vector2())
    {
        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
        }
        // Setting the world position and then reading anchoredPosition turns each item's world
        // point into the finger's anchored space. The target is found first, and the start is set
        // last so the finger begins there.
        fingerImg.transform.position = item2.transform.position;
        Vector2 moveTo = fingerImg.rectTransform.anchoredPosition;
        moveTo = moveTo + offset2;
        fingerImg.rectTransform.anchoredPosition = moveTo;
        fingerImg.transform.position = item1.transform.position;
        Vector2 movePos = fingerImg.rectTransform.anchoredPosition;
        movePos = movePos + offset1;
        fingerImg.rectTransform.anchoredPosition = movePos;
        // The tween changes a local copy, and OnUpdate writes it back each frame. The callback
        // runs only on normal completion, because killing the tween skips OnComplete.
        _curMoveTween =
            DOTween.To(() => movePos, x => movePos = x, moveTo, 1f);
        fingerImg.color = Color.white;
        _curMoveTween.SetEase(Ease.OutSine);
        _curMoveTween.OnUpdate(() =>
        {
            fingerImg.rectTransform.anchoredPosition = movePos;
        });
        _curMoveTween.OnComplete(() =>
        {
            if (cb != null)
            {
                cb();
            }
        });
    }

    /// <summary>
    /// 指引手势浮入动画
    /// </summary>
    private void fingerFadeIn(GameObject item1, Action cb = null)
    {
        if (_curFadeInTween != null)
        {
            _curFadeInTween.Kill();
        }
        // The finger jumps to item1 and fades from alpha 0 to full over 0.3 seconds, then calls
        // cb.
        fingerImg.transform.position = item1.transform.position;
        Color endColor = Color.white;
        Color fadeColor = new Color(1, 1, 1, 0);
        _curFadeInTween =
            DOTween.To(() => fadeColor, x => fadeColor = x, endColor, 0.3f);
        _curFadeInTween.SetEase(Ease.InSine);
        _curFadeInTween.OnUpdate(() =>
        {
            fingerImg.color = fadeColor;
        });
        _curFadeInTween.OnComplete(() =>
        {
            if (cb != null)
            {
                cb();
            }
        });
    }

    /// <summary>
    /// 指引手势浮出动画
    /// </summary>
    private void fingerFadeOut(Action cb = null)
    {
        if (_curFadeOutTween != null)
        {
            _curFadeOutTween.Kill();
        }

        // Fades from full to alpha 0 over 0.5 seconds where the finger stands, then calls cb.
        Color endColor = new Color(1, 1, 1, 0);
        Color fadeColor = Color.white;
        _curFadeOutTween =
            DOTween.To(() => fadeColor, x => fadeColor = x, endColor, 0.5f);
        _curFadeOutTween.SetEase(Ease.InSine);
        _curFadeOutTween.OnUpdate(() =>
        {
            fingerImg.color = fadeColor;
        });
        _curFadeOutTween.OnComplete(() =>
        {
            if (cb != null)
            {
                cb();
            }
        });
    }

    /// <summary>
    /// 循环执行长按引导动画（浮入，移动，浮出）
    /// </summary>
    private void loopFingerGuide(GameObject item1, GameObject item2, 
        Vector2 offset1 = new Vector2(),
        Vector2 offset2 = new Vector2())
    {
        // Any running finger tweens are killed first. Then fade in, move, fade out, and call
        // itself again. The loop ends only when a kill stops the chain, because killed tweens do
        // not run their OnComplete.
        KillMergeGuideTweens();

        fingerFadeIn(item1, () =>
        {
            fingerMove(item1,item2, () =>
            {
                fingerFadeOut(() =>
                {
                    loopFingerGuide(item1, item2, offset1, offset2);
                });
            }, offset1, offset2);
        });
    }

    private void KillMergeGuideTweens()
    {
        if (_curFadeInTween != null)
        {
            _curFadeInTween.Kill();
            _curFadeInTween = null;
        }
        if (_curFadeOutTween != null)
        {
            _curFadeOutTween.Kill();
            _curFadeOutTween = null;
        }
        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
            _curMoveTween = null;
        }
    }

    /// <summary>
    /// 合成引导
    /// </summary>
    private void mergeFingerGuide(GameObject item1, GameObject item2)
    {
        // Rotation is reset, and the finger then slides from item1 to item2 in one second,
        // restarting forever. This tween is held only locally, not in the three tween fields.
        fingerImg.rectTransform.localEulerAngles = Vector3.zero;

        fingerImg.transform.position = item2.transform.position;
        Vector2 endPos = fingerImg.rectTransform.anchoredPosition;
        fingerImg.transform.position = item1.transform.position;
        Vector2 movePos = fingerImg.rectTransform.anchoredPosition;
        Tweener tw =
            DOTween.To(() => movePos, x => movePos = x, endPos, 1f);
        tw.SetEase(Ease.InSine);
        tw.SetLoops(-1,LoopType.Restart);
        tw.OnUpdate(() =>
        {
            fingerImg.rectTransform.anchoredPosition = movePos;
        });
    }

    private void guide(GameObject item1, GameObject item2, 
        Vector2 offset1 = new Vector2(), Vector2 offset2 = new Vector2())
    {
        // An already visible finger means a guide is running, so a second begin call does not
        // restart the loop.
        if (fingerImg.gameObject.activeSelf)
        {
            return;
        }
        fingerImg.gameObject.SetActive(true);
        loopFingerGuide(item1, item2, offset1, offset2);
    }

    private void EndGuide()
    {
        // Hiding the finger also re-enables the guard in guide, and killing the tweens ends the
        // loop.
        fingerImg.gameObject.SetActive(false);
        KillMergeGuideTweens();
    }

    private void ShowPhysicIconFlyAction(Action cb)
    {
        if (_physicMoveTween != null)
        {
            _physicMoveTween.Kill();
        }
        // Flies an energy star from the money group's star image to the start button over 1.5
        // seconds, then calls cb.
        var startImg = uiMoneyGroup._PhysicStarImg;
        _imgPhysicStar.gameObject.SetActive(true);
        _imgPhysicStar.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        // Placing the image at each world position and reading localPosition gives both ends in
        // local space, with the button as the end and the star image as the start.
        _imgPhysicStar.transform.position = _btnStartGame.transform.position;
        Vector3 movePos = _imgPhysicStar.transform.localPosition;
        _imgPhysicStar.transform.position = startImg.transform.position;
        Vector3 startPos = _imgPhysicStar.transform.localPosition;
        Vector3 lastPos = movePos - startPos;
        Vector3[] paths = new Vector3[3];
        paths[0] = startPos;
        // The curve passes through the midpoint shifted 100 units left, bending the Catmull-Rom
        // path.
        paths[1] = startPos + lastPos/2 + new Vector3(-100,0,0);
        paths[2] = movePos;
        float duration = 1.5f;

        _physicMoveTween =
        _imgPhysicStar.transform.DOLocalPath(paths,
                duration, PathType.CatmullRom, PathMode.Full3D,
                10).OnComplete(() => 
                {
                    _imgPhysicStar.gameObject.SetActive(false);
                    _btnStartGame.interactable = true;
                if (cb != null)
                {
                    cb();
                }
        });
        // The start button stays disabled for the whole flight, and OnComplete enables it again
        // before calling cb.
        _btnStartGame.interactable = false;
        _physicMoveTween.SetEase(Ease.OutSine);

        TweenScale.Begin(_imgPhysicStar.gameObject, duration, Vector3.one);
        // -1080 degrees with FastBeyond360 spins the star three full turns while it scales from
        // 0.4 to 1.
        _imgPhysicStar.transform.DORotate(new Vector3(0, 0, -1080), duration, RotateMode.FastBeyond360).SetEase(Ease.OutSine);

    }
    private void onStartGameClick(string obj)
    {
        // Energy is spent only when the player starts the newest stage, that is, when the passed
        // stage equals the unlocked stage. Replaying an earlier stage closes the menu and starts
        // the game at once.
        if (Global.gPlayerData.iPassStage == Global.gPlayerData.iUnlockStage)
        {
            // The guide step advances before the energy check, whether or not energy is available.
            if (Global.gPlayerData.getIsGuideSetp((int)GuideSetp.click_into_game))
            {
                GuideMgr.Inst.nextGuide(true, true);
                ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step8);
            }
            // If reducePhysical succeeds, the stage is bought and the game starts only after the
            // star animation ends. If it fails, the not-enough-energy page opens.
            if (Global.gPlayerData.reducePhysical())
            {
                Global.gPlayerData.buyStage();
                ShowPhysicIconFlyAction(()=>
                {
                    PageMgr.ClosePage<UIMainMenu>();
                    GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
                });
            }
            else
            {
                PageMgr.ShowPage<UIEnergyNotEnough>();
            }
        }
        else
        {
            PageMgr.ClosePage<UIMainMenu>();
            GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
        }
    }

    private void onBtnSettings(string obj)
    {
        SidePageObject.SetActive(false);
        PageMgr.ShowPage<UISettings>();
    }

    private void onBtnLogin(string obj)
    {
        SidePageObject.SetActive(false);
        PageMgr.ShowPage<UISignIn>();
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

    private void onBtnShop(string btnName)
    {
        Debug.Log("onBtnShop");
        PageMgr.ShowPage<UIShop>();
    }

    private void onBtnSpeedUp(string btnName)
    {
        Debug.Log("onBtnSpeedUp");
        PageMgr.ShowPage<UISpeedup>();
    }

    private void OnUFOClick(string obj)
    {
        // Clicking the UFO adds bonus time, hides it, and opens the bonus page.
        Global.gPlayerData.UFOBonusTime += GameDefine.GetUFOBonusTime;
        UFOParObject.SetActive(false);
        PageMgr.ShowPage<UIUFOBonus>();
    }

    private void OpenSidePanel(string str)
    {
        // Any running side tween is killed first, so a close cut short does not reach its
        // OnComplete and hide the panel.
        if (OpenOrCloseSideTween != null)
        {
            OpenOrCloseSideTween.Kill();
        }

        SidePageObject.SetActive(true);
        // The panel slides in from x = -470 to x = -320 over 0.3 seconds, with y fixed at 58.
        OpenSideTwTrans.anchoredPosition = new Vector2(-470, 58);

        float start = -470;
        OpenOrCloseSideTween =
            DOTween.To(() => start, x => start = x, -320, 0.3f);
        OpenOrCloseSideTween.OnUpdate(()=>
        {
            OpenSideTwTrans.anchoredPosition = new Vector2(start, 58);
        });
    }

    private void CloseSidePanel(string str)
    {
        if (OpenOrCloseSideTween != null)
        {
            OpenOrCloseSideTween.Kill();
        }

        // The panel slides from x = -320 back to -470 and is deactivated only once the slide
        // finishes.
        OpenSideTwTrans.anchoredPosition = new Vector2(-320, 58);

        float start = -320;
        OpenOrCloseSideTween = 
            DOTween.To(() => start, x => start = x, -470, 0.3f);
        OpenOrCloseSideTween.OnUpdate(() =>
        {
            OpenSideTwTrans.anchoredPosition = new Vector2(start, 58);
        });

        OpenOrCloseSideTween.OnComplete(() =>
        {
            SidePageObject.SetActive(false);
        });
    }

    /// <summary>
    /// Price shown on the buy button. onBtnOneKeyBuy works out the price again rather than reading
    /// this field.
    /// </summary>
    private MoneyData _curNeedBuyMoneyData;
    private void onBtnOneKeyBuy(string btnName)
    {
        Debug.Log("onBtnOneKeyBuy");
        // Same formula as RefreshBuyGunBtn, applied to the gun currently offered.
        MoneyData pirce = PowerUpMgr.getShopPirce(_curGunId) * (1 - Global.gPlayerData.GetTotalBuffValue((int)FuncParser.Magic.shop_pirce_ratio));
        if (Global.gPlayerData.nOwnMoney >= pirce)
        {
            _mergeGunMgr.CreateItem(_curGunId, CreateGunType.OneKeyBuy,
                (GunItem item) =>
                {
                    if (item != null)
                    {
                        // The old amount and a negative change string are sent to
                        // RefreshOwnMoneyText together with the true flag.
                        MoneyData oldMoneyData = Global.gPlayerData.nOwnMoney;
                        MoneyData costMoney = "-" + pirce.Value;
                        Global.gPlayerData.nOwnMoney -= pirce;
                        // The count is recorded before RefreshBuyGunBtn, which may change
                        // _curGunId, so the gun just bought is the one counted.
                        Global.gPlayerData.buyGunsNum[_curGunId - 1]++;
                        RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveGun());
                        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoneyData, costMoney, true);
                        SoundMgr.Inst.PlaySound("buygun");
                        if (Global.gPlayerData.getIsGuideSetp((int)GuideSetp.buy_one_key_succ))
                        {
                            if (UIGuide.isOnShow)
                            {
                                PageMgr.ClosePage<UIGuide>();
                            }
                            // During the buy guide step, the guide is given matching guns plus the
                            // dragged items, so it can point at a pair to merge next. With no pair
                            // the step advances and the guide shows again at the next merge.
                            List<GameObject> list = _mergeGunMgr.IsHaveSameGunIdItem();
                            list?.AddRange(GunItemDrag.AllListGame);
                            GuideMgr.Inst.nextGuide(list != null, true, list);
                            ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step5);
                        }
                        
                        // First the icon scale is tweened from 0 up to 0.9 over 0.2 seconds. A
                        // second 0.2-second tween then keeps the icon at its original scale on
                        // each update.
                        float number = 0f;
                        var scaleTween1 =
                            DOTween.To(() => number, x => number = x, 0.9f, 0.2f);
                        scaleTween1.SetEase(Ease.OutSine);
                        scaleTween1.OnUpdate(() =>
                        {
                            item.GunIconGameObject.transform.localScale = new Vector3(number, number, number);
                        });
                        scaleTween1.OnComplete(() =>
                        {
                            var scaleTween2 =
                                DOTween.To(() => number, x => number = x, 0.9f, 0.2f);
                            scaleTween2.SetEase(Ease.InSine);
                            scaleTween2.OnUpdate(() =>
                            {
                                item.GunIconGameObject.transform.localScale = item.originLocalScale;
                            });
                        });
                        PowerUpMgr.CheckNeedShowBuyGunFreeLevelUp(item);
                        UIRoot.CreatePromptText("UIPrefab/titleText", "购买角色成功");
                    }
                    else
                    {
                        // A null item means the board is full, so no money is taken.
                        UIRoot.CreatePromptText("UIPrefab/titleText", "合成区域已满");
                    }
                });
        }
        else
        {
            // Not enough gold means nothing is created.
            UIRoot.CreatePromptText("UIPrefab/titleText", "金币不足！");
        }
    }
}
