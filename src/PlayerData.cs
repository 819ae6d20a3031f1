/*
 * Holds the player's saved progress (currency, energy, gun slots, guide step, wives and children,
 * buff timers) and the methods that change it. SaveData writes the whole object to PlayerPrefs as
 * JSON through JsonUtility. Changes to diamonds, money and energy are pushed to the UI through
 * GameEvents.uiEvent. Energy regenerates from lastRecoverTime, in seconds: setPhysicalNum catches
 * up whole elapsed intervals, physicalUpdate adds one point when a single interval has passed, and
 * reducePhysical spends one point. InitData must run before the gun slots are indexed.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public float iOwnSpeedBuffTime;
    public float iOwnSpeedBuffTime5;
    public float fFreeGetGunTime;
    //每天领取次数
    public int FreeGetCoinNum;
    public int FreeGetCoinTime;

    public int SpinRewardNum;
    //转盘重置时间戳
    public long NextSpinResetTime;
    public long LastFreeUpgrade;
    public float ShowUFOBonusTime;
    //-- UFO计时
    public float UFOBonusTime;
    public int iUFOFreeGuns;
    public int iPlayerExp;
    public int iPassStage;
    public int lastRecoverTime;
    public int slotMoney;
    //玩家自身的金币量
    public int slotNum;
    //玩家自身的页数
    public List<int> curItemGunId = new List<int>();
    //最多10个位置 枪的id list
    public int judgeLevel;
    public int triggerMarryId;
    public int triggerBirthId;
    public Game.StageData curStage;
    /// <summary>
    /// Sized once at construction from the gun config row count, giving one counter per config row.
    /// </summary>
    public int[] buyGunsNum = new int[Config.gunConfig.getInstace().RowNum];
    //玩家已获得枪的数量
    public int iOwnDiamond;
    public int iOwnCoin;
    /// <summary>
    /// Starting balance, converted from an int literal through MoneyData's implicit conversion.
    /// </summary>
    public MoneyData nOwnMoney = 20000;
    public int signInTimeDay;
    public int signInDays = 1;
    //已经签到的次数 最多10次
    public int lastAutoSign = -1;
    //最后一次自动签到的时间
    public bool isFirstView = true;
    //是否是首次查看
    public bool isPlaySound = true;
    //音乐开关
    public bool isShake = true;
    //震动开关
    public int iUnlockStage = 1;
    //解锁钻石关卡
    public int iCurUsedGunId = 1;
    //指针指向的枪
    public int iMaxLockedGunId = 1;

    public int iPlayerLv = 1;

    public int physical = GameDefine.MaxEnergyValue;
    public int freeTipsNum = 1;
    public List<MissionsMgr.MissionData> CompleteMissions = new List<MissionsMgr.MissionData>();
    /// <summary>
    /// Only the day of the month is kept, so the same day number in a different month compares
    /// equal.
    /// </summary>
    public int LastCompleteMissionTime = DateTime.Now.Day;

    public List<WifeChildInfo> wife = new List<WifeChildInfo>();

    public List<WifeChildInfo> children = new List<WifeChildInfo>();

    /// <summary>
    /// The constructor argument sets only the capacity; the list starts empty.
    /// </summary>
    public List<int> ActiveCollects = new List<int>(Config.collectConfig.getInstace().RowNum);
    //激活成功的 羁绊ID
    public List<int> ActiveTokenBuffs = new List<int>(Config.EquipmentInfoConfig.getInstace().RowNum);
    //激活成功的 代币BuffID

    //---道具升级等级 第一个 花费减免  第2个 最终倍数
    public int[] PowerUpNum = new int[Config.gunpowerupConfig.getInstace().RowNum];


    public int guideStep = 1;
    //当前引导索引
    public int iGuideId = 1;


    //---离线计时 最后离线时间+离线总时间 <= 当前时间 就可以更新
    public long _LastOffLineTime = DateTime.Now.Ticks;
    /// <summary>
    /// JsonUtility writes the public backing field, not this property; the setter only adds a log
    /// line on each assignment.
    /// </summary>
    public long LastOffLineTime
    {
        get
        {
            return _LastOffLineTime;
        }
        set {
            _LastOffLineTime = value;
            Debug.Log("LastOffLineTime" + value);
        }
    }

    //----判断钻石是否足够
    public bool JudgeDiamondIsFull(int consumeDiamond)
    {
        // Only checks the balance; nothing is spent.
        return (iOwnDiamond >= consumeDiamond);
    }
    public void ChangeDiamond(int diamond)
    {
        // Adds a signed amount with no floor or balance check; ConsumeDiamond is the checked
        // spending path.
        iOwnDiamond += diamond;
        GameEvents.uiEvent.RefreshDiamondText(iOwnDiamond.ToString());
    }
    //----消耗钻石
    public void ConsumeDiamond(int consumeDiamond)
    {
        // When the balance is short, nothing is deducted; the player is sent to the shop or shown
        // a prompt instead.
        if (iOwnDiamond >= consumeDiamond)
        {
            iOwnDiamond -= consumeDiamond;
            if(iOwnDiamond <= 0)
            {
                iOwnDiamond = 0;
            }
            GameEvents.uiEvent.RefreshDiamondText(iOwnDiamond.ToString());
        }
        else
        {
            // The shop opens only on non-Android platforms with the shop flag on; on Android the
            // text prompt is always shown.
            if(Application.platform != RuntimePlatform.Android && GameDefine.EnableDiamondShop)
            {
                PageMgr.ShowPage<UIDiamondShop>();//弹出钻石购买的界面
            }
            else
            {
                UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
            }
        }
    }
    //改变玩家自身的金币
    public void ChangeMoney(MoneyData c)
    {
        // The old value is captured before the add so the UI can animate from it by the delta c;
        // ChangeMoney2 differs only in passing false for the UI effect.
        MoneyData oldMoney = nOwnMoney;
        nOwnMoney += c;
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, c, true);//刷新用户UI界面的展示数据
    }
    //无UI表现改变玩家自身的金币
    public void ChangeMoney2(MoneyData c)
    {
        MoneyData oldMoney = nOwnMoney;
        nOwnMoney += c;
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, c, false);//刷新用户UI界面的展示数据
    }
    //消耗金币
    public void ConsumeMoney(MoneyData c)
    {
        MoneyData oldMoney = nOwnMoney;
        // The UI receives a negated delta built from the string form with a leading minus, while
        // the balance itself uses the subtraction operator; no balance check is made here.
        MoneyData reduceNum = "-" + c.Value;//减少金币
        nOwnMoney -= c;
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, reduceNum, true);//刷新用户UI界面的展示数据
    }
    //增加体力
    public void addPhysical(int num_, bool isLimit_ = false)
    {
        // Without isLimit_ energy may go above the maximum; with a maximum of 30, 28 + 5 gives 33
        // unlimited or 30 limited.
        physical += num_;
        if (isLimit_)
        {
            physical = Math.Min(physical, GameDefine.MaxEnergyValue);
        }
        // Invoked only when something has subscribed to the event.
        if (GameEvents.uiEvent.RefreshPhysicalText != null)
        {
            GameEvents.uiEvent.RefreshPhysicalText();
        }
    }
    //减少体力
    public bool reducePhysical()
    {
        // Regeneration is applied first so the spend is checked against the current count.
        int tempPhysical = setPhysicalNum();
        if (tempPhysical > 0)
        {
            // While energy is full no recovery timer runs, so spending from full starts the timer
            // at this moment.
            if (tempPhysical == GameDefine.MaxEnergyValue)
            {
                lastRecoverTime = (int)(CSUtils.GetTimestamp() / 1000);
            }
            physical -= 1;
            if (GameEvents.uiEvent.RefreshPhysicalText != null)
            {
                GameEvents.uiEvent.RefreshPhysicalText();
            }
            return true;
        }
        return false;
    }
    //获取当前体力数
    public int setPhysicalNum()
    {
        int currTime = (int)(CSUtils.GetTimestamp() / 1000);
        int intervalTime = GameDefine.IntervalTime;
        int tempTime = currTime - lastRecoverTime;
        // A lastRecoverTime of 0 means the timer was never started; at least one full interval
        // must have passed.
        if (lastRecoverTime > 0 && physical < GameDefine.MaxEnergyValue && tempTime > intervalTime)
        {
            // With an interval of 300 s and 750 s elapsed, 2 points are added and lastRecoverTime
            // becomes now minus 150, keeping the 150 s already earned toward the next point.
            physical += (int)Math.Floor(tempTime / (float)intervalTime);
            if (physical < GameDefine.MaxEnergyValue)
            {
                lastRecoverTime = currTime - tempTime % intervalTime;
            }
            else
            {
                // Capped at the maximum; lastRecoverTime is left as is and is reset by
                // reducePhysical on the next spend from full.
                physical = GameDefine.MaxEnergyValue;
            }
        }
        return physical;
    }
    //体力恢复
    public int physicalUpdate()
    {
        int currTime = (int)(CSUtils.GetTimestamp() / 1000);
        int intervalTime = GameDefine.IntervalTime;
        int surplusTime = 0;
        if (physical < GameDefine.MaxEnergyValue && lastRecoverTime > 0)
        {
            // Seconds left until the next point; with an interval of 300 and 120 elapsed this is
            // 180. It stays 0 when energy is full or the timer is unset.
            surplusTime = (int)Math.Ceiling((float)intervalTime - (float)(currTime - lastRecoverTime));
            if (surplusTime <= 0)
            {
                // Resets to now, dropping any overshoot. The +1 cannot pass the maximum because
                // physical was below it.
                lastRecoverTime = (int)(CSUtils.GetTimestamp() / 1000);
                physical += 1;
            }
        }
        return surplusTime;
    }
    //检查是否是新玩家
    public bool isNewPlayer()
    {
        // Counts as a new player until a stage has been passed.
        return iPassStage == 0;
    }
    public void buyStage()
    {
        iUnlockStage += 1;//解锁下一个关卡 然后刷新UI
    }
    //初始化玩家数据
    public void InitData()
    {
        // Fills the slots only when the list is empty, so loaded slot data is kept.
        if (curItemGunId.Count == 0)
        {
            for (int i = 0; i < GameDefine.Merge_Total_Num; ++i)
            {
                curItemGunId.Add(0);//槽内的枪填充值 默认没有枪
            }
        }
        // At guide step 1 the first three slots get gun id 1; this needs Merge_Total_Num of at
        // least 3.
        if (guideStep == 1)
        {
            curItemGunId[0] = 1;
            curItemGunId[1] = 1;
            curItemGunId[2] = 1;
        }
    }
    //玩家数据保存
    public void SaveData()
    {
        // Saving is skipped in the scene named "editorScene".
        string curSceneName = SceneMgr.Inst.CurAcitveSceneName;
        if (curSceneName == "editorScene")
        {
            return;
        }
        // Stamped before serializing so the saved JSON holds the save time.
        LastOffLineTime = DateTime.Now.Ticks;
        string strJson = JsonUtility.ToJson(this);
        PlayerPrefs.SetString("PlayerData", strJson);
    }
    //---判断是否有该老婆  并返回 老婆信息
    public WifeChildInfo getMarryWifeInfo(int id)
    {
        // Invalid ids return null, the same as wives that are not owned.
        if (!MarryUtils.isValidWife(id))
        {
            return null;
        }
        WifeChildInfo m = null;
        List<WifeChildInfo> list = wife;
        for (int i = 0; i < list.Count; ++i)
        {
            WifeChildInfo info = list[i];
            if (info.id == id)
            {
                m = info;
                break;
            }
        }
        return m;
    }
    //增加老婆
    public void addWife(int id)
    {
        // One entry per id; repeats raise count and add a timestamp, so calling addWife(3) twice
        // gives one entry with count 2 and two times.
        if (MarryUtils.isValidWife(id))
        {
            WifeChildInfo info = getMarryWifeInfo(id);
            if (info == null)
            {
                info = new WifeChildInfo();
                info.id = id;
                info.count = 0;
                info.addTimes = new List<long>();
                wife.Add(info);
            }
            info.count++;//老婆数量++
            info.addTimes.Add(CSUtils.GetTimestamp());
        }
    }
    //判断是否有该儿子 并返回 孩子信息
    public WifeChildInfo getChildInfo(int id)
    {
        // Invalid ids return null, the same as children that are not owned.
        if (!BirthUtils.isValidChild(id))
        {
            return null;
        }
        WifeChildInfo m = null;
        List<WifeChildInfo> list = children;
        for (int i = 0; i < list.Count; ++i)
        {
            WifeChildInfo info = list[i];
            if (info.id == id)
            {
                m = info;
                break;
            }
        }
        return m;
    }
    //增加儿子
    public void addChild(int id)
    {
        // Same one-entry-per-id counting as addWife, applied to the children list.
        if (BirthUtils.isValidChild(id))
        {
            WifeChildInfo info = getChildInfo(id);
            if (info == null)
            {
                info = new WifeChildInfo();
                info.id = id;
                info.count = 0;
                info.addTimes = new List<long>();
                children.Add(info);
            }
            info.count++;
            info.addTimes.Add(CSUtils.GetTimestamp());
        }
    }
    public void setJudgeLevel(int lv_)
    {
        // Values of zero or below are ignored and leave judgeLevel unchanged.
        if (lv_ > 0)
        {
            judgeLevel = lv_;
        }
    }
    public bool getIsGuide()
    {
        // Any step below 10000 counts as still in the guide.
        return guideStep < 10000;
    }
    public bool getIsGuideSetp(int step_)
    {
        return guideStep == step_;
    }
    /// <summary>
    /// Sums the collect buff, a token buff only for type 1 (discount) or 2 (profit), and a
    /// power-up: type 1 takes PowerUp01 and every other type takes PowerUp02.
    /// </summary>
    public float GetTotalBuffValue(int type)
    {
        float totalValue = 0;

        //羁绊加..光环 枪 买的商品等等
        totalValue += CollectMgr.GetCollectAddBuffValue(type);

        switch (type)
        {
            case 1://折扣
                totalValue += TokenCoinMgr.getInstance().GetTokenDataAddBuffValue(TokenCoinType.Discount);
                break;

            case 2://收益
                totalValue += TokenCoinMgr.getInstance().GetTokenDataAddBuffValue(TokenCoinType.Profit);
                break;

            default:
                break;
        }

        if (type == 1)
        {
            totalValue += PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp01);
        }
        else
        {
            totalValue += PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp02);
        }

        return totalValue;
    }

    /// <summary>
    /// True while the remaining buff time is above zero.
    /// </summary>
    public bool isSpeedUpTime
    {
        get
        {
            return iOwnSpeedBuffTime > 0;
        }
    }
    public bool isSpeedUpTime5
    {
        get
        {
            return iOwnSpeedBuffTime5 > 0;
        }
    }
}
