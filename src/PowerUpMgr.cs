/*
 * Static helpers for the gun shop and power-up economy, reading gun, power-up, free-gun and global
 * config tables plus Global.gPlayerData. Prices and earnings come from config as a float plus a
 * unit count. getMoneydata turns these into a digit string that converts implicitly to MoneyData,
 * which is then scaled; price grows geometrically with the number of that gun already bought.
 * Other helpers pick the best price-to-earnings gun near the unlock threshold, count affordable
 * power-ups, and roll timed free upgrades and weighted free drop levels.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;

public class PowerUpMgr 
{
    public enum PowerUpEnum
    {
        PowerUp01,
        PowerUp02,
        PowerUp03,
        PowerUp04,
        PowerUp05,
        PowerUp06,
        PowerUp07,
    }

    public static int getShopLockgunid()
    {
        // Reads locklv from the gun row indexed by iMaxLockedGunId, so the threshold is a config
        // value rather than that id itself.
        return gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId).locklv;
    }

    public static int isShopUnLock(int gunid)
    {
        // Tiers are measured against the threshold: with threshold 10, ids up to 10 give 0, 11–12
        // give 1, 13–14 give 2, and 15 or more give 3.
        int config_max = getShopLockgunid();
        if(gunid <= config_max)
            return 0;
        if (gunid <= config_max + 2)
            return 1;
        if (gunid <= config_max + 4)
            return 2;
        return 3;
    }

    //获取商店价格
    public static MoneyData getShopPirce(int gunId)
    {
        gunCell gun = gunConfig.getInstace().getCell(gunId);

        //价格数据加载
        MoneyData moneyData = getMoneydata(gun.price, gun.priceunit);

        //购买数量、价格系数、实际价格
        int playerbuygunnum = Global.gPlayerData.buyGunsNum[gunId - 1];
        // buyGunsNum is zero-based, so gunId 1 reads element 0.
        float priceplus = gun.priceplus;
        // Price is multiplied by priceplus once per purchase: priceplus 1.1 after 3 purchases
        // gives a factor of 1.331.
        float temp = Mathf.Pow(priceplus, playerbuygunnum);
        moneyData = moneyData * temp;
        return moneyData;
    }

    //获取炮皇收益
    public static MoneyData getGunEarings(int gunid)
    {
        gunCell gun = gunConfig.getInstace().getCell(gunid);
        return getMoneydata(gun.earning, gun.earningunit);
    }

    public static MoneyData getMoneydata(float f, int n)
    {
        //数字转换字符串
        string s = f.ToString();
        char[] cArr = s.ToCharArray();
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        // Moves the decimal point right by n*3 digits and drops any further fraction: f=1.5, n=2
        // appends '1', then '5' (num 6→5), then five zeros, giving '1500000'.
        int num = n * 3;
        bool dt = false;
        for (int i = 0; i < cArr.Length; i++)
        {
            if (cArr[i] == '.')
            {
                dt = true;
            }
            else if (dt && num > 0)
            {
                str.Append(cArr[i]);
                num -= 1;
            }
            else if(!dt)
            {
                str.Append(cArr[i]);

            }
        }
        // Pads with zeros when the fraction is shorter than n*3 digits, e.g. f=2, n=1 gives
        // '2000'.
        while (num > 0)
        {
            str.Append(0);
            num -= 1;
        }
        return str.ToString(); 
    }

    //单位兑换
    private static string getPowString(float a, int n)
    {
        if (n == 0)
        {
            return Mathf.FloorToInt(a).ToString();
        }
        // Keeps three fractional digits by scaling by 1000 and raises the result to the n by
        // repeated multiplication. It then cuts 3*n trailing characters: a=1.5, n=2 gives
        // 1500*1500 = 2250000, and dropping six digits leaves '2'.
        MoneyData m1 = Mathf.FloorToInt(a * 1000);
        //长度统一 前面防止整数浮点误差 1000 * 1000 * 1000 000 000可能增加 000 000 000 000 导致后面常规字段截取错误
        MoneyData m2 = Mathf.FloorToInt(a * 1000); 
        for (int i = 1; i < n; ++i)
        {
            m2*=m1;
        }
        string tmp = m2.ToString();
        return tmp.Substring(0,tmp.Length - 3 * n);
    }


    //获取总收益
    public static MoneyData getEarningMoneyData()
    {
        List<int> listGunItem = Global.gPlayerData.curItemGunId;
        MoneyData earnings = 0;
        for (int i = 0, len = listGunItem.Count; i < len; i++)
        {
            // An id of 0 or less marks an empty gun slot and is skipped.
            if (listGunItem[i] > 0)
            {
                earnings += getGunEarings(listGunItem[i]);
            }
        }
        return earnings;
    }

    //计算所有炮口挂载的总收益
    public static string getEarnings(List<GunItem> list)
    {
        MoneyData earings = 0;
        for (int i = 0, len = list.Count; i < len; i++ )
        {
            if(list[i].GunId > 0)
            {
                earings += getGunEarings(list[i].GunId);
            }
        }

        // The speed-up flags add rather than multiply: both active gives ×7, only the first gives
        // ×2, only the second gives ×5, and neither leaves earnings unchanged.
        int rate = 0;
        if (Global.gPlayerData.isSpeedUpTime)
        {
            rate += 2;
        }

		if(Global.gPlayerData.isSpeedUpTime5)
		{
			rate += 5;
		}

        if(rate > 0)
        {
            earings *= rate;
        }

        return earings.getShowLabel();
    }

    /// <summary>
    /// 获取当前最具有性价比的鱼
    /// </summary>
    public static int getMostCostEffectiveGun()
    {
        int maxGunId = getShopLockgunid();
        // At most five guns are compared, from threshold−4 (but not below 1) up to the threshold;
        // e.g. threshold 3 checks ids 1–3.
        int minGunId = Mathf.Max(maxGunId - 4, 1);
        int ret = minGunId;
        MoneyData minrate = 9999999;
        for (int gunId = minGunId; gunId <= maxGunId; gunId++)
        {
            MoneyData price = getShopPirce(gunId);
            MoneyData earings = getGunEarings(gunId);
            MoneyData rate = price/ earings;
            Debug.Log("商店：" + price.ToString() + "收益：" + earings.ToString() + "性价比：" + rate.ToString());
            // The strict < keeps the earlier gunId on ties. If no ratio falls below 9999999,
            // minGunId is returned.
            if (rate < minrate)
            {
                minrate = rate;
                ret = gunId;
            }
        }

        return ret;
    }

	public static float GetPowerUpBuff(PowerUpEnum type)
	{
		float value = 0f;
		// Config rows are 1-based while PowerUpNum is indexed by the enum value, so PowerUp01
		// reads row 1 and element 0. The buff is linear: powermount × count.
		int id = (int)type + 1;
		int num = Global.gPlayerData.PowerUpNum[(int)type];
		gunpowerupCell gunPowerUpConfig = Config.gunpowerupConfig.getInstace().getCell(id);
		
		value = gunPowerUpConfig.powermount * num;

		return value;
	}

	public static int GetPowerUpDotNum()
	{
		int num = 0;
		int powerUpNum = gunpowerupConfig.getInstace().RowNum;
		MoneyData playerMoney = Global.gPlayerData.nOwnMoney;
		for(int i = 1; i <= powerUpNum; i++)
		{
			gunpowerupCell config = gunpowerupConfig.getInstace().getCell(i);
			int curNum = Global.gPlayerData.PowerUpNum[i - 1];
			// The next level costs powerupmoney × powerupmoneytime^level; a row is counted when
			// the player's money covers that cost.
			float rate = Mathf.Pow(config.powerupmoneytime, curNum);
			MoneyData cost = config.powerupmoney;
			cost *= rate;
			if(playerMoney >= cost)
			{
				num += 1;
			}
		}
		return num;
	}

    public static void CheckNeedShowBuyGunFreeLevelUp(GunItem item)
    {
        int maxGunId = Global.gPlayerData.iMaxLockedGunId;
        // Free upgrades only start once iMaxLockedGunId reaches 7.
        if (maxGunId < 7)
            return;
        long last = Global.gPlayerData.LastFreeUpgrade;
        long current = System.DateTime.Now.Ticks;
        // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. A stored value
        // of 0 skips the cooldown check.
        long delta = (current - last) / 10000000;
        if(last > 0 && delta < globalConfig.getInstace().FreeUpGradeGunTime)
        {
            return;
        }
        
        int config_max = PowerUpMgr.getShopLockgunid();
        // The row is chosen by how many ids the gun sits below the threshold; a missing row ends
        // the check.
        int dGunId = config_max - item.GunId;

        FreeGunsLevelUpCell config = FreeGunsLevelUpConfig.getInstace().getCell(dGunId);
        if(config == null)
        {
            return;
        }

        // The chance is out of 10000, so freelevelup_chance 2500 means 25%.
        int randomValue = UnityEngine.Random.Range(0, 10000);
        if (randomValue < (config.freelevelup_chance))
        {
            List<object> list = new List<object>();
            list.Add(config.plus_level);
            list.Add(item);
            // The timestamp is only written when the page opens, so failed rolls don't restart the
            // cooldown; the page receives [plus_level, item].
            Global.gPlayerData.LastFreeUpgrade = System.DateTime.Now.Ticks;
            PageMgr.ShowPage<UIGunLevelUp>(list);
            list = null;
        }
    }

    public static int GetFreeDropGunLevel()
    {
        freeGunsCell freeGunLevelRate = freeGunsConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);

        List<int> listLevel = new List<int>();
        List<int> listRate = new List<int>();
        listLevel.Add(freeGunLevelRate.random_level_01);
        listLevel.Add(freeGunLevelRate.random_level_02);
        listLevel.Add(freeGunLevelRate.random_level_03);
        listLevel.Add(freeGunLevelRate.random_level_04);
        listLevel.Add(freeGunLevelRate.random_level_05);
        
        listRate.Add(freeGunLevelRate.random_weight_01);
        listRate.Add(freeGunLevelRate.random_weight_02);
        listRate.Add(freeGunLevelRate.random_weight_03);
        listRate.Add(freeGunLevelRate.random_weight_04);
        listRate.Add(freeGunLevelRate.random_weight_05);
        
        // Non-positive weights are left out of both the total and the cumulative walk below.
        int rateTotal = 0;
        for (int i = 0; i < listRate.Count; i++)
        {
            if(listRate[i] > 0)
            {
                rateTotal += listRate[i];
            }
        }
        System.Random localRandom = new System.Random();
        // Next(0, total) returns 0 to total−1. With weights 50, 30, 20, a roll of 60 passes 50 and
        // falls under 80, picking index 1. A zero total makes Next return 0, no match occurs, and
        // index 0 is used.
        int randomValue = localRandom.Next(0, rateTotal);
        Debug.Log("randomNum=" + randomValue);
        int comparativeRate = 0;
        int randLevel = 0;
        int dropLevel = 0;
        for (int i = 0; i < listRate.Count; i++)
        {
            if (listRate[i] > 0)
            {
                comparativeRate += listRate[i];
                if(randomValue < comparativeRate)
                {
                    randLevel = i;
                    break;
                }
            }
        }

        dropLevel = listLevel[randLevel];

        listLevel = null;
        listRate = null;
        freeGunLevelRate = null;
        localRandom = null;
        return dropLevel;
    }
}
