/*
 * Plays the idiom-crossword stages through the Host the way a person would, tapping answer tiles,
 * filled cells and buttons, then waiting out the animations. Put finds the visible tile with a
 * given letter, taps it and waits for the letter to fly into the focused cell. Boot starts the app
 * from the Login scene, optionally on a kept save. Stage2 opens stage 2 for a returning player.
 * Assertions read the screen dump, a cell's letter and colour, and Global.gPlayerData (energy,
 * passed and unlocked stage, guide step, money, free hints). Reusing one save folder lets a test
 * quit and reboot to check what was stored.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The idiom stages: played from the host as a person plays them.</summary>
public class PuzzleTests
{
    // Stage 2: 一叶障目 down x=3 (cells 48,39,30,21), 目空一切 along y=2 (21..24); 48 一, 21 目, 22 空 start blank.
    static string Cell(int i) => "matrix/CellUnit(Clone)(Clone)[" + i + "]";

    /// <summary>
    /// A cell's letter component, read for its colour.
    /// </summary>
    static Text Word(int i) => Host.Find(Cell(i) + "/wordTxt").GetComponent<Text>();

    /// <summary>Taps the answer tile showing the word and waits for it to fly into the focused cell.</summary>
    static string Put(Host host, string word)
    {
        // The activeInHierarchy check skips tiles whose letter is not showing; First throws if no
        // tile shows the word.
        AnswerCellUnit tile = Host.ActiveNodes().Select(g => g.GetComponent<AnswerCellUnit>())
            .First(t => t != null && t.getText().text == word && t.getText().gameObject.activeInHierarchy);
        host.Run("tap " + Host.PathOf(tile.gameObject) + "/bgImg");
        // One second covers the tile's flight into the cell.
        return host.Run("wait 1");
    }

    /// <summary>A start of the app (a fresh world) on the save, loaded.</summary>
    static Host Boot(string save = null)
    {
        Host host = World.Start("Login", save);
        host.Run("wait 1");
        return host;
    }

    static Host Stage2(string save = null)
    {
        Host host = World.Returning(null, save);
        host.Run("tap midNode/mergeBg/btn_startGame");
        // Two seconds lets the stage load before its heading is checked.
        Assert.Contains("head/textStageLevel \"第2关\"", host.Run("wait 2"));
        return host;
    }

    [Fact]
    public void NewPlayerPlaysTheTutorialStageToTheRewardAndLandsOnTheMainMenu()
    {
        Host host = Boot();
        string s = host.Run("look");
        Assert.Contains("imgTxtBg/Text \"点击“山”字补全成语\"", s);
        Assert.Contains("UIGuide(Clone)/img_finger sprite finger", s);
        s = Put(host, "山");
        Assert.Contains(Cell(39) + "/wordTxt \"山\"", s);
        Assert.Contains("imgTxtBg/Text \"点击已填字可以将其撤回\"", s);
        Assert.Contains("UIGuide(Clone)/img_finger sprite finger", s);
        // Tapping a filled cell takes the letter back and ends the guide's tap-to-undo step.
        host.Run("tap " + Cell(39) + "/bgImg1");
        s = host.Run("wait 0.5");
        Assert.Contains(Cell(39) + "/wordTxt \"\"", s);
        Assert.DoesNotContain("UIGuide", s);
        Put(host, "山");
        Put(host, "水");
        MoneyData before = Global.gPlayerData.nOwnMoney;
        s = Put(host, "海");
        Assert.Contains("base/stageText \"恭喜完成第1关\"", s);
        Assert.Contains("base/coinIcon/bonusnum \"720\"", s);
        // The tutorial stage offers no video button for a bigger reward.
        Assert.DoesNotContain("videobutton", s);
        Assert.Contains("UIGuide(Clone)/img_finger sprite finger", s);
        // The first stage leaves the guide at step 3, where the merge guide in MergeTests starts.
        Assert.Equal(3, Global.gPlayerData.guideStep);
        // The finger taps down onto the accept button (its step's end point).
        Vector2 finger = Host.Find("UIGuide(Clone)/img_finger").GetComponent<RectTransform>().anchoredPosition;
        Assert.Equal(0, finger.x);
        // The finger's end point sits at x 0, between y -450 and -350.
        Assert.InRange(finger.y, -450, -350);

        host.Run("tap base/buttons/acceptbtn");
        s = host.Run("wait 1");
        Assert.True(PageMgr.isPageVisible<UIMainMenu>());
        Assert.False(PageMgr.isPageVisible<UIGameLayer>());
        Assert.False(PageMgr.isPageVisible<UILevelClear>());
        // At least 720 more, since the board keeps earning during the waits.
        Assert.True(Global.gPlayerData.nOwnMoney >= before + (MoneyData)720);
        Assert.Equal(1, Global.gPlayerData.iPassStage);
        // 20,000 starting coins plus 720 begins with "20,7".
        Assert.Contains("UIMoneyGroup(Clone)/moneybg/Text_money \"20,7", s);
    }

    [Fact]
    public void AStageClearedWhileTheMergeGuideWaitsGoesBackToTheMainMenu()
    {
        // A player who left the guide's merge steps for the stages: the game screen shows the guide without objects.
        Host host = World.Returning(p => { p.iPassStage = 2; p.iUnlockStage = 2; p.guideStep = 5; });
        host.Run("tap midNode/mergeBg/btn_startGame");
        host.Run("wait 2");
        // Uses hints until the clear page shows, for at most 20 tries.
        for (int i = 0; i < 20 && !PageMgr.isPageVisible<UILevelClear>(); i++)
        {
            host.Run("tap btn_help");
            host.Run("wait 1");
        }
        host.Run("tap base/buttons/acceptbtn");
        host.Run("wait 1");
        Assert.True(PageMgr.isPageVisible<UIMainMenu>());
        // The guide is no longer marked as shown after the return.
        Assert.False(UIGuide.isOnShow);
    }

    [Fact]
    public void StartCostsOneEnergyAndTheRewardGunGoesOnTheMergeBoard()
    {
        Host host = Stage2();
        // Starting the stage cost one energy point, leaving 9.
        Assert.Equal(9, Global.gPlayerData.physical);
        Assert.Equal(2, Global.gPlayerData.iUnlockStage);
        int guns = Global.gPlayerData.curItemGunId.Count(id => id > 0);
        string s = Put(host, "一");
        // The first idiom is still incomplete, so its cells get no done background yet.
        Assert.DoesNotContain(Cell(48) + "/bgImg2", s);
        s = Put(host, "目");
        // 一叶障目 is complete: its cells get the done background and white letters.
        Assert.Contains(Cell(48) + "/bgImg2 sprite cell_done", s);
        Assert.Equal(Color.white, Word(48).color);
        // Completing one idiom does not pass the stage; the passed stage stays at 1.
        Assert.Equal(1, Global.gPlayerData.iPassStage);
        s = Put(host, "空");
        Assert.Contains("base/stageText \"恭喜完成第2关\"", s);
        // The stage reward is one gun, shown by name.
        Assert.Contains("base/man/txt_name_num \"书童x1\"", s);
        Assert.Equal(2, Global.gPlayerData.iPassStage);

        // Too few diamonds for the 3x button: a prompt, and the page stays.
        s = host.Run("tap base/buttons/diamondbutton");
        Assert.Contains("\"钻石不足！\"", s);
        Assert.True(PageMgr.isPageVisible<UILevelClear>());

        MoneyData before = Global.gPlayerData.nOwnMoney;
        host.Run("tap base/buttons/acceptbtn");
        s = host.Run("wait 1");
        Assert.True(PageMgr.isPageVisible<UIMainMenu>());
        Assert.True(Global.gPlayerData.nOwnMoney >= before + (MoneyData)720);
        // The reward gun adds exactly one occupied slot to the board.
        Assert.Equal(guns + 1, Global.gPlayerData.curItemGunId.Count(id => id > 0));
        // The new gun lands on a free slot of the board (as a gift box until tapped).
        Assert.Equal(guns + 1, Regex.Matches(s, @"mansNode/gunItem\d+/imgMan sprite").Count);
    }

    [Fact]
    public void AWrongLetterTurnsTheIdiomRedAndTheStageStaysUncleared()
    {
        Host host = Stage2();
        Color plain = Word(48).color;
        Put(host, "目");
        // A wrong letter shows nothing until its idiom is complete.
        Assert.Equal(plain, Word(48).color);
        Put(host, "一");
        // Only the two player-filled cells turn red; the given cell 39 keeps its colour.
        Assert.Equal(Color.red, Word(48).color);
        Assert.Equal(Color.red, Word(21).color);
        Assert.Equal(plain, Word(39).color);
        Host.Find("matrix").GetComponent<MatrixCtrl>().PlayShakeAni();
        string s = Put(host, "空");
        Assert.Contains(Cell(22) + "/wordTxt \"空\"", s);
        // A full grid with a wrong idiom does not clear the stage.
        Assert.Equal(1, Global.gPlayerData.iPassStage);
        Assert.False(PageMgr.isPageVisible<UILevelClear>());

        // Every cell is full, so nothing is focused: a hint asks for a cell and spends nothing.
        s = host.Run("tap btn_help");
        Assert.Contains("\"请选中一个字块！\"", s);
        // A hint with no focused cell spends nothing, so the free hint count stays 1.
        Assert.Equal(1, Global.gPlayerData.freeTipsNum);

        // Tapping a filled cell takes the letter back to its tile.
        host.Run("tap " + Cell(21) + "/bgImg1");
        s = host.Run("wait 0.5");
        Assert.Contains(Cell(21) + "/wordTxt \"\"", s);
        Assert.Equal(plain, Word(21).color);
        // The letter shows on its answer tile again.
        Assert.Contains("bgImg/wordTxt \"一\"", s);
    }

    [Fact]
    public void AHintFillsTheFocusedCellThenTheAdGrantsTheNext()
    {
        Host host = Stage2();
        string s = host.Run("tap btn_help");
        // The first hint spends the free one, and the button switches to the video icon with no
        // count text.
        Assert.Contains("btn_help/icon sprite cy_video3", s);
        Assert.DoesNotContain("btn_help/Text", s);
        Assert.Equal(0, Global.gPlayerData.freeTipsNum);
        s = host.Run("wait 0.5");
        Assert.Contains(Cell(48) + "/wordTxt \"一\"", s);

        // No free hint left: the rewarded ad (it succeeds at once here) fills the next focused cell.
        host.Run("tap btn_help");
        s = host.Run("wait 0.5");
        // The ad-paid hint fills cell 21 with 目 and completes 一叶障目, so cell 21 turns white while
        // 22 stays empty.
        Assert.Contains(Cell(21) + "/wordTxt \"目\"", s);
        Assert.Contains(Cell(22) + "/wordTxt \"\"", s);
        Assert.Equal(Color.white, Word(21).color);
    }

    [Fact]
    public void NoEnergyOpensTheEnergyPageWhoseAdAddsFour()
    {
        // GetTimestamp is in milliseconds; the save stores seconds.
        int now = (int)(CSUtils.GetTimestamp() / 1000);
        Host host = World.Returning(p => { p.physical = 0; p.lastRecoverTime = now; });
        host.Run("tap midNode/mergeBg/btn_startGame");
        Assert.True(PageMgr.isPageVisible<UIEnergyNotEnough>());
        // Recovery has just started, so the countdown reads 14 or 15 minutes.
        Assert.Matches("^1[45]:[0-5][0-9]$", Host.Find("img_bgframe/text_recover_cd").GetComponent<Text>().text);
        // A refused start does not unlock the stage.
        Assert.Equal(1, Global.gPlayerData.iUnlockStage);

        // The countdown reaching its end adds a point, and the page closes itself.
        Global.gPlayerData.lastRecoverTime -= GameDefine.IntervalTime;
        host.Run("wait 1.2");
        Assert.False(PageMgr.isPageVisible<UIEnergyNotEnough>());
        Assert.Equal(1, Global.gPlayerData.physical);

        Global.gPlayerData.physical = 0;
        host.Run("tap midNode/mergeBg/btn_startGame");
        string s = host.Run("tap img_bgframe/btn_get_energy_ad");
        // The ad adds four points: 0 → 4.
        Assert.Equal(4, Global.gPlayerData.physical);
        Assert.False(PageMgr.isPageVisible<UIEnergyNotEnough>());
        Assert.Contains("physicbg/Text_physic \"4\"", s);
    }

    [Fact]
    public void AStageLeftMidwayComesBackAfterARestartAndItsReplayIsFree()
    {
        string save = World.NewSaveFolder();
        Host host = Stage2(save);
        Put(host, "一");
        host.Run("tap btn_backMain");
        host.Run("wait 1");
        Assert.True(PageMgr.isPageVisible<UIMainMenu>());
        host.Run("quit");

        host = Boot(save);
        host.Run("tap midNode/mergeBg/btn_startGame");
        string s = host.Run("wait 0.5");
        // Still 9: resuming the unfinished stage costs no energy.
        Assert.Equal(9, Global.gPlayerData.physical);
        Assert.Contains("head/textStageLevel \"第2关\"", s);
        Assert.Contains(Cell(48) + "/wordTxt \"一\"", s);
        Assert.Contains(Cell(21) + "/wordTxt \"\"", s);
        // The 一 tile stays hidden because its letter is already in the grid.
        Assert.DoesNotContain("bgImg/wordTxt \"一\"", s);
        Put(host, "目");
        s = Put(host, "空");
        Assert.Contains("base/stageText \"恭喜完成第2关\"", s);
    }

    [Fact]
    public void TheFailPageRevivesByAdOrGoesBackToTheMainMenu()
    {
        Host host = Stage2();
        PageMgr.ShowPage<UIFail>(true);
        host.Run("look");
        Config.languageCell damage = Config.languageConfig.getInstace().getCell("Need_More_Damage");
        // Either language's text is accepted, so the test does not depend on the language set.
        Assert.Contains(Host.Find("OutOfAmmo").GetComponent<Text>().text, new[] { damage.Chinese, damage.English });
        // Reviving closes the fail page and leaves the stage playing.
        host.Run("tap ReviveBtn");
        Assert.False(PageMgr.isPageVisible<UIFail>());
        Assert.True(PageMgr.isPageVisible<UIGameLayer>());

        PageMgr.ShowPage<UIFail>(false);
        host.Run("tap BackBtn");
        host.Run("wait 1");
        Assert.False(PageMgr.isPageVisible<UIGameLayer>());
        Assert.True(PageMgr.isPageVisible<UIMainMenu>());
    }
}
