/*
 * End-to-end tests of the main-menu merge board, driven through a Host that takes text commands
 * (tap, drag, wait, look, pause, resume, quit) and returns a dump of the visible nodes with their
 * texts and sprites. World.Returning starts a returning player's save, first changed by an
 * optional setup lambda such as Fill. The tests then assert on the dumped screen and on
 * Global.gPlayerData. Several tests expect the first gun to cost 100 and 20,000 starting coins.
 * The last test quits and starts the app again on the same save folder to check that guide
 * progress survives the restart.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The merge board of the main menu: earn, buy, merge, discard, pop-ups, guide.</summary>
public class MergeTests
{
    /// <summary>
    /// The balance is parsed as a plain integer string, so it must hold no separators.
    /// </summary>
    static long Money => long.Parse(Global.gPlayerData.nOwnMoney.Value);

    /// <summary>
    /// A copy of the board's 12 slots: -1 is empty, and a positive id is the gun's level, as the LV
    /// labels in these tests show.
    /// </summary>
    static int[] Board => Global.gPlayerData.curItemGunId.ToArray();

    static void Fill(PlayerData d, params int[] ids)
    {
        // Writes the given ids into the first slots and -1 into the rest; Fill(d) with no ids
        // empties the board.
        for (int i = 0; i < d.curItemGunId.Count; i++)
        {
            d.curItemGunId[i] = i < ids.Length ? ids[i] : -1;
        }
    }

    [Fact]
    public void TwoBoughtGunsMergeIntoTheNextLevel()
    {
        Host host = World.Returning(d => Fill(d));
        host.Run("tap btn_onekey_buy");
        string screen = host.Run("tap btn_onekey_buy");
        // Prices rise with each buy: 100, then 107, so the next one shown is 114.
        Assert.Contains("text_price \"114\"", screen);
        Assert.Contains("titleText(Clone)[1]/Text \"购买角色成功\"", screen);
        // The slots the two bought guns landed in are found from the board, so the test does not
        // depend on where new guns are placed.
        int[] guns = Enumerable.Range(0, 12).Where(i => Board[i] > 0).ToArray();
        Assert.Equal(2, guns.Length);

        host.Run($"drag gunItem{guns[0]} gunItem{guns[1]}");
        // The wait lets the merge animation finish before the screen is read.
        screen = host.Run("wait 0.5");
        Assert.Contains($"gunItem{guns[1]}/imgLvBg/lv_text \"2\"", screen);
        Assert.DoesNotContain($"gunItem{guns[0]}/imgLvBg", screen);
        // The first level-2 gun raises the highest unlocked level to 2.
        Assert.Equal(2, Global.gPlayerData.iMaxLockedGunId);
        Assert.Contains("moneybg/Text_money \"19,793\"", screen);   // 20000 - 100 - 107
    }

    [Fact]
    public void DragsSwapMoveAndDiscard()
    {
        Host host = World.Returning(d => Fill(d, 3, 1, 1));
        host.Run("drag gunItem0 gunItem1");
        // Dropping a level-3 gun onto a level-1 gun swaps them: {3, 1, 1} becomes {1, 3, 1}.
        Assert.Equal(new[] { 1, 3, 1 }, Board.Take(3));
        host.Run("drag gunItem1 gunItem5");
        // Dropping onto an empty slot moves the gun and leaves -1 behind.
        Assert.Equal(new[] { -1, 3 }, new[] { Board[1], Board[5] });

        string ask = host.Run("drag gunItem5 img_trash");
        Assert.Contains("UIDelectGun(Clone)/Image/gunlv \"LV 3\"", ask);
        host.Run("tap nobutton");
        // Answering no keeps the gun in slot 5.
        Assert.Equal(3, Board[5]);
        host.Run("drag gunItem5 img_trash");
        host.Run("tap yesbutton");
        Assert.Equal(-1, Board[5]);
        string screen = host.Run("wait 0.5");
        Assert.DoesNotContain("gunItem5/imgLvBg", screen);
        Assert.Contains("moneybg/Text_earnings \"4/s\"", screen);   // the two level-1 guns left
    }

    [Fact]
    public void AFullBoardOrTooLittleMoneyRefusesTheBuy()
    {
        Host host = World.Returning(d => Fill(d, Enumerable.Repeat(1, 12).ToArray()));
        long before = Money;
        Assert.Contains("\"合成区域已满\"", host.Run("tap btn_onekey_buy"));
        // Earnings may have added coins, but nothing was charged and no buy was counted.
        Assert.True(Money >= before);
        Assert.Equal(0, Global.gPlayerData.buyGunsNum[0]);

        // 50 is below the first price of 100.
        Global.gPlayerData.nOwnMoney = 50;
        Assert.Contains("\"金币不足！\"", host.Run("tap btn_onekey_buy"));
        Assert.Equal(0, Global.gPlayerData.buyGunsNum[0]);
    }

    /// <summary>Money earned over ten seconds: the shown rate times ten, give or take one payout per gun.</summary>
    static void EarnsTenSecondsAt(Host host, int rate)
    {
        Assert.Contains($"moneybg/Text_earnings \"{rate}/s\"", host.Run("look"));
        long before = Money;
        host.Run("wait 10");
        // At 6/s the accepted gain is 48 to 72, that is 60 ± 12.
        Assert.InRange(Money - before, rate * 10 - 12, rate * 10 + 12);
    }

    [Fact]
    public void TheBoardEarnsItsRateAndTheBoostDoublesIt()
    {
        Host host = World.Returning();
        EarnsTenSecondsAt(host, 6);   // three level-1 guns: 4 every 2 s each

        host.Run("tap btn_speed");
        // The video reward is granted at once in this host and starts a 2-minute boost.
        string screen = host.Run("tap videobutton");
        Assert.Contains("UiSpeedup(Clone)/Image/num \"02:00\"", screen);
        host.Run("tap UiSpeedup(Clone)/Image/closebutton");
        // One second later the boost countdown reads 01:5x.
        Assert.Contains("btn_speed/cdText \"01:5", host.Run("wait 1"));
        // The boosted rate, 12/s, is twice the 6/s measured before.
        EarnsTenSecondsAt(host, 12);
    }

    [Fact]
    public void OfflineTimeIsPaidThriceWithTheVideoAndTheCoinsFly()
    {
        Host host = World.Returning();
        host.Run("pause");
        // Setting the last offline time 10 minutes back while paused makes the resume pay out for
        // that time.
        Global.gPlayerData.LastOffLineTime = DateTime.Now.AddMinutes(-10).Ticks;
        Global.gPlayerData.fFreeGetGunTime = 1000;
        // 6/s for 10 minutes at the first tier's 50%: 6 * 60 * 10 * 50 * 0.01
        Assert.Contains("UIOffline(Clone)/Image/num \"+1,800\"", host.Run("resume"));
        // The free-gun cooldown runs down once by the time away.
        Assert.InRange(Global.gPlayerData.fFreeGetGunTime, 399, 400);

        long before = Money;
        host.Run("tap videobutton");
        Assert.Contains("UIMoneyEffect(Clone)/icon sprite mergegun_coin", host.Run("wait 0.1"));
        // Three times the 1,800 offered is 5,400; the extra 12 allows for board earnings during
        // the wait.
        Assert.InRange(Money - before, 5400, 5412);
        Assert.False(PageMgr.isPageVisible<UIOffline>());
        host.Run("wait 1.5");
        // The flying-coin effect has closed itself after 1.5 s.
        Assert.False(PageMgr.isPageVisible<UIMoneyEffect>());
    }

    [Fact]
    public void AGiftBoxDropsAndTheUfoGivesDiamonds()
    {
        Host host = World.Returning();
        string screen = host.Run("wait 20.1");
        // A gift box appears on some free slot after about 20 s, and its slot name is taken from
        // the screen.
        string box = Regex.Match(screen, @"(gunItem\d+)/imgMan sprite typebox_3").Groups[1].Value;
        Assert.NotEqual("", box);
        screen = host.Run("tap " + box);
        screen = host.Run("wait 0.5");
        // Tapped, the box opens into a level-1 gun (sprite 01).
        Assert.Contains(box + "/imgMan sprite 01", screen);
        Assert.Contains(box + "/imgLvBg/lv_text \"1\"", screen);

        Assert.Contains($"UIUFOBonus(Clone)/Image/num \"+{GameDefine.UFODiamond}\"", host.Run("tap ufoImg"));
        host.Run("tap getbutton");
        // The save starts with no diamonds, so the balance equals the UFO reward.
        Assert.Equal(GameDefine.UFODiamond, Global.gPlayerData.iOwnDiamond);
        Assert.DoesNotContain("ufoNode/ufoImg", host.Run("wait 0.5"));
    }

    [Fact]
    public void ANewHighestGunOpensTheLevelUpWhoseVideoPaysTheBonus()
    {
        // Two level-4 guns with a highest level of 4: merging them gives level 5, a new highest.
        Host host = World.Returning(d => { Fill(d, 4, 4); d.iMaxLockedGunId = 4; });
        host.Run("drag gunItem0 gunItem1");
        string screen = host.Run("wait 0.5");
        Assert.Contains("UiLevelup(Clone)/Image/gunlv \"LV 5\"", screen);
        Assert.Contains("bonusbase/money/Text \"+15,400\"", screen);
        long before = Money;
        host.Run("tap UiLevelup(Clone)/Image/buttons/videobutton");
        // The upper bound allows for board earnings while the tap runs.
        Assert.InRange(Money - before, 15400, 15500);
        Assert.Equal(5, Global.gPlayerData.iOwnDiamond);
    }

    [Fact]
    public void ABoughtGunMayBeUpgradedForDiamonds()
    {
        Host host = World.Returning(d => { Fill(d); d.iMaxLockedGunId = 8; d.iOwnDiamond = 50; });
        string screen = "";
        // Buys until the upgrade page appears, at most 12 times, which is the board's size.
        for (int i = 0; i < 12 && !PageMgr.isPageVisible<UIGunLevelUp>(); i++)
        {
            screen = host.Run("tap btn_onekey_buy");
        }
        Match lv = Regex.Match(screen, "gunhighbg/gunlv \"Lv(\\d+)\"");
        Assert.True(lv.Success);
        host.Run("tap diamondbutton");
        // The upgrade costs 10 diamonds (50 → 40) and puts the offered level on the board.
        Assert.Equal(40, Global.gPlayerData.iOwnDiamond);
        Assert.Contains(int.Parse(lv.Groups[1].Value), Board);
    }

    [Fact]
    public void TheSidePanelAndBottomButtonsOpenTheirPages()
    {
        Host host = World.Returning();
        Assert.Contains("SidePage/Image/btn_checkin button", host.Run("tap btn_expand"));
        // Tapping an item in the side panel opens its page and closes the panel.
        host.Run("tap btn_checkin");
        Assert.True(PageMgr.isPageVisible<UISignIn>());
        Assert.DoesNotContain("SidePage", host.Run("look"));
        host.Run("tap btn_expand");
        host.Run("tap btn_setting");
        Assert.True(PageMgr.isPageVisible<UISettings>());
        host.Run("tap btn_lottery");
        Assert.True(PageMgr.isPageVisible<UISlotLayer>());
        host.Run("tap btn_shop");
        Assert.True(PageMgr.isPageVisible<UIShop>());
    }

    [Fact]
    public void ANewPlayersMergeGuideStepsAdvanceInOrder()
    {
        // Just past the tutorial stage: stage 1 passed, guide step 3, the three starting guns.
        Host host = World.Returning(d => d.guideStep = 3);
        // Records the guide step before each action, so the list starts with 3.
        var steps = new System.Collections.Generic.List<int> { Global.gPlayerData.guideStep };
        string screen = host.Run("look");
        Assert.Contains("UIGuide(Clone)/mergeTxt \"拖动合成两名相同的角色\"", screen);
        foreach (string act in new[] { "drag", "tap btn_onekey_buy", "drag", "drag", "tap btn_startGame" })
        {
            // The first two guns shown under otherPar are the pair the guide points at, and each
            // drag uses them.
            string[] pair = Regex.Matches(screen, @"otherPar/(gunItem\d+)/imgLvBg").Select(m => m.Groups[1].Value).ToArray();
            host.Run(act == "drag" ? $"drag {pair[0]} {pair[1]}" : act);
            steps.Add(Global.gPlayerData.guideStep);
            screen = host.Run("wait 0.5");
        }
        // Each action moves the guide on by one, and starting the stage takes it to 10000.
        Assert.Equal(new[] { 4, 5, 6, 7, 8, 10000 }, steps);
        host.Run("wait 1.5");
        Assert.True(PageMgr.isPageVisible<UIGameLayer>());
    }

    [Fact]
    public void WithNoPairOnTheBoardTheMergeGuideWaitsForTheNextMerge()
    {
        int errors = 0;
        // Counts exceptions logged anywhere during the test; the total is checked only after the
        // handler is removed.
        UnityEngine.LogCallback count = (text, stack, type) => errors += type == UnityEngine.LogType.Exception ? 1 : 0;
        UnityEngine.Application.logMessageReceived += count;
        try
        {
            // The buy step with one level-3 gun: each bought level-1 gun leaves no pair.
            string save = World.NewSaveFolder();
            Host host = World.Returning(d => { d.guideStep = 5; d.iMaxLockedGunId = 3; Fill(d, 3); }, save);
            host.Run("tap btn_onekey_buy");
            // The first buy moves the guide from step 5 to 6.
            Assert.Equal(6, Global.gPlayerData.guideStep);
            host.Run("tap btn_onekey_buy");
            int[] ones = Enumerable.Range(0, 12).Where(i => Board[i] == 1).ToArray();
            host.Run($"drag gunItem{ones[0]} gunItem{ones[1]}");   // leaves a 3 and a 2
            Assert.Equal(7, Global.gPlayerData.guideStep);
            // With no pair left on the board, the guide is hidden rather than pointing at nothing.
            Assert.False(PageMgr.isPageVisible<UIGuide>());
            host.Run("quit");
            // A fresh start on the same save must bring back step 7 and its waiting guide.
            host = World.Start("Login", save);
            host.Run("wait 1");
            host.Run("tap btn_onekey_buy");
            host.Run("tap btn_onekey_buy");
            ones = Enumerable.Range(0, 12).Where(i => Board[i] == 1).ToArray();
            host.Run($"drag gunItem{ones[0]} gunItem{ones[1]}");
            // The next merge makes the guide show its next prompt.
            Assert.Contains("UIGuide(Clone)/mergeTxt \"快去答题吧\"", host.Run("wait 0.5"));
        }
        finally
        {
            // Removed in finally so later tests do not count into this test's handler.
            UnityEngine.Application.logMessageReceived -= count;
        }
        Assert.Equal(0, errors);
    }
}
