/*
 * Drives the game through a test host and checks its behaviour. The host starts scenes, runs
 * commands such as "look", "wait" and "quit", and returns screen text that the tests search. The
 * start tests share a save folder across two starts to check that saved progress is loaded again.
 * The TimerMgr and PageMgr tests start from an empty world, because timers, pages and player data
 * are static and shared between tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerLoadsIntoTheTutorialStage()
    {
        Host host = World.Start("Login");
        string loading = host.Run("look");
        // The first look happens before any time passes, so the loading bar is still empty.
        Assert.Contains("UILoading(Clone)/sliderImg sprite loading_bar fill 0", loading);
        // One second of simulated time is enough for loading to finish and the stage to be built.
        string screen = host.Run("wait 1");
        Assert.DoesNotContain("UILoading", screen);
        Assert.Contains("head/textStageLevel \"第1关\"", screen);
        Assert.Contains("answerArea/AnswerCellUnit(Clone)(Clone)[1]/bgImg/wordTxt \"山\"", screen);
        Assert.Equal("gameScene", SceneMgr.Inst.CurAcitveSceneName);
    }

    [Fact]
    public void ReturningPlayerSeesTheMainMenuWithTheSavedMoney()
    {
        string save = World.NewSaveFolder();
        Host host = World.Start("Login", save);
        host.Run("wait 1");
        // Quitting writes these in-memory changes into the save folder, and the second start then
        // loads them.
        Global.gPlayerData.iPassStage = 1;
        Global.gPlayerData.guideStep = 10000;
        Global.gPlayerData.nOwnMoney = (MoneyData)"123456";
        host.Run("quit");

        host = World.Start("Login", save);
        string screen = host.Run("wait 1");
        Assert.True(PageMgr.isPageVisible<UIMainMenu>());
        Assert.False(PageMgr.isPageVisible<UIGameLayer>());
        // The saved money, plus what the board earned during the second of loading.
        Assert.Contains("UIMainMenu_new(Clone)/UIMoneyGroup(Clone)/moneybg/Text_money \"123,4", screen);
        Assert.Equal(1, Global.gPlayerData.iPassStage);
    }
}

public class TimerMgrTests
{
    [Fact]
    public void KeysReplaceFreeAndIgnoreUnknown()
    {
        World.Empty();
        TimerMgr timers = new GameObject("root").AddComponent<TimerMgr>();
        List<string> fired = new List<string>();
        timers.AddTimer("a", 0.1f, () => fired.Add("a1"));
        // Reusing key "a" replaces the first timer, so only "a2" fires.
        timers.AddTimer("a", 0.2f, () => fired.Add("a2"));
        timers.Destroy("nothing");
        EngineHost.Wait(0.3f);
        Assert.Equal(new[] { "a2" }, fired);

        // A fired one-shot frees its key, so the key can be used again; a callback may destroy keys.
        timers.AddTimer("a", 0.1f, () => { fired.Add("a3"); timers.Destroy("r"); });
        int repeats = 0;
        timers.AddTimerRepeat("r", 0.04f, () => repeats++);
        EngineHost.Wait(0.5f);
        Assert.Equal("a3", fired[1]);
        // The repeat fires at about 0.04 and 0.08 until "a3" destroys it near 0.1, and the range
        // allows for frame timing.
        Assert.InRange(repeats, 1, 3);
    }
}

public class PageMgrTests
{
    private class RecordingPage : UIPage
    {
        /// <summary>
        /// The list is static and shared by every instance, so each test clears it first.
        /// </summary>
        public static List<string> Calls = new List<string>();
        public RecordingPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
        {
            uiPath = "UIPrefab/titleText";
        }
        public override void Awake(GameObject go) { base.Awake(go); Calls.Add("Awake"); }
        public override void Active() { base.Active(); Calls.Add("Active"); }
        public override void Refresh() { base.Refresh(); Calls.Add("Refresh " + m_data); }
        public override void Hide() { base.Hide(); Calls.Add("Hide"); }
    }

    [Fact]
    public void ShowLoadsOnceThenActivatesAndRefreshesWithData()
    {
        World.Empty();
        RecordingPage.Calls.Clear();
        PageMgr.ShowPage<RecordingPage>();
        PageMgr.ShowPage<RecordingPage>("second");
        Assert.True(PageMgr.isPageVisible<RecordingPage>());
        PageMgr.ClosePage<RecordingPage>();
        PageMgr.ClosePage<RecordingPage>();
        // The second show skips Awake. The first Refresh has no data, which leaves a trailing
        // space. The second close adds no Hide.
        Assert.Equal(new[] { "Awake", "Active", "Refresh ", "Active", "Refresh second", "Hide" }, RecordingPage.Calls);
        Assert.False(PageMgr.isPageVisible<RecordingPage>());
        Assert.False(PageMgr.GetPage<RecordingPage>().gameObject.activeSelf);
        // An unknown page name gives null rather than throwing.
        Assert.Null(PageMgr.allPages["NoSuchPage"]);
    }
}
