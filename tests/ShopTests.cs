/*
 * Drives the shop, coin exchange, diamond shop, sign-in and settings pages through host commands
 * on a returning player's world, and checks PlayerData and the screen text after each tap.
 * World.Returning takes a callback that edits the player data before the world starts. Tests use
 * it to set money, diamonds, coins, the unlock level and a board of twelve zero slots. OnBoard
 * counts the board slots holding one gun id, so a purchase shows up as one more filled slot. Money
 * is compared by subtracting MoneyData values and reading the result's Value string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    private static int OnBoard(int gunId)
    {
        // Counts matching ids in curItemGunId. With the boards below starting as twelve zeros, a
        // single bought gun gives a count of one.
        return Global.gPlayerData.curItemGunId.Count(id => id == gunId);
    }

    [Fact]
    public void GunsTabBuysWithMoneyAndDiamondsAndGivesTheFreeGun()
    {
        Host host = World.Returning(d =>
        {
            d.iMaxLockedGunId = 8;   // 解锁等级 5: 1-5 用钱, 6-7 用钻石, 10 起未解锁
            // Twelve slots of id 0 form the board that bought guns are placed on.
            d.curItemGunId = new List<int>(new int[12]);
            d.nOwnMoney = (MoneyData)"1000";
            d.iOwnDiamond = 100;
        });
        string shop = host.Run("tap btn_shop");
        // Shop rows are zero-based, so item0 sells gun 1 and item5 sells gun 6. Gun 1 costs 100
        // money, gun 6 is priced in diamonds, and item10 is still locked with no buy button.
        Assert.Contains("GunsScrollView/item0/shopBtn/priceText \"100\"", shop);
        Assert.Contains("GunsScrollView/item5/shopBtn/btnicon sprite mergegun_diamond", shop);
        Assert.Contains("GunsScrollView/item10/unLocked", shop);
        Assert.DoesNotContain("GunsScrollView/item10/shopBtn", shop);

        MoneyData before = Global.gPlayerData.nOwnMoney;
        string screen = host.Run("tap GunsScrollView/item0/shopBtn");
        // The purchase takes 100 money and records one buy of gun 1 in buyGunsNum[0]. The row's
        // price then rises from 100 to 107.
        Assert.Equal("100", (before - Global.gPlayerData.nOwnMoney).Value);
        Assert.Equal(1, OnBoard(1));
        Assert.Equal(1, Global.gPlayerData.buyGunsNum[0]);
        Assert.Contains("GunsScrollView/item0/shopBtn/priceText \"107\"", screen);

        host.Run("tap GunsScrollView/item5/shopBtn");
        // Gun 6 costs its diamondprice from the gun config, taken from the 100 diamonds set above.
        Assert.Equal(100 - Config.gunConfig.getInstace().getCell(6).diamondprice, Global.gPlayerData.iOwnDiamond);
        Assert.Equal(1, OnBoard(6));

        // 免费领取: 解锁枪 8 的 bonusfish_level 是 4
        screen = host.Run("tap GunsScrollView/item3/VideoBtn");
        // The video button gives gun 4 without payment and starts the FreeGetGunTime cooldown,
        // compared to one decimal place. The button then disappears from that row.
        Assert.Equal(1, OnBoard(4));
        Assert.Equal(Config.globalConfig.getInstace().FreeGetGunTime, Global.gPlayerData.fFreeGetGunTime, 1);
        Assert.DoesNotContain("item3/VideoBtn", screen);
    }

    [Fact]
    public void ProfitTokenRaisesTheEarningsOfGuns()
    {
        Host host = World.Returning(d =>
        {
            d.iMaxLockedGunId = 8;
            d.curItemGunId = new List<int>(new int[12]);   // 空棋盘: 只有新买的枪在赚钱
            d.nOwnMoney = (MoneyData)"10000";
            d.iOwnCoin = 1;
        });
        host.Run("tap btn_shop");
        string screen = host.Run("tap tabbg/OtherText");
        // The first row of the Other tab is the Profit token at level 1, costing one coin.
        Assert.Contains("OtherScrollView/item0/collectNameText \"Profit(lv.1)\"", screen);
        Assert.Contains("OtherScrollView/item0/BuyBtn/Text \"1\"", screen);

        // Buying spends the single coin, adds token id 1 to ActiveTokenBuffs, moves the row to
        // level 2 and marks it as activated.
        screen = host.Run("tap OtherScrollView/item0/BuyBtn");
        Assert.Equal(0, Global.gPlayerData.iOwnCoin);
        Assert.Equal(new List<int> { 1 }, Global.gPlayerData.ActiveTokenBuffs);
        Assert.Contains("OtherScrollView/item0/collectNameText \"Profit(lv.2)\"", screen);
        Assert.Contains("ActivatedBtn", screen);

        // 货郎 (枪 5) 每 2 秒赚 51 × 2 = 102, 加 5% 收益
        host.Run("tap tabbg/GunsText");
        // item4 buys gun 5 with money. The money right after the purchase is the baseline for its
        // earnings.
        host.Run("tap GunsScrollView/item4/shopBtn");
        Assert.Equal(1, OnBoard(5));
        MoneyData bought = Global.gPlayerData.nOwnMoney;
        host.Run("wait 2.1");
        // Within 2.1 seconds gun 5 pays once: 102 × 1.05 = 107.1, shown as 107.
        Assert.Equal("107", (Global.gPlayerData.nOwnMoney - bought).Value);
    }

    [Fact]
    public void TooFewCoinsOpensTheExchangeWhichTurnsMoneyIntoCoins()
    {
        Host host = World.Returning(d =>
        {
            d.curItemGunId = new List<int>(new int[12]);
            // 85,000 money is enough for 8 coins at 10,000 each, but not for the 300,000 typed
            // later.
            d.nOwnMoney = (MoneyData)"85000";
        });
        host.Run("tap btn_shop");
        host.Run("tap tabbg/OtherText");
        host.Run("tap OtherScrollView/item1/BuyBtn");   // 折扣 lv.1 要 8 个代币
        // While the exchange page is open, the main menu is hidden.
        Assert.True(PageMgr.isPageVisible<UICoinExchange>());
        Assert.False(PageMgr.isPageVisible<UIMainMenu>());
        // 30 万个要 30 亿, 钱不够
        string screen = host.Run("type CenterNumBox/InputField 300000");
        Assert.Contains("Image/CurCostMoneyText \"3,000M\"", screen);
        Assert.Contains("ExchangeBtn button(disabled)", screen);

        // maxBtn fills in 8, the most that 85,000 buys at 10,000 a coin, costing 80,000.
        screen = host.Run("tap CenterNumBox/maxBtn");
        Assert.Contains("CenterNumBox/InputField input \"8\"", screen);
        Assert.Contains("Image/CurCostMoneyText \"80,000\"", screen);
        // Plus would make 9 at 90,000, more than the 85,000 held. Subtract brings it back to 8,
        // and the exchange button is enabled.
        host.Run("tap CenterNumBox/plusBtn");
        screen = host.Run("tap CenterNumBox/subtractBtn");
        Assert.Contains("ExchangeBtn button", screen);
        Assert.DoesNotContain("ExchangeBtn button(disabled)", screen);
        // Exchanging 8 coins leaves 85,000 − 80,000 = 5,000 money, and the new coin count is
        // already in the PlayerData string in PlayerPrefs.
        host.Run("tap Image/ExchangeBtn");
        Assert.Equal(8, Global.gPlayerData.iOwnCoin);
        Assert.Equal("5000", Global.gPlayerData.nOwnMoney.Value);
        Assert.Contains("\"iOwnCoin\":8", PlayerPrefs.GetString("PlayerData"));

        // Closing returns to the main menu. The discount row that needed 8 coins can now be
        // bought, which spends all 8 and activates token 9.
        host.Run("tap Image/CloseBtn");
        Assert.True(PageMgr.isPageVisible<UIMainMenu>());
        host.Run("tap OtherScrollView/item1/BuyBtn");
        Assert.Equal(0, Global.gPlayerData.iOwnCoin);
        Assert.Contains(9, Global.gPlayerData.ActiveTokenBuffs);
    }

    [Fact]
    public void DiamondShopCreditsOnlyAPaidPurchase()
    {
        // Starting with 5 diamonds makes a credit show as a difference.
        Host host = World.Returning(d => d.iOwnDiamond = 5);
        PageMgr.ShowPage<UIDiamondShop>();   // GameDefine.EnableDiamondShop 关着, 由代码打开
        string screen = host.Run("look");
        Assert.Contains("ScrollView/item0/name \"X30\"", screen);
        Assert.Contains("ScrollView/item5/name \"X5700\"", screen);

        // The tap goes through InputDriver and shows UIMask while the purchase is pending. Without
        // a paid answer the mask clears within 0.1 seconds and no diamonds are added.
        InputDriver.Tap(Host.Find("ScrollView/item0/ShopButton"));
        Assert.True(PageMgr.isPageVisible<UIMask>());
        host.Run("wait 0.1");
        Assert.False(PageMgr.isPageVisible<UIMask>());
        Assert.Equal(5, Global.gPlayerData.iOwnDiamond);

        // TestAnswerPaid makes the next purchase of Coin180 succeed, so item1 credits 180: 5 + 180
        // = 185. The mask is already gone when the tap returns.
        StandardPurchasingModule.TestAnswerPaid("Coin180");
        host.Run("tap ScrollView/item1/ShopButton");
        Assert.False(PageMgr.isPageVisible<UIMask>());
        Assert.Equal(185, Global.gPlayerData.iOwnDiamond);
    }

    /// <summary>The sign-in date as the save keeps it, yyyyMMdd.</summary>
    private static int Date(DateTime d)
    {
        // Packs the date into one int that equals signInTimeDay only when year, month and day all
        // match.
        return d.Year * 10000 + d.Month * 100 + d.Day;
    }

    [Fact]
    public void SignInOnDayOneAndDaySeven()
    {
        // Zero diamonds let each sign-in reward be read directly from iOwnDiamond.
        Host host = World.Returning(d => d.iOwnDiamond = 0);
        host.Run("tap expandBg/btn_expand");
        string screen = host.Run("tap SidePage/Image/btn_checkin");
        Assert.Contains("panel/Item7/rewardbg/num \"x20\"", screen);
        screen = host.Run("tap bottom_btns/signInButton");
        // Claiming day 1 gives 10 diamonds, moves signInDays to 2 and stamps today's date. The
        // button then disables, and the page closes itself within 0.8 seconds.
        Assert.Equal(10, Global.gPlayerData.iOwnDiamond);
        Assert.Equal(2, Global.gPlayerData.signInDays);
        Assert.Equal(Date(DateTime.Now), Global.gPlayerData.signInTimeDay);
        Assert.Contains("panel/Item1/rewardbg/num \"已领取\"", screen);
        Assert.Contains("bottom_btns/signInButton button(disabled)", screen);
        host.Run("wait 0.8");
        Assert.False(PageMgr.isPageVisible<UISignIn>());

        // 第 7 天: 昨天领了第 6 天; 看视频双倍领取
        Global.gPlayerData.signInDays = 7;
        Global.gPlayerData.signInTimeDay = Date(DateTime.Now.AddDays(-1));
        host.Run("tap expandBg/btn_expand");
        host.Run("tap SidePage/Image/btn_checkin");
        screen = host.Run("tap bottom_btns/doubleButton");
        // The double claim on day 7 pays 2 × 20 = 40 on top of the 10 from day one.
        Assert.Equal(10 + 40, Global.gPlayerData.iOwnDiamond);
        Assert.Contains("panel/Item7/rewardbg/num \"已领取\"", screen);
    }

    [Fact]
    public void SignInOpensAgainOnTheSameDayOfAnotherMonth()
    {
        // Only the year differs from today and the sign-in button is enabled, so a stamp from a
        // year ago counts as a different day.
        Host host = World.Returning(d => d.signInTimeDay = Date(DateTime.Now.AddYears(-1)));
        host.Run("tap expandBg/btn_expand");
        string screen = host.Run("tap SidePage/Image/btn_checkin");
        Assert.Contains("bottom_btns/signInButton button", screen);
        Assert.DoesNotContain("bottom_btns/signInButton button(disabled)", screen);
    }

    [Fact]
    public void TheShopOpensOnTheTabLastChosen()
    {
        Host host = World.Returning();
        string shop = host.Run("tap btn_shop");
        Assert.Contains("GunsScrollView/item0", shop);
        Assert.DoesNotContain("OtherScrollView", shop);
        host.Run("tap tabbg/OtherText");
        host.Run("tap btnClose");
        // The wait lets the close finish before handlers are counted.
        host.Run("wait 1");
        // Counts RefreshOwnMoneyText subscribers whose target is a ShopItem. Equal counts before
        // and after reopening mean reopening the shop leaves the number of row handlers unchanged.
        Func<int> rows = () => GameEvents.uiEvent.RefreshOwnMoneyText.GetInvocationList().Count(d => d.Target is ShopItem);
        int handlers = rows();
        shop = host.Run("tap btn_shop");
        Assert.Equal(handlers, rows());
        // The reopened shop shows the Other tab chosen before it was closed.
        Assert.Contains("OtherScrollView/item0", shop);
        Assert.DoesNotContain("GunsScrollView", shop);
    }

    [Fact]
    public void SoundSwitchSilencesSoundMgr()
    {
        Host host = World.Returning(d => { });
        // True while any AudioSource on SoundMgr.Inst is playing.
        Func<bool> playing = () => SoundMgr.Inst.GetComponents<AudioSource>().Any(s => s.isPlaying);
        host.Run("tap expandBg/btn_expand");
        host.Run("tap SidePage/Image/btn_setting");
        Assert.True(playing());

        // The switch clears isPlaySound at once. After 1.5 seconds the checkmark shows
        // settings_close and all sources have stopped, and a later PlaySound call still plays
        // nothing.
        host.Run("tap PlaySoundBox/CtrlBg");
        Assert.False(Global.gPlayerData.isPlaySound);
        string screen = host.Run("wait 1.5");
        Assert.Contains("PlaySoundBox/CtrlBg/Checkmark sprite settings_close", screen);
        Assert.False(playing());
        SoundMgr.Inst.PlaySound("ui_get_reward");
        Assert.False(playing());
    }
}
