/*
 * Drives one row of a gun shop list. updateItem binds the row to a zero-based index, reads the
 * gun's config and its unlock state from PowerUpMgr, and then shows a coin price, a diamond price,
 * an unlocked marker or a locked black icon. A click goes through DoBuy, which raises the
 * CreateGun event and charges only when its callback gets a non-null GunItem; it then rebinds the
 * row. While the free-get timer is zero, a rewarded-ad button appears on at most one gun id, and a
 * successful ad adds time to that timer. Rows in coin state listen to RefreshOwnMoneyText so their
 * buy button follows the player's coins.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;
using UFrame.Util;

public class ShopItem : ItemCell
{
    GameObject _unlockShopBtn;
    Button _shopbtn,_VideoBtn;
    Image _gunsIcon;
    Image _priceIcon;
    GameObject _discountBg;
    GameObject _discountTxt;
    Text _Nametext, _Leveltext, _disountText,_priceText,_gunsNameText;
    /// <summary>
    /// _gunId is one-based (index + 1). _btnState holds the last PowerUpMgr.isShopUnLock result, so
    /// DoBuy acts on the state the row last showed.
    /// </summary>
    int _gunId,_btnState;
    /// <summary>
    /// Coin price after the buff discount. It is set only in coin state and is what refreshBuyClick
    /// compares against; it keeps its old value after the row leaves that state.
    /// </summary>
    MoneyData curNeedBuyMoneyData;

    /// <summary>
    /// Every lookup goes by child path, so a renamed prefab child makes Transform.Find return null
    /// and the GetComponent call throw. Listeners are attached once here, and updateItem only
    /// changes content and visibility.
    /// </summary>
    public override void Init(GameObject go)
    {
        base.Init(go);
        _shopbtn = transform.Find("shopBtn").GetComponent<Button>();
        _shopbtn.onClick.AddListener(() => { onBuyClick(_shopbtn.gameObject); });
        _VideoBtn = transform.Find("VideoBtn").GetComponent<Button>();
        _VideoBtn.onClick.AddListener(() => { onVideoClick(); });
        _gunsIcon = transform.Find("iconMask/Icon").GetComponent<Image>();
        _Nametext = transform.Find("nametext").GetComponent<Text>();
        _Leveltext = transform.Find("Leveltext").GetComponent<Text>();
        _disountText = transform.Find("discountText").GetComponent<Text>();
        _priceText = transform.Find("shopBtn/priceText").GetComponent<Text>();
        _discountBg = transform.Find("discountbg").gameObject;
        _discountTxt = transform.Find("discountText2").gameObject;
        _gunsNameText = transform.Find("gunsNameText").GetComponent<Text>();
        _priceIcon = transform.Find("shopBtn/btnicon").GetComponent<Image>();
        _unlockShopBtn = transform.Find("unLocked").gameObject;
    }

    void onVideoClick()
    {
        SoundMgr.Inst.PlaySound("button");
        // The start event is sent before the ad, and the matching end event is sent in
        // PlayComplete only on success.
        ThirdPartEventTool.UnitWatchAd("freerole_video");
        ThirdPartMgr.ShowRewardedAd((isSuc) => {
            PlayComplete(isSuc);
        });
    }

    void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            ThirdPartEventTool.UnitWatchAdEnd("freerole_video");
            // When the configured FreeGetGunTime is positive, the timer becomes nonzero, which
            // hides the video button on the next updateItem.
            Global.gPlayerData.fFreeGetGunTime += Config.globalConfig.getInstace().FreeGetGunTime;
            Config.gunCell gunCell = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
            GameEvents.uiEvent.RefreshFreeGetGun(gunCell.bonusfish_level);
            // updateItem takes a zero-based index, so bonusfish_level - 1 rebinds this row to gun
            // id bonusfish_level; for example, level 5 gives index 4 and _gunId 5.
            updateItem(gunCell.bonusfish_level - 1);
        }
        else
        {
            Debug.Log("免费获取枪广告播放失败");
        }
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        showOrHideDisount(false);//先屏蔽折扣功能
        _gunId = index + 1;
        // The branches below are: 0 for a coin purchase, 1 for a diamond purchase, 2 for the
        // unlocked marker with no buy button, and any other value for a locked row with a black
        // icon and lock text.
        int btnState = PowerUpMgr.isShopUnLock(_gunId);


        Config.gunCell gunCell = Config.gunConfig.getInstace().getCell(_gunId);
        _Nametext.text = gunCell.name;
        _Leveltext.text = "Lv." + _gunId;
        _btnState = btnState;
        // The icon path comes from the config key whose value is this gunCell, parsed as an int
        // and padded to two digits, so key "7" gives "UIAtlas/man/07". int.Parse throws if the key
        // is not numeric.
        string path = CSUtils.getFirstIdWithValue<string, Config.gunCell>(Config.gunConfig.getInstace().AllData, gunCell);
        string iconPath = "UIAtlas/man/" + int.Parse(path).ToString("D2");
        _gunsIcon.sprite = Game.ResourceMgr.LoadSprite(iconPath);

        if (btnState == 0)
        {
            _priceIcon.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/mergegun_coin");
            _gunsIcon.color = Color.white;
            Global.SetText(_gunsNameText,gunCell.name);
            // The price is the base shop price scaled by one minus the total GET_AWARD_DECREASE
            // buff, so a base of 1000 with a buff of 0.2 gives 800.
            curNeedBuyMoneyData = PowerUpMgr.getShopPirce(_gunId)*(1f-Global.gPlayerData.GetTotalBuffValue((int)BUFF_TYPE.GET_AWARD_DECREASE));
            _priceText.text = curNeedBuyMoneyData.getShowLabel();
            // When coins fall short the button stays visible but disabled; refreshBuyClick repeats
            // this check whenever coins change.
            if (Global.gPlayerData.nOwnMoney >= curNeedBuyMoneyData)
                _shopbtn.interactable = true;
            else
                _shopbtn.interactable = false;
            _shopbtn.gameObject.SetActive(true);
            _priceText.gameObject.SetActive(true);
            _unlockShopBtn.SetActive(false);
        }
        else if (btnState == 1)//钻石可解锁
        {
            _gunsIcon.color = Color.white;
            Global.SetText(_gunsNameText, gunCell.name);
            _priceIcon.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/mergegun_diamond");
            // The diamond price comes straight from config with no buff, and whether the player
            // can afford it is checked only in DoBuy.
            _priceText.text = gunCell.diamondprice.ToString();
            _shopbtn.gameObject.SetActive(true);
            _priceText.gameObject.SetActive(true);
            _unlockShopBtn.SetActive(false);
        }
        else if (btnState == 2)
        {
            _gunsIcon.color = Color.white;
            Global.SetText(_gunsNameText, gunCell.name);
            _shopbtn.gameObject.SetActive(false);
            _priceText.gameObject.SetActive(false);
            _unlockShopBtn.SetActive(true);
        }
        else
        {
            _shopbtn.gameObject.SetActive(false);
            _priceText.gameObject.SetActive(false);
            _unlockShopBtn.SetActive(true);
            _gunsIcon.color = Color.black;
            _gunsNameText.text = Global.GetLanguageText("shop_lock");
        }
        // Only coin-state rows listen for coin changes; every other state removes refreshBuyClick
        // so it stops toggling this button.
        if (btnState == 0)
        {
            // Removed first, so a row refreshed again in this state keeps a single handler.
            GameEvents.uiEvent.RefreshOwnMoneyText -= refreshBuyClick;
            GameEvents.uiEvent.RefreshOwnMoneyText += refreshBuyClick;
        }
        else
        {
            GameEvents.uiEvent.RefreshOwnMoneyText -= refreshBuyClick;
        }
        // The video button needs the timer to be exactly 0, and it shows only on the row whose gun
        // id equals bonusfish_level of the max-locked gun's config; -1 means no row gets it.
        float lefttime = Global.gPlayerData.fFreeGetGunTime;

        if (lefttime == 0)
        {
            Config.gunCell unLockGunCell = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
            if (unLockGunCell.bonusfish_level != -1)
            {
                if (_gunId == unLockGunCell.bonusfish_level)
                {
                    // On that row the video button replaces the buy button and the unlocked
                    // marker, overriding what the state branches above set.
                    _shopbtn.gameObject.SetActive(false);
                    _VideoBtn.gameObject.SetActive(true);
                    _unlockShopBtn.SetActive(false);
                }
                else
                    _VideoBtn.gameObject.SetActive(false);
            }
            else
            {
                _VideoBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            _VideoBtn.gameObject.SetActive(false);
        }
    }

    void onBuyClick(GameObject btnGo)
    {
        // DoBuy runs first, so the scale animation plays whether or not the purchase goes through.
        DoBuy();
        UGUIUtil.BtnScaleAnim(btnGo);
    }

    void DoBuy()
    {
        if (_btnState == 0)//金币购买
        {
            // The price is recomputed with the updateItem formula instead of being read from
            // curNeedBuyMoneyData. If CreateGun has no subscriber, the ?. call does nothing and
            // nothing is charged.
            MoneyData needMoney = PowerUpMgr.getShopPirce(_gunId) * (1f - Global.gPlayerData.GetTotalBuffValue((int)BUFF_TYPE.GET_AWARD_DECREASE));
            if (Global.gPlayerData.nOwnMoney >= needMoney)
            {
                GameEvents.uiEvent.CreateGun?.Invoke(_gunId, CreateGunType.ShopBuy, (GunItem item) => {
                    if (item != null)
                    {
                        // oldMoney is captured before the subtraction, and changeMoney is the
                        // price negated through its string form, so a Value of "800" becomes
                        // "-800".
                        MoneyData oldMoney = Global.gPlayerData.nOwnMoney;
                        MoneyData changeMoney = (MoneyData)("-" + needMoney.Value);
                        Global.gPlayerData.nOwnMoney -= needMoney;
                        // buyGunsNum is indexed by gun id minus 1. The row then shows the raised price.
                        Global.gPlayerData.buyGunsNum[_gunId - 1]++;
                        updateItem(_gunId - 1);
                        // This tells listeners about the new best-value gun and the coin change;
                        // the coin event also reaches refreshBuyClick on coin-state rows.
                        GameEvents.uiEvent.RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveGun());
                        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, changeMoney, true);
                        PowerUpMgr.CheckNeedShowBuyGunFreeLevelUp(item);
                        SoundMgr.Inst.PlaySound("button");
                        SoundMgr.Inst.PlaySound("buygun");
                        UIRoot.CreatePromptText("UIPrefab/titleText", "购买角色成功");
                    }
                    else
                    {
                        SoundMgr.Inst.PlaySound("button");
                        UIRoot.CreatePromptText("UIPrefab/titleText", "合成区域已满");
                    }
                });
            }
            else
            {
            }
        }
        else if (_btnState == 1)
        {
            int price = Config.gunConfig.getInstace().getCell(_gunId).diamondprice;
            if (Global.gPlayerData.iOwnDiamond >= price)
            {
                GameEvents.uiEvent.CreateGun?.Invoke(_gunId, CreateGunType.ShopBuy, (GunItem item) => {
                    if (item != null)
                    {
                        // Diamonds are deducted only after CreateGun returns a gun, so a full area
                        // costs nothing.
                        Global.gPlayerData.iOwnDiamond -= price;
                        GameEvents.uiEvent.RefreshDiamondText(Global.gPlayerData.iOwnDiamond.ToString());
                        UIRoot.CreatePromptText("UIPrefab/titleText", "购买角色成功");
                    }
                    else
                    {
                        UIRoot.CreatePromptText("UIPrefab/titleText", "合成区域已满");
                    }
                });
            }
            else
            {
                //钻石不够,提示客户端需要钻石则打开钻石二级界面
                if (Application.platform == RuntimePlatform.Android || !GameDefine.EnableDiamondShop)
                {
                    // Android builds, and builds with the diamond shop disabled, get only a
                    // prompt; on other platforms the diamond shop page opens.
                    UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
                }
                else {
                    PageMgr.ShowPage<UIDiamondShop>();
                }
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Toggles the three discount objects together; updateItem always passes false.
    /// </summary>
    void showOrHideDisount(bool isShow)
    {
        _discountTxt.SetActive(isShow);
        _disountText.gameObject.SetActive(isShow);
        _discountBg.SetActive(isShow);
    }

    /// <summary>
    /// The event arguments are ignored; the check compares current coins with curNeedBuyMoneyData
    /// from the last coin-state refresh.
    /// </summary>
    void refreshBuyClick(MoneyData oldMoney,MoneyData changeMoney,bool isPlayAnim)
    {
        if (Global.gPlayerData.nOwnMoney >= curNeedBuyMoneyData)
            _shopbtn.interactable = true;
        else
            _shopbtn.interactable = false;
    }
}
