// Stand-in for the Unity engine's immediate-mode GUI (GUILayout), plus a stand-in-only driver
// (GUIDriver) through which the host draws a pass, reads the controls drawn and presses buttons or types
// into text fields. A text field is known by the label drawn just before it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
            GUIDriver.Record("label", text, null);
        }

        public static bool Button(string text)
        {
            GUIDriver.Record("button", text, null);
            return GUIDriver.TakePress(text);
        }

        public static string TextField(string text)
        {
            string label = GUIDriver.LastLabel();
            string typed = GUIDriver.TakeTyped(label);
            if (typed != null)
            {
                text = typed;
            }
            GUIDriver.Record("textfield", label, text);
            return text;
        }

        public static void Space(float pixels) { }
    }

    /// <summary>
    /// Stand-in only (not a Unity API). The host runs a pass with Pass(() => call every active OnGUI);
    /// Press(label) makes that button's call return true in the next pass, Type(label, text) makes the
    /// text field after that label return the text in the next pass. Controls holds the last pass.
    /// </summary>
    public static class GUIDriver
    {
        private static readonly List<string> s_Presses = new List<string>();
        private static readonly Dictionary<string, string> s_Typed = new Dictionary<string, string>();

        static GUIDriver()
        {
            EngineHost.OnReset += () =>
            {
                s_Presses.Clear();
                s_Typed.Clear();
                Controls.Clear();
            };
        }

        /// <summary>The controls drawn in the last pass, in order: kind ("label", "button", "textfield"), label, value.</summary>
        public static List<(string kind, string label, string value)> Controls { get; } = new List<(string kind, string label, string value)>();

        public static void Press(string label) { s_Presses.Add(label); }

        public static void Type(string label, string text) { s_Typed[label] = text; }

        /// <summary>Draws one pass; presses and typing not taken by a control in it are dropped.</summary>
        public static void Pass(Action drawAll)
        {
            Controls.Clear();
            try
            {
                drawAll();
            }
            finally
            {
                s_Presses.Clear();
                s_Typed.Clear();
            }
        }

        internal static void Record(string kind, string label, string value)
        {
            Controls.Add((kind, label, value));
        }

        // Labels are matched without surrounding blanks ("Product: " is pressed or typed as "Product:").
        private static bool Same(string a, string b) { return a != null && b != null && a.Trim() == b.Trim(); }

        internal static bool TakePress(string label)
        {
            int i = s_Presses.FindIndex(p => Same(p, label));
            if (i < 0)
            {
                return false;
            }
            s_Presses.RemoveAt(i);
            return true;
        }

        internal static string TakeTyped(string label)
        {
            foreach (KeyValuePair<string, string> kv in s_Typed)
            {
                if (Same(kv.Key, label))
                {
                    s_Typed.Remove(kv.Key);
                    return kv.Value;
                }
            }
            return null;
        }

        internal static string LastLabel()
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i].kind == "label")
                {
                    return Controls[i].label;
                }
            }
            return null;
        }
    }
}
