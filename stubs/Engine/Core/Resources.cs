// Stand-in for the Unity engine: Resources. The Resources folder is <AppContext.BaseDirectory>/Resources
// (UNITY_RESOURCES_PATH overrides), looked up case-insensitively: <path>.prefab is a view (see Prefab.cs),
// <path>.txt/.csv/.json/.bytes a TextAsset, and a path listed in placeholders.txt a blank piece of art of
// the type asked for. Anything else is null, as for a missing asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static string s_Root;
        static Dictionary<string, List<string>> s_Index;     // lower-case path without extension -> files
        static HashSet<string> s_Placeholders;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] TextExt = { ".txt", ".csv", ".json", ".bytes", ".xml", ".html", ".yaml" };

        internal static void ResetCache()
        {
            foreach (Object o in s_Cache.Values) if (o is GameObject g) g.m_Destroyed = true;
            s_Cache.Clear();
            s_Index = null;
            s_Placeholders = null;
            s_Root = null;
        }
        static string Root => s_Root ??= Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") is string e && e != "" ? e : Path.Combine(AppContext.BaseDirectory, "Resources");
        static string Key(string path) => (path ?? "").Replace('\\', '/').Trim().Trim('/').ToLowerInvariant();
        static Dictionary<string, List<string>> Index
        {
            get
            {
                if (s_Index != null) return s_Index;
                s_Index = new Dictionary<string, List<string>>();
                s_Placeholders = new HashSet<string>();
                if (!Directory.Exists(Root)) return s_Index;
                foreach (string f in Directory.EnumerateFiles(Root, "*", SearchOption.AllDirectories))
                {
                    string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                    string k = Key(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
                    if (!s_Index.TryGetValue(k, out var l)) s_Index[k] = l = new List<string>();
                    l.Add(f);
                }
                string ph = Path.Combine(Root, "placeholders.txt");
                if (File.Exists(ph))
                    foreach (string line in File.ReadAllLines(ph))
                    {
                        string t = line.Split('#')[0].Trim();
                        if (t != "") s_Placeholders.Add(Key(t));
                    }
                return s_Index;
            }
        }
        static string File_(string key, params string[] exts) =>
            Index.TryGetValue(key, out var l) ? l.FirstOrDefault(f => exts.Contains(Path.GetExtension(f).ToLowerInvariant())) : null;

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = Key(path);
            string cacheKey = key + "|" + type.FullName;
            if (s_Cache.TryGetValue(cacheKey, out Object hit) && hit != null) return hit;
            Object r = LoadUncached(path, key, type);
            if (r != null) s_Cache[cacheKey] = r;
            return r;
        }

        static Object LoadUncached(string path, string key, Type type)
        {
            bool wantsObject = type == typeof(Object);
            if (wantsObject || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                string prefab = File_(key, ".prefab");
                if (prefab != null)
                {
                    string tk = key + "|prefab";
                    if (!s_Cache.TryGetValue(tk, out Object tpl))
                        s_Cache[tk] = tpl = Prefab.Read(prefab, Path.GetFileNameWithoutExtension(prefab));
                    var go = (GameObject)tpl;
                    return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
                }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string text = File_(key, TextExt);
                if (text != null) return new TextAsset(File.ReadAllBytes(text)) { name = Path.GetFileNameWithoutExtension(text) };
            }
            _ = Index;
            if (s_Placeholders.Contains(key)) return Placeholder(key, key.Split('/').Last(), wantsObject ? Guess(key) : type);
            return null;
        }

        // The type an untyped Load gives for a placeholder: sound folders give clips, fonts fonts, else a texture.
        static Type Guess(string key) =>
            new[] { "audio", "sound", "music", "sfx" }.Any(key.Contains) ? typeof(AudioClip)
            : key.Contains("font") ? typeof(Font) : typeof(Texture2D);

        static Object Placeholder(string key, string name, Type type)
        {
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract && type != typeof(Renderer)) return null;
                var go = new GameObject(name, true);
                Component c = go.AddComponent(type == typeof(GameObject) || type == typeof(Renderer) ? typeof(SpriteRenderer) : type);
                if (c is SpriteRenderer sr) sr.sprite = (Sprite)Load(key, typeof(Sprite));
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type == typeof(Texture2D)) return new Texture2D(100, 100) { name = name };
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            try
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            catch (MissingMethodException) { return null; }
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string key = Key(path);
            _ = Index;
            return Index.Keys.Concat(s_Placeholders).Distinct()
                .Where(k => key == "" || k == key || k.StartsWith(key + "/"))
                .OrderBy(k => k, StringComparer.Ordinal)
                .Select(k => Load(k, systemTypeInstance)).Where(o => o != null).ToArray();
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The load runs at once and the request is finished before it is returned, unlike
            // Unity, where the asset arrives over later frames and isDone is false at first.
            var r = new ResourceRequest { asset = Load(path, type) };
            r.Finish();
            return r;
        }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which unloads the given asset from memory;
        /// anything loaded before stays in the cache.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Unloads nothing and returns an operation that is already finished, whereas Unity frees
        /// assets that nothing references and finishes the operation later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }
}
