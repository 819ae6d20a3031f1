/*
 * Checks the ad, analytics and payment layers by driving them and then reading both the screen
 * text and the console log. Logged captures every message sent to Application.logMessageReceived
 * while an action runs. Most tests filter that list by prefix, such as [MoPub], [ToutiaoAds],
 * [TalkingData] or [AppLog], and compare it in order. Each test starts a fresh world and moves
 * time forward with EngineHost or host wait commands, so callbacks that answer on a later frame
 * show up only after those steps. UNITY_PLATFORM selects the phone path and is cleared again in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SdkTests
{
    /// <summary>Runs the action and returns the lines logged meanwhile (the vendor stand-ins log to the console).</summary>
    private static List<string> Logged(Action action)
    {
        List<string> lines = new List<string>();
        // The handler keeps only the message text and drops the stack trace and log type, so tests
        // compare plain lines in the order they were logged.
        LogCallback add = (text, stack, type) => lines.Add(text);
        Application.logMessageReceived += add;
        try
        {
            action();
        }
        finally
        {
            // Removing the handler in finally means an exception or failed assertion inside the
            // action does not leave it subscribed after the method returns.
            Application.logMessageReceived -= add;
        }
        return lines;
    }

    [Fact]
    public void RewardedAdThroughThirdPartAdsWaitsForTheAdAndPaysOnce()
    {
        World.Empty();
        // The object Login hands over on a device, with the MiniSdk and ad unit ids the scene gives it.
        GameObject go = new GameObject("Login");
        // The object stays inactive while MiniSdk is added and its ad unit id arrays are filled.
        // The component's start-up code then runs on SetActive(true) and already sees those ids.
        go.SetActive(false);
        SDK.MiniSdk sdk = go.AddComponent<SDK.MiniSdk>();
        sdk.bannerAdUnitIds = new[] { "banner" };
        sdk.interstitialAdUnitIds = new[] { "interstitial" };
        sdk.rewardedVideoAdUnitIds = new[] { "rewarded" };
        go.SetActive(true);
        // ThirdPartAds.Init is given the transform of the object that carries MiniSdk.
        ThirdPartAds.Init(go.transform);
        List<bool> results = new List<bool>();
        int completes = 0;
        // Counting PlayVideoComplete broadcasts checks that the reward event fires once, even
        // though ShowRewardedAd is called three times.
        GameEvents.uiEvent.PlayVideoComplete += () => completes++;

        // Before the SDK has reported that it is initialised, the answer is no at once.
        ThirdPartAds.ShowRewardedAd(results.Add);
        // The callback has already run with false before any frame has passed.
        Assert.Equal(new[] { false }, results);

        // Initialised, the rewarded video is still loading: the wait page shows, a second press is ignored.
        EngineHost.Frame();
        ThirdPartAds.ShowRewardedAd(results.Add);
        // This second press while the wait page is up adds nothing to results, which is why only
        // one more value appears after the wait.
        ThirdPartAds.ShowRewardedAd(results.Add);
        Assert.Contains("UIWaitAd(Clone)/Text \"广告加载中，请稍候…\"", Host.Screen());

        // Half a second of engine time lets the video load, show and close. The log of that span
        // is kept for the checks below.
        List<string> log = Logged(() => EngineHost.Wait(0.5f));
        // results holds the early false and a single true, so the two presses after initialisation
        // produced only one answer.
        Assert.Equal(new[] { false, true }, results);
        Assert.Equal(1, completes);
        Assert.False(PageMgr.isPageVisible<UIWaitAd>());
        // Assert.Single with a value checks that exactly one logged line equals it, so the ad was
        // shown once.
        Assert.Single(log, "[MoPub] ShowRewardedVideo rewarded");
        // The close asks for the next ad.
        Assert.Equal("[MoPub] RequestRewardedVideo rewarded", log.FindLast(l => l.StartsWith("[MoPub]")));
    }

    /// <summary>
    /// A returning player on the phone (UNITY_PLATFORM) taps the speed-up's video: nothing is paid on the tap's
    /// frame, the boost is paid on the frame after. Returns the log of the two frames.
    /// </summary>
    private static List<string> SpeedUpVideoOnPhone(string platform, out Host host)
    {
        // The platform is set before the world starts and reset in finally, so later tests run
        // with no platform set.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        try
        {
            // host is assigned through h because a lambda cannot capture an out parameter.
            Host h = host = World.Returning();
            h.Run("tap btn_speed");
            // The filter keeps only plug-in lines, MoPub show calls and the speed-up's
            // PlayComplete, so the returned list records the order of show, answer and payment.
            return Logged(() =>
            {
                Assert.Contains("UiSpeedup(Clone)/Image/num \"00:00\"", h.Run("tap videobutton"));
                Assert.Contains("UiSpeedup(Clone)/Image/num \"02:00\"", h.Run("wait 0.03"));
            }).FindAll(l => l.StartsWith("[ToutiaoAds]") || l.StartsWith("[MoPub] Show") || l.StartsWith("UISpeedUp.PlayComplete"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        }
    }

    [Fact]
    public void OnAndroidTheVideoPaysAfterTheAdPlugInAnswers()
    {
        // On Android the plug-in's complete and close callbacks reach Login before UISpeedUp logs
        // a paid PlayComplete.
        Assert.Equal(new[]
        {
            "[ToutiaoAds] ShowRewardVideo",
            "[ToutiaoAds] Login.OnRewardVideoComplete",
            "[ToutiaoAds] Login.OnRewardVideoClose",
            "UISpeedUp.PlayComplete: True",
        }, SpeedUpVideoOnPhone("Android", out _));
    }

    [Fact]
    public void OnIPhoneTheVideoPaysAfterMoPubAnswersAndTheNextWaitsForItsAd()
    {
        // On iPhone only the MoPub show of rewarded-unit-1 comes before the payment, and no
        // [ToutiaoAds] line is logged.
        Assert.Equal(new[] { "[MoPub] ShowRewardedVideo rewarded-unit-1", "UISpeedUp.PlayComplete: True" },
            SpeedUpVideoOnPhone("IPhonePlayer", out Host host));
        // The closed video asked for the next one, which is still loading: the wait page shows until it has.
        Assert.Contains("UIWaitAd(Clone)/Text", host.Run("tap videobutton"));
        // After 0.2 seconds the next ad has loaded and played. The timer reads 03:5 and a digit: a
        // second boost on top of the 02:00, with some seconds already counted down.
        string screen = host.Run("wait 0.2");
        Assert.DoesNotContain("UIWaitAd(Clone)", screen);
        Assert.Contains("UiSpeedup(Clone)/Image/num \"03:5", screen);
    }

    [Fact]
    public void OffDevicesTheRewardIsGrantedAndTheInterstitialClosesAtOnce()
    {
        // With no platform set, both calls answer before they return: the reward with true and the
        // interstitial with its close callback. So answers is filled in call order.
        World.Empty();
        List<string> answers = new List<string>();
        ThirdPartMgr.ShowRewardedAd(ok => answers.Add("reward " + ok));
        ThirdPartMgr.ShowInterstitialAd(() => answers.Add("closed"));
        Assert.Equal(new[] { "reward True", "closed" }, answers);
    }

    [Fact]
    public void AdTestSceneRewardedButtonShowsTheLoadedAdAndRequestsTheNext()
    {
        Host host = World.Start("adTestScene");
        List<string> log = Logged(() =>
        {
            // The first tap only requests the rewarded video. Once it has loaded, the second tap
            // shows it, and the close requests the next one.
            host.Run("tap Button_3");
            host.Run("wait 0.2");
            host.Run("tap Button_3");
            host.Run("wait 0.2");
        }).FindAll(l => l.StartsWith("[MoPub]"));
        Assert.Equal(new[]
        {
            "[MoPub] RequestRewardedVideo rewarded-unit-1",
            "[MoPub] ShowRewardedVideo rewarded-unit-1",
            "[MoPub] RequestRewardedVideo rewarded-unit-1",
        }, log);
        // isRewardedAdLoaded is true again because the request made after the close finished
        // loading within the last wait.
        Assert.True(UnityEngine.Object.FindObjectOfType<SDK.MiniSdk>().isRewardedAdLoaded);
    }

    [Fact]
    public void AdTestSceneBannerAndInterstitialButtons()
    {
        Host host = World.Start("adTestScene");
        List<string> log = Logged(() =>
        {
            // Button_1 creates the banner at BottomCenter. Button_2 first requests an interstitial
            // and, once it has loaded, shows it; a new request follows the show.
            host.Run("tap Button_1");
            host.Run("tap Button_2");
            host.Run("wait 0.2");
            host.Run("tap Button_2");
            host.Run("wait 0.2");
        }).FindAll(l => l.StartsWith("[MoPub]"));
        Assert.Equal(new[]
        {
            "[MoPub] CreateBanner banner-unit-1 BottomCenter",
            "[MoPub] RequestInterstitialAd interstitial-unit-1",
            "[MoPub] ShowInterstitialAd interstitial-unit-1",
            "[MoPub] RequestInterstitialAd interstitial-unit-1",
        }, log);
    }

    [Fact]
    public void StartSendsFirstStartLoadingOnlyWithoutASave()
    {
        // Both starts share one save folder. The first starts without a save, and the second
        // starts from whatever the first left there after its wait and quit.
        string save = World.NewSaveFolder();
        Host host = null;
        List<string> first = Logged(() => host = World.Start("Login", save));
        host.Run("wait 1");
        host.Run("quit");
        List<string> second = Logged(() => World.Start("Login", save));

        Assert.Contains("[TalkingData] OnEvent first_start_loading {}", first);
        Assert.Contains("[AppLog] OnEvent first_start_loading {}", first);
        Assert.Contains("[AppLog] OnEvent start_loading {}", first);
        // Neither TalkingData nor AppLog logs first_start_loading on the second start, while
        // start_loading and EnterGame are still sent.
        Assert.DoesNotContain(second, l => l.Contains("first_start_loading"));
        Assert.Contains("[TalkingData] OnEvent start_loading {}", second);
        Assert.Contains("[AppLog] OnEvent EnterGame {}", second);
    }

    [Fact]
    public void PayExampleShowsTheCancelledResult()
    {
        Host host = World.Start("payScene");
        Assert.Contains("button \"Call Pay\"", host.Run("look"));
        host.Run("type \"Product:\" gems_100");
        // Tapping pay with gems_100 entered answers with a cancelled response, which the scene
        // prints as JSON next to the kept product text.
        string screen = host.Run("tap \"Call Pay\"");
        Assert.Contains("textfield \"Product:\" \"gems_100\"", screen);
        Assert.Contains("label \"Cancelled Response: {\"cancelled\":true}\"", screen);
    }
}
