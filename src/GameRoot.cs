/*
 * Keeps one persistent object that loads the player's saved data, runs per-frame countdowns and
 * queued callbacks, and saves on focus loss, pause and quit. Awake picks the saved JSON or a fresh
 * PlayerData, adds the timer component, runs Global.Init and keeps the object alive across scene
 * loads. Start then opens the first page when the game scene is active. Update and LateUpdate run
 * one-shot actions left in GameEvents.common and count the buff, free-gun and UFO timers in
 * gPlayerData down to zero, raising UI events as each one ends. Purchase callbacks add diamonds
 * through gPlayerData.
 */
using UnityEngine;
using Logger;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class GameRoot : MonoBehaviour
{

    private static GameRoot _Inst;

    public static GameRoot Inst
    {
        get
        {
            // With no instance yet, a new object is created; AddComponent runs Awake at once,
            // which already sets _Inst, so both assignments point to the same component.
            if (_Inst == null)
            {
                GameObject o = new GameObject("GameRoot");
                _Inst = o.AddComponent<GameRoot>();
            }
            return _Inst;
        }
    }

    private GameObject _rootObject;

    public GameObject RootObject
    {
        get { return _rootObject; }
    }

    /// <summary>
    /// When false, saved JSON is ignored and every launch starts a new PlayerData; a component
    /// created through Inst gets the default false.
    /// </summary>
    public bool isUsedData;
    public PlayerData gPlayerData = null;

    void Awake()
    {
        if (_Inst == null)
        {
            _Inst = this;
        }
        _rootObject = this.gameObject;

        var jsonData = PlayerPrefs.GetString("PlayerData");
        // Either branch leaves gPlayerData non-null, which every later method relies on without
        // checking.
        if (isUsedData && !string.IsNullOrEmpty(jsonData))
        {
            gPlayerData = JsonUtility.FromJson<PlayerData>(jsonData);
        }
        else
        {
            // Fires whenever saved data is not used, so turning isUsedData off also counts as a
            // first entry.
            ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.first_enter_game);
            gPlayerData = new PlayerData();
        }
        ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.enter_game);
        // InitData runs on both loaded and new data, after the events above.
        gPlayerData.InitData();
        LogWarp.Log("GameRoot iPlayerLv " + gPlayerData.iPlayerLv);
        LogWarp.Log("GameRoot iMaxLockedGunId " + gPlayerData.iMaxLockedGunId);

        _rootObject.AddComponent<TimerMgr>();
        isPause = false;
        isFocus = false;
        Global.Init();
        // The singleton has to outlive scene loads because it owns the player data and the save
        // calls.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // 连接内购商店: 商品经 GetProduct 交给钻石商店
        ThirdPartPay.GetInstance();
        var name = SceneMgr.Inst.CurAcitveSceneName;
        if ("gameScene" == name)
        {
            // Start runs after Awake, so Global.Init has already run before Global.gPlayerData is
            // read.
            bool isNewPlayer = Global.gPlayerData.isNewPlayer();
            if (isNewPlayer)
            {
                PageMgr.ShowPage<UIGameLayer>();
            }
            else
            {
                PageMgr.ShowPage<UIMainMenu>();
            }
        }
    }

    private bool isPause;
    private bool isFocus;
    private bool isRegisted;

    void OnEnable()
    {


        isPause = false;
        isFocus = false;


    }

    // Update is called once per frame
    void Update()
    {
        if ((null != GameEvents.common.NextFrameExecute))
        {
            var ac = GameEvents.common.NextFrameExecute;
            // The field is cleared before the call, so an action queued while ac runs waits for
            // the next frame instead of being lost or run twice.
            GameEvents.common.NextFrameExecute = null;
            ac();
        }

        // Each timer is clamped to zero and raises its event once: with 0.5 left and deltaTime 0.6
        // it reaches -0.1, is set to 0 and the event fires; on later frames the > 0 test is false.
        if (gPlayerData.iOwnSpeedBuffTime > 0)
        {
            gPlayerData.iOwnSpeedBuffTime -= Time.deltaTime;

            if (gPlayerData.iOwnSpeedBuffTime <= 0)
            {
                gPlayerData.iOwnSpeedBuffTime = 0;
                if (GameEvents.uiEvent.RefreshSpeedTime != null)
                {
                    GameEvents.uiEvent.RefreshSpeedTime();
                }
            }
        }
        if (gPlayerData.iOwnSpeedBuffTime5 > 0)
        {
            gPlayerData.iOwnSpeedBuffTime5 -= Time.deltaTime;

            if (gPlayerData.iOwnSpeedBuffTime5 <= 0)
            {
                gPlayerData.iOwnSpeedBuffTime5 = 0;
                GameEvents.uiEvent.RefreshSpeedTime();
                GameEvents.uiEvent.GlodRinEffect(false);
            }
        }
        if (null != GameEvents.common.UpdateEvent)
        {
            GameEvents.common.UpdateEvent(Time.deltaTime);
        }
        // This countdown only clamps; no event is raised when it ends.
        if (gPlayerData.fFreeGetGunTime > 0)
        {
            gPlayerData.fFreeGetGunTime -= Time.deltaTime;
            if (gPlayerData.fFreeGetGunTime <= 0)
            {
                gPlayerData.fFreeGetGunTime = 0;
            }
        }

        if (gPlayerData.UFOBonusTime > 0)
        {
            gPlayerData.UFOBonusTime -= Time.deltaTime;

            if (gPlayerData.UFOBonusTime <= 0)
            {
                gPlayerData.UFOBonusTime = 0;
                if (GameEvents.uiEvent.UFOBonusTime != null)
                {
                    GameEvents.uiEvent.UFOBonusTime();
                }
            }
        }

        if (gPlayerData.ShowUFOBonusTime > 0)
        {
            gPlayerData.ShowUFOBonusTime -= Time.deltaTime;

            if (gPlayerData.ShowUFOBonusTime <= 0)
            {
                gPlayerData.ShowUFOBonusTime = 0;
                if (GameEvents.uiEvent.ShowUFOBonusTime != null)
                {
                    GameEvents.uiEvent.ShowUFOBonusTime();
                }
            }
        }
    }

    void LateUpdate()
    {
        if (null != GameEvents.common.LateUpdateExecute)
        {
            var ac = GameEvents.common.LateUpdateExecute;
            GameEvents.common.LateUpdateExecute = null;
            ac();
        }
    }

    void OnDestroy()
    {
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // A return raises the offline earnings once, from OnApplicationPause(false), which follows
        // every resume; raising them here too would show them twice and cut the free-gun cooldown twice.
        if (!hasFocus)
        {
            gPlayerData.SaveData();
        }
    } // OnApplicationFocus

    void OnApplicationPause(bool pauseStatus)
    {
        // Resuming reports offline earnings and clears isRegisted, so the next pause or quit
        // registers again.
        if (!pauseStatus)
        {
            if (null != GameEvents.uiEvent.GetAllGunEarnings)
            {
                GameEvents.uiEvent.GetAllGunEarnings(PowerUpMgr.getEarningMoneyData());
            }
            isRegisted = false;
        }
        else
        {
            // Saved before RegistNotification, so the data is stored even if the app is killed
            // while in the background.
            gPlayerData.SaveData();
            RegistNotification();
        }
    } // OnApplicationPause

    void OnApplicationQuit()
    {
        gPlayerData.SaveData();
        // If a pause already registered and no resume followed, isRegisted makes this call return
        // at once.
        RegistNotification();
    } // OnApplicationQuit

    // Helper methods ============================================
    void RegistNotification()
    {
        // Guards against a second run between one resume and the next, since both pause and quit
        // call this.
        if (isRegisted) return;

        isRegisted = true;

        // 获取未来的日期
        System.DateTime currTime = System.DateTime.Now;
        System.DateTime nextTime = currTime.AddDays(1);

        // 凌晨8点触发一次的推送获取
        System.DateTime time8;
        // At 07:30 time8 is today at 08:00; at 10:00 it is tomorrow at 08:00.
        if (currTime.Hour < 8)
        {
            time8 = new System.DateTime(currTime.Year, currTime.Month, currTime.Day, 8, 00, 00);
        }
        else
        {
            time8 = new System.DateTime(nextTime.Year, nextTime.Month, nextTime.Day, 8, 00, 00);
        }

        // 凌晨9点(第一次可以领取, 但是未领取签到状态, 推送通知一下)
        System.DateTime time9;
        // The 09:00 time is today only when it is before 9 and UISignIn.IsSameDay() is false;
        // otherwise it is tomorrow at 09:00.
        if ((currTime.Hour < 9) && UISignIn.IsSameDay() == false)
        {
            time9 = new System.DateTime(currTime.Year, currTime.Month, currTime.Day, 09, 00, 00);
        }
        else
        {
            time9 = new System.DateTime(nextTime.Year, nextTime.Month, nextTime.Day, 09, 00, 00);
        }
    } // RegistNotification
	
	void GetProduct(Dictionary<PayItemType,Product> ShopItems)
    {
        // The shop gets the dictionary reference itself, not a copy.
        UIDiamondShopMgr.GetInstance().shopDic = ShopItems;
    }
    void BuyResult(PayItemType eType, UnityEngine.Purchasing.Product product,bool buySuccess)
    {
        if (buySuccess)
        {
            switch (eType)
            {
                case PayItemType.Invail:
                    break;
                // Only these coin packs add diamonds, in the amount the shop maps to the type;
                // Invail, GameVip and any other type add nothing.
                case PayItemType.Coin5700:
                case PayItemType.Coin30:
                case PayItemType.Coin180:
                case PayItemType.Coin420:
                case PayItemType.Coin960:
                case PayItemType.Coin2250:
                    gPlayerData.ChangeDiamond(UIDiamondShopMgr.GetInstance().GetDiamondByType(eType));
                    SoundMgr.Inst.PlaySound("ui_get_reward");
                    break;
                case PayItemType.GameVip:
                    break;
                default:
                    break;
            }
            UnityEngine.Debug.Log("[内购成功]：" + product.hasReceipt + "   " + product.receipt);
        }
        // The mask page closes whether or not the purchase succeeded.
        PageMgr.ClosePage<UIMask>();
    }
    void Restore(PayItemType eType, UnityEngine.Purchasing.Product product)
    {
        // Unlike BuyResult, this adds diamonds for any restored type without checking it.
        gPlayerData.ChangeDiamond(UIDiamondShopMgr.GetInstance().GetDiamondByType(eType));
    }
}
