// The host program that plays Unity's part here: it builds a scene from the scene table, runs frames of a
// fixed step, passes a person's input (tap, drag, type) to the game and prints the screen. The tests drive
// the game through the same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    public bool HasQuit;

    /// <summary>A fresh world (the save folder comes from UNITY_PERSISTENT_DATA_PATH), then the scene.</summary>
    public void Start(string scene)
    {
        EngineHost.Reset();
        // A fresh world is a new launch of the app: the game's statics that hold the old world's
        // objects (event handlers, the effect/cell template cache, the guide flag, the shop's tab)
        // start afresh.
        foreach (object hub in new object[] { GameEvents.common, GameEvents.uiEvent })
        {
            object fresh = Activator.CreateInstance(hub.GetType());
            foreach (FieldInfo f in hub.GetType().GetFields())
            {
                f.SetValue(hub, f.GetValue(fresh));
            }
        }
        typeof(Game.ResourceMgr).GetField("g_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UIGuide.isOnShow = false;
        UIShop.m_ShopTabType = ShopTabType.GunsTab;
        Scenes.Register();
        EngineHost.LoadScene(scene);
        EngineHost.Frame();
    }

    /// <summary>Runs one command line and returns the screen printed after it.</summary>
    public string Run(string line)
    {
        string[] words = Split(line);
        if (words.Length == 0)
        {
            return Screen();
        }
        string verb = words[0].ToLowerInvariant();
        switch (verb)
        {
            case "look":
                break;
            case "tap":
                Need(words, 2);
                if (HasGuiControl("button", words[1]))
                {
                    GUIDriver.Press(words[1]);
                }
                else
                {
                    InputDriver.Tap(Find(words[1]));
                }
                EngineHost.Frame();
                break;
            case "drag":
                Need(words, 3);
                InputDriver.Drag(Find(words[1]), Find(words[2]));
                EngineHost.Frame();
                break;
            case "type":
                Need(words, 3);
                if (HasGuiControl("textfield", words[1]))
                {
                    GUIDriver.Type(words[1], words[2]);
                }
                else
                {
                    Type(Find(words[1]), words[2]);
                }
                EngineHost.Frame();
                break;
            case "wait":
                Need(words, 2);
                EngineHost.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "pause":
                EngineHost.SendApplicationFocus(false);
                EngineHost.SendApplicationPause(true);
                EngineHost.Frame();
                break;
            case "resume":
                EngineHost.SendApplicationPause(false);
                EngineHost.SendApplicationFocus(true);
                EngineHost.Frame();
                break;
            case "quit":
                EngineHost.SendApplicationQuit();
                HasQuit = true;
                return "";
            default:
                throw new ArgumentException("unknown command: " + verb);
        }
        return Screen();
    }

    /// <summary>Types into the input field of the node, as a person would: the text, then end of edit.</summary>
    public static void Type(GameObject go, string text)
    {
        InputField field = go.GetComponent<InputField>();
        if (field == null)
        {
            throw new ArgumentException("no input field at " + PathOf(go));
        }
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    /// <summary>
    /// The active node whose path (same-named siblings told apart as name[i]) ends with the given path.
    /// The topmost (last drawn) match wins.
    /// </summary>
    public static GameObject Find(string path)
    {
        string want = "/" + path.Trim('/');
        GameObject found = null;
        foreach (GameObject go in ActiveNodes())
        {
            string p = "/" + PathOf(go);
            string plain = "/" + PlainPathOf(go);
            if (p.EndsWith(want, StringComparison.Ordinal) || plain.EndsWith(want, StringComparison.Ordinal))
            {
                found = go;
            }
        }
        if (found == null)
        {
            throw new ArgumentException("no active node at " + path);
        }
        return found;
    }

    /// <summary>Every active node, depth first, in drawing order.</summary>
    public static IEnumerable<GameObject> ActiveNodes()
    {
        foreach (GameObject root in EngineHost.RootObjects())
        {
            if (root != null && root.activeSelf)
            {
                foreach (GameObject go in Walk(root.transform))
                {
                    yield return go;
                }
            }
        }
    }

    private static IEnumerable<GameObject> Walk(Transform t)
    {
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf)
            {
                foreach (GameObject go in Walk(c))
                {
                    yield return go;
                }
            }
        }
    }

    public static string PathOf(GameObject go)
    {
        Transform t = go.transform;
        string name = t.name;
        if (t.parent != null)
        {
            int same = 0, index = 0;
            for (int i = 0; i < t.parent.childCount; i++)
            {
                Transform s = t.parent.GetChild(i);
                if (s.name == t.name)
                {
                    if (s == t)
                    {
                        index = same;
                    }
                    same++;
                }
            }
            if (same > 1)
            {
                name += "[" + index + "]";
            }
            return PathOf(t.parent.gameObject) + "/" + name;
        }
        return name;
    }

    private static string PlainPathOf(GameObject go)
    {
        Transform t = go.transform;
        return t.parent == null ? t.name : PlainPathOf(t.parent.gameObject) + "/" + t.name;
    }

    /// <summary>
    /// What a person sees: every active node with a text, button, toggle, input field or sprite, and the
    /// controls of an immediate-mode menu.
    /// </summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in ActiveNodes())
        {
            List<string> parts = new List<string>();
            InputField input = go.GetComponent<InputField>();
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            Image image = go.GetComponent<Image>();
            if (input != null)
            {
                parts.Add("input \"" + input.text + "\"");
            }
            else if (text != null && text.enabled)
            {
                parts.Add("\"" + text.text + "\"");
            }
            if (button != null && button.enabled)
            {
                parts.Add(button.interactable ? "button" : "button(disabled)");
            }
            if (toggle != null)
            {
                parts.Add(toggle.isOn ? "toggle(on)" : "toggle(off)");
            }
            if (image != null && image.enabled && image.overrideSprite != null)
            {
                parts.Add("sprite " + image.overrideSprite.name);
                if (image.type == Image.Type.Filled)
                {
                    parts.Add("fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                }
            }
            if (parts.Count > 0)
            {
                sb.Append(PathOf(go)).Append(' ').Append(string.Join(" ", parts)).Append('\n');
            }
        }
        GUIDriver.Pass(() =>
        {
            foreach (GameObject go in ActiveNodes())
            {
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    MethodInfo onGui = mb.enabled ? mb.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                    onGui?.Invoke(mb, null);
                }
            }
        });
        foreach (var control in GUIDriver.Controls)
        {
            sb.Append(control.kind).Append(" \"").Append(control.label.Trim()).Append('"');
            if (control.kind == "textfield")
            {
                sb.Append(" \"").Append(control.value).Append('"');
            }
            sb.Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>Whether the last immediate-mode pass drew a control of that kind with that label.</summary>
    private static bool HasGuiControl(string kind, string label)
    {
        return GUIDriver.Controls.Any(c => c.kind == kind && c.label.Trim() == label.Trim());
    }

    private static void Need(string[] words, int n)
    {
        if (words.Length < n)
        {
            throw new ArgumentException(words[0] + " needs " + (n - 1) + " argument(s)");
        }
    }

    /// <summary>Words split on spaces; "quoted words" stay one. The last word of type takes the rest.</summary>
    private static string[] Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder cur = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line.Trim())
        {
            if (c == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (c == ' ' && !quoted)
            {
                if (any)
                {
                    words.Add(cur.ToString());
                }
                cur.Clear();
                any = false;
            }
            else
            {
                cur.Append(c);
                any = true;
            }
        }
        if (any)
        {
            words.Add(cur.ToString());
        }
        if (words.Count > 3 && words[0] == "type")
        {
            words = new List<string> { words[0], words[1], string.Join(" ", words.Skip(2)) };
        }
        return words.ToArray();
    }
}
