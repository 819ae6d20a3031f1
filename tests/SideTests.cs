/*
 * Drives side pages through host commands and reads results from PlayerData, config tables and the
 * rendered screen text. Sprite and Text read an Image's sprite name or a Text's string from an
 * object found by path, so what one page showed can be compared with what another shows later.
 * OnAndroid runs one test on the Android path, where a video's reward arrives on a later frame.
 * Several expected values come from config rather than fixed numbers. The SpinMgr, marry and birth
 * trigger tests call static helpers directly on a bare PlayerData.
 */
using System;
using System.Linq;
using Config;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The side screens: slot machine, the older main menu's life-sim pages, the level-up pop-up, SpinMgr.</summary>
public class SideTests
{
    /// <summary>The older main menu, shown as a caller would show it.</summary>
    private static string ShowOldMenu(Host host)
    {
        PageMgr.ShowPage<UIMainMenu_bak>();
        // The half-second wait lets the page finish opening before the screen text is returned.
        return host.Run("wait 0.5");
    }

    private static string Sprite(string path)
    {
        return Host.Find(path).GetComponent<Image>().sprite.name;
    }

    private static string Text(string path)
    {
        return Host.Find(path).GetComponent<Text>().text;
    }

    /// <summary>Runs a test on an Android phone (UNITY_PLATFORM), where a video answers on a later frame.</summary>
    private static void OnAndroid(Action test)
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        try
        {
            test();
        }
        finally
        {
            // Clearing the variable in finally means an assertion failure inside test does not
            // leave later tests on the Android path.
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        }
    }

    [Fact]
    public void SlotSpinWithACoinPaysItsRowsPrize()
    {
        // Stage 30 opens the lottery, and one slot coin lets the coin button spin.
        Host host = World.Returning(p => { p.iPassStage = 30; p.slotMoney = 1; });
        host.Run("tap midNode/btn_lottery");
        string screen = host.Run("look");
        Assert.Contains("node_layout/SlotBonusTipsItem(Clone)(Clone)[4]/txt_num \"x5\"", screen);
        Assert.Contains("buttons/btn_coin_slot/text_coin_num \"1\"", screen);
        string spinning = host.Run("tap buttons/btn_coin_slot");
        // The coin is spent, so the free button shows, disabled while the reels roll.
        Assert.Contains("buttons/btn_ad_slot button(disabled)", spinning);
        Assert.Equal(0, Global.gPlayerData.slotMoney);
        int physical = Global.gPlayerData.physical;

        // SlotActionTime plus half a second covers the whole reel animation.
        screen = host.Run("wait " + (GameDefine.SlotActionTime + 0.5f));
        Assert.Contains("titleText(Clone)/Text \"恭喜中奖啦！\"", screen);
        // The first spin ever wins: every reel stops on the prize's sprite, and that row pays.
        Transform reel = Host.Find("img_slot_bg/img_mask0/node_content").transform;
        // The last child of the first reel is where it stopped. Its sprite name is a prize's
        // slotImg written with two digits (D2), which finds the slotConfig row whose type is not
        // -1.
        string won = reel.GetChild(reel.childCount - 1).GetComponent<Image>().sprite.name;
        slotCell prize = slotConfig.getInstace().AllData.Values.First(c => c.type != -1 && c.slotImg.ToString("D2") == won);
        // A type 1 prize adds num to physical, and a type 2 prize adds num to slotMoney, which the
        // spin had brought to 0. The other field stays unchanged, and slotNum counts the spin.
        Assert.Equal(prize.type == 1 ? prize.num : 0, Global.gPlayerData.physical - physical);
        Assert.Equal(prize.type == 2 ? prize.num : 0, Global.gPlayerData.slotMoney);
        Assert.Equal(1, Global.gPlayerData.slotNum);
    }

    [Fact]
    public void AfterTwoBlanksTheFreeSpinWins()
    {
        Host host = World.Returning(p => { p.iPassStage = 30; p.slotNum = 5; });
        host.Run("tap midNode/btn_lottery");
        // Setting the counter to 2 after the page opens makes the next spin a win, and the win
        // resets the counter to 0.
        SlotUtils.continueSlotEmptyNum = 2;
        host.Run("tap buttons/btn_ad_slot");
        Assert.Contains("\"恭喜中奖啦！\"", host.Run("wait " + (GameDefine.SlotActionTime + 0.5f)));
        Assert.Equal(0, SlotUtils.continueSlotEmptyNum);
    }

    [Fact]
    public void OnAndroidTheFreeSpinWaitsForTheVideo()
    {
        OnAndroid(() =>
        {
            Host host = World.Returning(p => p.iPassStage = 30);
            host.Run("tap midNode/btn_lottery");
            // On Android the tap leaves the button enabled and slotNum unchanged. Within 0.1
            // seconds the video has answered, the spin is counted and the button disables while
            // the reels roll.
            Assert.Contains("buttons/btn_ad_slot button", host.Run("tap buttons/btn_ad_slot"));
            Assert.Equal(0, Global.gPlayerData.slotNum);
            Assert.Contains("buttons/btn_ad_slot button(disabled)", host.Run("wait 0.1"));
            Assert.Equal(1, Global.gPlayerData.slotNum);
        });
    }

    [Fact]
    public void MarryAcceptsAWifeIntoPlayerData()
    {
        Host host = World.Returning(p => p.iPassStage = 30);
        // At stage 30 the older menu offers marriage.
        Assert.Contains("bottomNode/btn_marry button", ShowOldMenu(host));
        host.Run("tap bottomNode/btn_marry");
        host.Run("tap node_wife/mask_wife/btn_bride_1");
        // The name and face are read before accepting, so they can be matched against PlayerData
        // and the preview row afterwards.
        string name = Text("UIMarryResult(Clone)/img_name_bg/text_name");
        string face = Sprite("UIMarryLayer(Clone)/node_wife/unmask_wife/img_wife_1");
        host.Run("tap img_bottom_bg/btn_accept_wife");
        string screen = host.Run("wait 0.5");

        WifeChildInfo wife = Assert.Single(Global.gPlayerData.wife);
        Assert.Equal(name, MarryUtils.getWifeData(wife.id).name);
        Assert.Equal(102, Global.gPlayerData.triggerMarryId);    // stage 30 reaches rows 100..102
        Assert.DoesNotContain("UIMarryLayer", screen);
        Assert.DoesNotContain("btn_marry", screen);
        // The accepted wife appears in the menu's preview list with the same sprite the bride
        // button showed.
        Assert.Contains("wife_scrollView/Viewport/Content/WifePreview(Clone)(Clone)/img_wife sprite " + face, screen);
    }

    [Fact]
    public void BirthGivesABoyForTheFirstAnswer()
    {
        // addWife(101) gives the player a wife, whose picture the birth page shows in its
        // question.
        Host host = World.Returning(p => { p.iPassStage = 30; p.addWife(101); });
        ShowOldMenu(host);
        string question = host.Run("tap bottomNode/btn_birth");
        Assert.Contains("UIBirthLayer(Clone)/node_question/img_wife sprite", question);
        host.Run("tap img_bottom_bg/btn_answer_0");
        host.Run("tap img_bottom_bg/btn_accept_child");
        string screen = host.Run("wait 0.5");

        WifeChildInfo child = Assert.Single(Global.gPlayerData.children);
        // Answer 0 gives a child whose config type is BOY. triggerBirthId then moves to 102, and
        // the birth button is gone.
        Assert.Equal((int)ChildType.BOY, BirthUtils.getChildData(child.id).type);
        Assert.Equal(102, Global.gPlayerData.triggerBirthId);
        Assert.DoesNotContain("btn_birth", screen);
        Assert.Contains("child_scrollView/Viewport/Content/ChildPreview(Clone)(Clone)/img_child_head sprite", screen);
    }

    [Fact]
    public void JudgeShowsTheUnlockTablesCaseAndARightAnswerAddsEnergy()
    {
        // Stage 20 opens judge row 103, whose case is 100: whose child is it.
        Host host = World.Returning(p => p.iPassStage = 20);
        ShowOldMenu(host);
        string screen = host.Run("tap bottomNode/btn_judge");
        // The question text is case 100's dialog. The case shows a baby head and no item images.
        judgeTypeCell divorce = JudgeUtils.getJudgeTypeData(100);
        Assert.Contains("text_question \"" + divorce.dialog + "\"", screen);
        Assert.Contains("node_question/img_baby/img_baby_head sprite", screen);
        Assert.DoesNotContain("img_item", screen);

        // The child is the man's when the two heads match.
        bool same = Sprite("img_greenman/img_head") == Sprite("img_baby/img_baby_head");
        // option01 is right when the heads match, and option03 otherwise. The buttons' order is
        // found from their text, so the search returns whichever of the three carries the right
        // option.
        string right = same ? divorce.option01 : divorce.option03;
        int button = Enumerable.Range(0, 3).First(i => Text("img_btns_bg/btn_answer_" + i + "/text") == right);
        int physical = Global.gPlayerData.physical;
        screen = host.Run("tap img_btns_bg/btn_answer_" + button);
        Assert.Contains("success_btns/btn_get_reward button", screen);
        host.Run("tap success_btns/btn_get_reward");
        screen = host.Run("wait 0.5");

        // A right answer adds one to physical and records 103 as judgeLevel, and both the page and
        // the judge button are gone.
        Assert.Equal(physical + 1, Global.gPlayerData.physical);
        Assert.Equal(103, Global.gPlayerData.judgeLevel);
        Assert.DoesNotContain("UIJudge", screen);
        Assert.DoesNotContain("btn_judge", screen);
    }

    [Fact]
    public void OldMenuStartGameClosesItself()
    {
        Host host = World.Returning(p => p.iUnlockStage = 1);   // 已通关第 1 关: 花体力开新关
        ShowOldMenu(host);
        // Starting raises iUnlockStage from 1 to 2 and closes the old menu.
        host.Run("tap bottomNode/btn_startGame");
        Assert.Equal(2, Global.gPlayerData.iUnlockStage);
        Assert.False(PageMgr.isPageVisible<UIMainMenu_bak>());
    }

    [Fact]
    public void HouseAndRankListsMarkUnlockedRowsByPassedStages()
    {
        Host host = World.Returning(p => p.iPassStage = 30);
        ShowOldMenu(host);
        string houses = host.Run("tap houseImg");
        Assert.Contains("scrollView/item3/text_name \"农家小院\"", houses);
        // At stage 30 house row 3 is unlocked, and row 4 asks for 50 stages.
        Assert.Contains("scrollView/item3/txt_desc \"已解锁\"", houses);       // level 30
        Assert.Contains("scrollView/item4/txt_desc \"完成50关解锁\"", houses);
        host.Run("tap btnClose");
        host.Run("wait 0.5");
        string ranks = host.Run("tap bottomNode/img_bottom_bg/img_officer");
        // The first rank above level 30 is the next locked one. Its description pads the level to
        // two digits with D2.
        positionCell next = positionConfig.getInstace().AllData.Values.First(c => c.level > 30);
        Assert.Contains("txt_desc \"" + string.Format("完成{0:D2}关解锁", next.level) + "\"", ranks);
        Assert.Contains("UIOfficer(Clone)/scrollView/item0/txt_desc \"已解锁\"", ranks);
    }

    [Fact]
    public void PlayerLevelUpShowsTheLevelAndItsRewards()
    {
        Host host = World.Returning(p => { p.iPassStage = 30; p.iPlayerLv = 18; });
        PageMgr.ShowPage<UIPlayerLvUp>();
        string screen = host.Run("wait 0.5");
        Assert.Contains("Image/LvImg/LvText \"18\"", screen);
        // Level 18: 5.036 units of 10^9 coins, no new gun place, no diamonds.
        Assert.Contains("RewardImg2/Num \"+" + PowerUpMgr.getMoneydata(5.036f, 3).getShowLabel() + "\"", screen);
        Assert.DoesNotContain("RewardImg1", screen);
        Assert.DoesNotContain("RewardImg3", screen);
        host.Run("tap Image/closebutton");
        Assert.False(PageMgr.isPageVisible<UIPlayerLvUp>());
    }

    [Fact]
    public void MarryAndBirthTriggersReachTheLastRow()
    {
        World.Empty();
        // With both ids at 251, each setter advances its id to 252, and no birth trigger item
        // remains afterwards.
        Global.gPlayerData = new PlayerData { iPassStage = 2000, triggerMarryId = 251, triggerBirthId = 251 };
        BirthUtils.setCurBirthId();
        MarryUtils.setCurMarryId();
        Assert.Equal(252, Global.gPlayerData.triggerBirthId);
        Assert.Equal(252, Global.gPlayerData.triggerMarryId);
        Assert.Null(BirthUtils.getTriggerBirthItem());
    }

    [Fact]
    public void SpinsRefillOnceTheResetTimeHasPassed()
    {
        World.Empty();
        Global.gPlayerData = new PlayerData { SpinRewardNum = 0 };
        int dots = 0;
        // The handler is assigned rather than added to, so this counter is its only handler.
        GameEvents.uiEvent.RefreshSpinDot = () => dots++;
        // The next reset is stored as ticks, at 08:00 and at most one day ahead.
        SpinMgr.UpdateNextResetTime();
        DateTime next = new DateTime(Global.gPlayerData.NextSpinResetTime);
        Assert.Equal(8, next.Hour);
        Assert.InRange(next - DateTime.Now, TimeSpan.Zero, TimeSpan.FromDays(1));
        SpinMgr.RefreshTime();
        Assert.Equal(0, Global.gPlayerData.SpinRewardNum);     // not yet 08:00

        // A reset time one minute in the past makes RefreshTime refill to maxLuckDrawNum, clear
        // NextSpinResetTime to 0 and raise RefreshSpinDot once.
        Global.gPlayerData.NextSpinResetTime = DateTime.Now.AddMinutes(-1).Ticks;
        SpinMgr.RefreshTime();
        Assert.Equal(SpinMgr.maxLuckDrawNum, Global.gPlayerData.SpinRewardNum);
        Assert.Equal(0, Global.gPlayerData.NextSpinResetTime);
        Assert.Equal(1, dots);
    }
}
