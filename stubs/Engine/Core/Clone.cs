// Stand-in for the Unity engine: Object.Instantiate. Clones the whole hierarchy and its components as Unity
// does: a new component (field initializers run), then its serialized fields copied; references to objects
// inside the clone point to the clones; UnityEvents keep only their persistent listeners, re-targeted.
// Serialized fields: for the game's types Unity's rule (public or [SerializeField]; not [NonSerialized],
// static or readonly); for the engine stand-ins' own types every instance field but [NonSerialized] ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original is null || original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null) return original.CloneAsset();

            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component src, Component dst)>();
            GameObject root = CopyNode(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);

            Transform t = root.transform, st = source.transform;
            if (position.HasValue)
            {
                t.Attach(parent, false);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent is null || worldStays)
            {
                // Without a parent (or in world space) the clone starts where the original is.
                t.Attach(parent, false);
                t.position = st.position; t.rotation = st.rotation;
                if (parent is null) t.m_LocalScale = st.lossyScale;
            }
            else t.Attach(parent, false);
            Engine.Refresh(root);
            return map[original];
        }

        static GameObject CopyNode(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var d = new GameObject(s.name, false) { tag = s.tag, layer = s.layer };
            d.m_Active = s.m_Active;
            map[s] = d;
            RectTransform st = s.m_Transform, dt = d.m_Transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition; dt.m_LocalRotation = st.m_LocalRotation; dt.m_LocalScale = st.m_LocalScale;
            dt.sizeDelta = st.sizeDelta; dt.pivot = st.pivot; dt.anchorMin = st.anchorMin; dt.anchorMax = st.anchorMax;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = Engine.NewComponent(c.GetType(), d);
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform ch in st.m_Children)
            {
                GameObject cd = CopyNode(ch.m_GameObject, map, pairs);
                cd.m_Transform.m_Parent = dt;
                dt.m_Children.Add(cd.m_Transform);
            }
            return d;
        }

        internal static bool NotSerialized(FieldInfo f) => f.IsDefined(typeof(NonSerializedAttribute), false);
        static bool IsEngine(FieldInfo f) => f.DeclaringType.Assembly == typeof(Object).Assembly;
        static bool Serialized(FieldInfo f)
        {
            if (Cloner.NotSerialized(f) || f.IsLiteral) return false;
            if (IsEngine(f)) return !typeof(Delegate).IsAssignableFrom(f.FieldType);
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && JsonUtility.Serializable(f.FieldType, true, false);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialized(f)) continue;
                    object v = CloneValue(f.GetValue(src), map, depth, IsEngine(f));
                    if (v != Skip) f.SetValue(dst, v);
                }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth, bool engine)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object c) ? c : o;
                case string _: return v;
                case UnityEventBase e: return e.ClonePersistent(x => x is not null && map.TryGetValue(x, out Object m) ? m : x);
                case Delegate _: return Skip;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType) return v;
            if (depth > 10) return Skip;
            if (v is Array a)
            {
                if (a.Rank != 1) return Skip;
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object x = CloneValue(a.GetValue(i), map, depth + 1, engine); r.SetValue(x == Skip ? null : x, i); }
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) { object y = CloneValue(x, map, depth + 1, engine); r.Add(y == Skip ? null : y); }
                return r;
            }
            if (v is IEnumerable) return Skip;
            if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object r = Activator.CreateInstance(t, true);
                CopyFields(v, r, map, depth + 1);
                return r;
            }
            return engine ? v : Skip;
        }
    }
}
