// The scene table of the host: the root objects that each Unity scene of the game would hold, with the
// inspector values those objects need. Engine scenes cannot be had here; these tables stand in for them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const string First = "Login";

    public static void Register()
    {
        // Login carries the ads SDK's settings, which ThirdPartAds reads from Login's object on a device.
        EngineHost.RegisterScene("Login", () => Root("Login", go =>
        {
            AdUnits(go.AddComponent<SDK.MiniSdk>());
            go.AddComponent<Login>();
        }));
        EngineHost.RegisterScene("gameScene", () =>
        {
            Root("GameRoot", typeof(GameRoot), go => go.GetComponent<GameRoot>().isUsedData = true);
            Root("shootManger", typeof(shootManger));
        });
        EngineHost.RegisterScene("editorScene", () => Root("EditorGameRoot", typeof(EditorGameRoot)));
        EngineHost.RegisterScene("adTestScene", () =>
        {
            GameObject canvas = Root("Canvas", typeof(Canvas));
            GameObject container = Child(canvas, "Container");
            for (int i = 1; i <= 3; i++)
            {
                GameObject button = Child(container, "Button_" + i, typeof(Image), typeof(Button));
                button.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 200 - 200 * i);
                button.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
                Child(button, "Text", typeof(Text)).GetComponent<Text>().text = new[] { "Banner", "Interstitial", "Rewarded Video" }[i - 1];
            }
            Root("Main", go =>
            {
                AdUnits(go.AddComponent<SDK.MiniSdk>());
                go.AddComponent<Main>();
            });
        });
        EngineHost.RegisterScene("payScene", () => Root("Pay", Type.GetType("Facebook.Unity.Example.Pay, Game")));
    }

    private static void AdUnits(SDK.MiniSdk sdk)
    {
        sdk.bannerAdUnitIds = new[] { "banner-unit-1", "banner-unit-2" };
        sdk.interstitialAdUnitIds = new[] { "interstitial-unit-1", "interstitial-unit-2" };
        sdk.rewardedVideoAdUnitIds = new[] { "rewarded-unit-1", "rewarded-unit-2" };
    }

    /// <summary>A root object: built inactive so its inspector values are set before Awake, then activated.</summary>
    private static GameObject Root(string name, Action<GameObject> build)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        build(go);
        go.SetActive(true);
        return go;
    }

    private static GameObject Root(string name, Type component, Action<GameObject> set = null)
    {
        return Root(name, go =>
        {
            go.AddComponent(component);
            set?.Invoke(go);
        });
    }

    private static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
