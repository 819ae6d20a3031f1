// Stand-in for the Unity engine: prefab assets. Unity prefabs cannot be written here, so a view is a text
// file, one node a line, parents before children:
//     .                  Image size=720,1280
//     Image/closebutton  Button Image pos=300,560 size=80,80 onClick=UIDelectGun.OnClose
// After the path ('.' is the root, named after the file): component type names (by simple name), then
// settings: pos=x,y[,z] size=w,h scale=s|x,y[,z] rot=z|x,y,z tag=T layer=N inactive text=... (the first
// component with a `text` property), Type.member=value (a literal; or a node path whose GameObject,
// Transform or component of the member's type is meant; or else a Resources path; lists split on ';' or
// ','), and event=Type.Method (a persistent listener on the node's UnityEvent `event`, such as onClick,
// calling Method on the component of Type on the node or its nearest parent). "..." quotes a value.
// Every component is added before any setting is applied. The template is an asset: never awoken.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Prefab
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Read(string file, string rootName)
        {
            var nodes = new Dictionary<string, GameObject>();
            GameObject root = new GameObject(rootName, true);
            nodes["."] = root;
            var settings = new List<(GameObject go, string setting)>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                lineNo++;
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                List<string> tokens = Tokens(line);
                GameObject go = Node(nodes, root, Norm(tokens[0]));
                foreach (string t in tokens.Skip(1))
                {
                    if (t == "inactive") go.m_Active = false;
                    else if (t.Contains('=')) settings.Add((go, t));
                    else
                    {
                        Type type = FindType(t);
                        if (type == null || !typeof(Component).IsAssignableFrom(type)) Debug.LogError($"{file}:{lineNo}: unknown component type {t}");
                        else go.AddComponent(type);
                    }
                }
            }
            foreach (var (go, s) in settings)
            {
                try { Apply(go, s, nodes); }
                catch (Exception e) when (!(e is OutOfMemoryException)) { Debug.LogError($"{file}: node {go.name}: cannot apply {s}: {e.Message}"); }
            }
            return root;
        }

        static string Norm(string p) { p = p.Trim('/'); return p == "" ? "." : p; }

        static GameObject Node(Dictionary<string, GameObject> nodes, GameObject root, string path)
        {
            if (nodes.TryGetValue(path, out GameObject go)) return go;
            int cut = path.LastIndexOf('/');
            GameObject parent = cut < 0 ? root : Node(nodes, root, path.Substring(0, cut));
            go = new GameObject(path.Substring(cut + 1), true);
            go.transform.Attach(parent.transform, false);
            return nodes[path] = go;
        }

        static List<string> Tokens(string line)
        {
            var list = new List<string>();
            var cur = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '\\' && i + 1 < line.Length)
                {
                    char n = line[++i];
                    cur.Append(n == 'n' ? '\n' : n);
                }
                else if (c == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(c) && !quoted) { if (any) list.Add(cur.ToString()); cur.Clear(); any = false; }
                else { cur.Append(c); any = true; }
            }
            if (any) list.Add(cur.ToString());
            return list;
        }

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type t)) return t;
            try { Assembly.Load("Game"); } catch (IOException) { }
            Type[] found = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => x.Name == name || x.FullName == name).ToArray();
            t = found.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x)) ?? found.FirstOrDefault();
            return s_Types[name] = t;
        }

        static Component ComponentOf(GameObject go, string typeName) =>
            go.m_Components.FirstOrDefault(c => Named(c.GetType(), typeName));
        static bool Named(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
            return false;
        }

        static void Apply(GameObject go, string setting, Dictionary<string, GameObject> nodes)
        {
            int eq = setting.IndexOf('=');
            string key = setting.Substring(0, eq), value = setting.Substring(eq + 1);
            RectTransform rt = go.m_Transform;
            switch (key)
            {
                case "pos": { float[] f = Floats(value); rt.localPosition = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); return; }
                case "size": { float[] f = Floats(value); rt.sizeDelta = new Vector2(f[0], f[1]); return; }
                case "scale": { float[] f = Floats(value); rt.localScale = f.Length == 1 ? new Vector3(f[0], f[0], f[0]) : new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 1); return; }
                case "rot": { float[] f = Floats(value); rt.localEulerAngles = f.Length == 1 ? new Vector3(0, 0, f[0]) : new Vector3(f[0], f[1], f[2]); return; }
                case "tag": go.tag = value; return;
                case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); return;
                case "text":
                    foreach (Component c in go.m_Components)
                    {
                        PropertyInfo p = c.GetType().GetProperty("text", All);
                        if (p != null && p.CanWrite && p.PropertyType == typeof(string)) { p.SetValue(c, value); return; }
                    }
                    throw new ArgumentException("no component with a text");
            }
            int dot = key.LastIndexOf('.');
            if (dot < 0)
            {
                // event=Type.Method: a persistent listener on the node's UnityEvent named `key`.
                foreach (Component c in go.m_Components)
                    if (Get(c, key) is UnityEventBase ev)
                    {
                        int md = value.LastIndexOf('.');
                        string typeName = value.Substring(0, md), method = value.Substring(md + 1);
                        Component target = null;
                        for (Transform t = rt; t is not null && target == null; t = t.m_Parent) target = ComponentOf(t.m_GameObject, typeName);
                        if (target == null) throw new ArgumentException($"no {typeName} on the node or its parents");
                        ev.AddPersistentListener(target, method);
                        return;
                    }
                throw new ArgumentException($"no UnityEvent {key}");
            }
            Component comp = ComponentOf(go, key.Substring(0, dot));
            if (comp == null) throw new ArgumentException($"no component {key.Substring(0, dot)}");
            Set(comp, key.Substring(dot + 1), value, nodes);
        }

        static object Get(object o, string member)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, All | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
                PropertyInfo p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
                if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) return p.GetValue(o);
            }
            return null;
        }

        static void Set(Component c, string member, string value, Dictionary<string, GameObject> nodes)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, All | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(c, Convert(value, f.FieldType, nodes)); return; }
                PropertyInfo p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType, nodes)); return; }
            }
            throw new ArgumentException($"no member {member} on {c.GetType().Name}");
        }

        static float[] Floats(string v) => v.Split(',').Select(s => float.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();

        static object Convert(string v, Type type, Dictionary<string, GameObject> nodes)
        {
            if (type == typeof(string)) return v;
            if (type.IsEnum) return Enum.Parse(type, v, true);
            if (type == typeof(bool)) return bool.Parse(v);
            if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
            if (type == typeof(Vector2)) { float[] f = Floats(v); return new Vector2(f[0], f[1]); }
            if (type == typeof(Vector3)) { float[] f = Floats(v); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); }
            if (type == typeof(Color))
            {
                if (v.StartsWith("#"))
                {
                    uint x = uint.Parse(v.Substring(1), NumberStyles.HexNumber);
                    if (v.Length == 7) x = (x << 8) | 0xFF;
                    return (Color)new Color32((byte)(x >> 24), (byte)(x >> 16), (byte)(x >> 8), (byte)x);
                }
                float[] f = Floats(v); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v == "" || v == "null") return null;
                if (nodes.TryGetValue(Norm(v), out GameObject go))
                {
                    if (type.IsAssignableFrom(typeof(GameObject))) return go;
                    Component comp = go.GetComponent(type);
                    if (comp == null) throw new ArgumentException($"node {v} has no {type.Name}");
                    return comp;
                }
                Object asset = Resources.Load(v, type);
                if (asset == null) throw new ArgumentException($"no node or resource {v}");
                return asset;
            }
            Type elem = type.IsArray ? type.GetElementType()
                      : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (elem != null)
            {
                string[] parts = v == "" ? new string[0] : v.Split(v.Contains(';') ? ';' : ',');
                IList list = type.IsArray ? Array.CreateInstance(elem, parts.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < parts.Length; i++)
                {
                    object x = Convert(parts[i].Trim(), elem, nodes);
                    if (type.IsArray) list[i] = x; else list.Add(x);
                }
                return list;
            }
            throw new ArgumentException($"cannot set a {type.Name} from text");
        }
    }
}
