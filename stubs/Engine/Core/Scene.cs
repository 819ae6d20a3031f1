// Stand-in for the Unity engine: SceneManager and Scene (scenes are builders the host registers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal string m_Name;
        internal int m_Index;
        public string name => m_Name;
        public int buildIndex => m_Name == null ? -1 : m_Index;
        public string path => m_Name == null ? "" : "Assets/Scenes/" + m_Name + ".unity";
        public bool isLoaded => m_Name != null;
        public bool IsValid() => m_Name != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() => m_Name == null ? new GameObject[0] : EngineHost.RootObjects().Where(g => !g.m_DontDestroy).ToArray();
        public static bool operator ==(Scene a, Scene b) => a.m_Name == b.m_Name;
        public static bool operator !=(Scene a, Scene b) => a.m_Name != b.m_Name;
        public bool Equals(Scene o) => m_Name == o.m_Name;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static Scene s_Active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;
        internal static void ResetState() { s_Active = default; sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }
        public static int sceneCount => s_Active.isLoaded ? 1 : 0;
        public static int sceneCountInBuildSettings => s_Builders.Count;
        public static Scene GetActiveScene() => s_Active;
        /// <summary>
        /// The index is ignored and the one active scene is returned, unlike Unity, which returns
        /// the scene at that index among the loaded scenes and throws when the index is out of
        /// range.
        /// </summary>
        public static Scene GetSceneAt(int index) => s_Active;
        public static Scene GetSceneByName(string name) => s_Active.name == name ? s_Active : default;
        /// <summary>
        /// Nothing changes here: the result is true only when the scene is already the active one,
        /// whereas Unity makes any loaded scene active and raises activeSceneChanged.
        /// </summary>
        public static bool SetActiveScene(Scene scene) => scene == s_Active;

        static string Resolve(string name)
        {
            string key = s_Builders.Keys.FirstOrDefault(k => k == name || k.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (key == null) Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
            return key;
        }
        static string ByIndex(int i) => i >= 0 && i < s_Builders.Count ? s_Builders.Keys.ElementAt(i) : Resolve("#" + i);

        // The load takes place at the start of the next frame.
        public static void LoadScene(string sceneName) { string n = Resolve(sceneName); if (n != null) Engine.PendingScene = n; }
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the current scene just as Single does,
        /// unlike Unity, which keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) { string n = ByIndex(sceneBuildIndex); if (n != null) Engine.PendingScene = n; }
        public static AsyncOperation LoadSceneAsync(string sceneName) => Async(Resolve(sceneName));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Async(ByIndex(sceneBuildIndex));
        static AsyncOperation Async(string name)
        {
            if (name == null) return null;
            var op = new AsyncOperation { m_Activate = () => Load(name) };
            Engine.AsyncOps.Add(op);
            return op;
        }

        internal static void Tick()
        {
            if (Engine.PendingScene != null) { string n = Engine.PendingScene; Engine.PendingScene = null; Load(n); }
            foreach (AsyncOperation op in Engine.AsyncOps.ToArray())
            {
                op.m_Frames++;
                op.progress = Math.Min(0.9f, op.m_Frames * 0.3f);
                if (op.m_Frames >= 3 && op.allowSceneActivation)
                {
                    Engine.AsyncOps.Remove(op);
                    op.m_Activate();
                    op.Finish();
                }
            }
        }

        // Destroys the roots that are not DontDestroyOnLoad, then builds the scene; Awake/OnEnable run
        // once the whole scene is built, as Unity wakes a scene's objects after loading them.
        internal static void Load(string name)
        {
            Scene old = s_Active;
            foreach (GameObject go in EngineHost.RootObjects())
                if (!go.m_DontDestroy) Engine.DestroyNow(go);
            if (old.isLoaded) sceneUnloaded?.Invoke(old);
            s_Active = new Scene { m_Name = name, m_Index = s_Builders.Keys.ToList().IndexOf(name) };
            Time.s_LevelLoad = Time.s_Time;
            Engine.Suspended++;
            try { s_Builders[name](); }
            finally { Engine.Suspended--; }
            foreach (GameObject go in EngineHost.RootObjects()) Engine.Refresh(go);
            activeSceneChanged?.Invoke(old, s_Active);
            sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
        }
    }
}
