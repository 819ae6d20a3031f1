// Stand-in for the Unity engine: JsonUtility, handed on to Newtonsoft.Json with Unity's rules: the public and
// [SerializeField] fields (not [NonSerialized], static or readonly) of serializable types (primitives,
// strings, enums, Unity structs, [Serializable] classes and structs, lists and arrays of those); no
// properties, no dictionaries, no object references. Null strings, lists and classes are written empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            FloatFormatHandling = FloatFormatHandling.DefaultValue,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            if (obj.GetType().IsPrimitive || obj is string || obj is IEnumerable) return "{}";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            try { return JsonConvert.DeserializeObject(json, type, s_Settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            try { JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        // Unity's rule for a serialized field's type; `objects`: references to engine objects and UnityEvents
        // count (Instantiate), or not (JSON).
        internal static bool Serializable(Type t, bool objects, bool inList)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t)) return objects;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return !inList && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), objects, true);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return !inList && Serializable(t.GetGenericArguments()[0], objects, true);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        sealed class UnityContractResolver : DefaultContractResolver
        {
            /// <summary>
            /// With objects false, fields referencing engine objects are left out of the JSON here.
            /// Unity's ToJson writes such a reference as its instance ID.
            /// </summary>
            internal static bool Serializable(Type t) => JsonUtility.Serializable(t, false, false);

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                var stack = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) stack.Insert(0, t);
                foreach (Type t in stack)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!Cloner.NotSerialized(f) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                            list.Add(f);
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.ValueProvider = new EmptyForNull(p.ValueProvider, ((FieldInfo)member).FieldType, member.DeclaringType);
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && objectType.IsClass && !objectType.IsAbstract)
                    c.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                return c;
            }
        }

        // Unity writes a null string as "", a null list or array as [], a null class as its defaults.
        sealed class EmptyForNull : IValueProvider
        {
            readonly IValueProvider m_Inner;
            readonly Type m_Type, m_Owner;
            public EmptyForNull(IValueProvider inner, Type type, Type owner) { m_Inner = inner; m_Type = type; m_Owner = owner; }
            public void SetValue(object target, object value) => m_Inner.SetValue(target, value);
            public object GetValue(object target)
            {
                object v = m_Inner.GetValue(target);
                if (v != null) return v;
                if (m_Type == typeof(string)) return "";
                if (m_Type.IsArray) return Array.CreateInstance(m_Type.GetElementType(), 0);
                if (m_Type == m_Owner) return null;
                try { return Activator.CreateInstance(m_Type, true); }
                catch (MissingMethodException) { return null; }
            }
        }
    }
}
