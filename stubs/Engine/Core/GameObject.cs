// Stand-in for the Unity engine: GameObject (components, activation, tags, layers, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal RectTransform m_Transform;
        internal bool m_Active = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new RectTransform { m_GameObject = this };
            m_Components.Add(m_Transform);
            if (!asset) Engine.Objects.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any integer is kept as the layer here, with no check. Unity accepts only layers 0 to 31
        /// and logs an error for any other value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored as the tag here, and null becomes "Untagged". Unity rejects a tag
        /// that is not defined in the project's tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public bool CompareTag(string t) => m_Tag == t;
        public bool isStatic { get; set; }
        /// <summary>
        /// Every object that is not an asset reports the active scene here. Unity gives the scene
        /// the object was created in or moved to.
        /// </summary>
        public Scene scene => m_IsAsset ? default : SceneManager.GetActiveScene();
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !m_IsAsset && ActiveChain;
        internal bool ActiveChain => m_Active && (m_Transform.m_Parent is null || m_Transform.m_Parent.m_GameObject.ActiveChain);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (m_Active == value || m_Destroyed) return;
            m_Active = value;
            Engine.Refresh(this);
        }

        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError($"AddComponent asking for invalid type {type}");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return m_Transform;
            if (type.GetCustomAttribute<DisallowMultipleComponent>(true) != null && GetComponent(type) != null)
            {
                Debug.LogWarning($"Can't add component '{type.Name}' to {name} because it doesn't allow multiple instances.");
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            Component c = Engine.NewComponent(type, this);
            Engine.Refresh(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        IEnumerable<Component> Live() => m_Components.Where(c => !c.m_Destroyed);
        public T GetComponent<T>() { foreach (Component c in m_Components) if (!c.m_Destroyed && c is T t) return t; return default; }
        public Component GetComponent(Type type) => Live().FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => Live().FirstOrDefault(c => c.GetType().Name == type);
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }
        public T[] GetComponents<T>() => Live().OfType<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(Live().OfType<T>()); }
        public Component[] GetComponents(Type type) => Live().Where(type.IsInstanceOfType).ToArray();

        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) yield break;
            yield return this;
            foreach (Transform ch in m_Transform.m_Children.ToArray())
                foreach (GameObject g in ch.m_GameObject.Subtree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Subtree(includeInactive).SelectMany(g => g.Live().OfType<T>()).ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Subtree(includeInactive).SelectMany(g => g.Live().Where(type.IsInstanceOfType)).ToArray();

        IEnumerable<GameObject> Ancestry(bool includeInactive)
        {
            for (Transform t = m_Transform; t is not null; t = t.m_Parent)
                if (includeInactive || t.m_GameObject.ActiveChain) yield return t.m_GameObject;
        }
        public T GetComponentInParent<T>() => GetComponentsInParent<T>(false).FirstOrDefault();
        public T GetComponentInParent<T>(bool includeInactive) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInParent(Type type) => Ancestry(false).SelectMany(g => g.Live().Where(type.IsInstanceOfType)).FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => Ancestry(includeInactive).SelectMany(g => g.Live().OfType<T>()).ToArray();

        // SendMessage: every MonoBehaviour on the object with a method of that name (0 or 1 parameter).
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (MonoBehaviour mb in Live().OfType<MonoBehaviour>().ToArray())
                found |= Engine.SendMessageTo(mb, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored here, and a missing receiver is never reported.
            // Unity logs an error under RequireReceiver. BroadcastMessage below behaves the same
            // way.
            foreach (GameObject g in Ancestry(false).ToArray()) g.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (GameObject g in Subtree(false).ToArray()) g.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        // Find: an active object whose hierarchy path ends with `name` ("/a/b" must match from the root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] want = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != want[want.Length - 1]) continue;
                Transform t = go.m_Transform;
                int i = want.Length - 1;
                while (i >= 0 && t is not null && t.name == want[i]) { i--; t = t.m_Parent; }
                if (i < 0 && (!rooted || t is null)) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// A tag that no object uses simply gives an empty array here, and null from FindWithTag.
        /// Unity throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(g => !g.m_Destroyed && g.activeInHierarchy && g.m_Tag == tag).ToArray();

        /// <summary>
        /// Only a named object with its transform is made here. Unity's primitive also gets a mesh
        /// filter, a mesh renderer and a collider of the matching shape.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
