// Stands in for Unity's engine (UnityEngine): its serialization rules, which Instantiate and JsonUtility follow,
// written from the project's callers. Serialized are the fields (never properties) that are public or
// [SerializeField], not static, readonly or [NonSerialized], of a serializable type: primitives, enums, strings,
// engine objects, [Serializable] classes and structs, and arrays or List<T> of those. A null string, list or
// [Serializable] class is never kept: it is written as an empty one, as Unity does. JsonUtility hands on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const int MaxDepth = 10;

        // the serialized fields, base class first (the engine's own bases hold none)
        internal static List<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                chain.Insert(0, t);
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    bool marked = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (marked && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
                        list.Add(f);
                }
            }
            return list;
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            Type e = ElementType(t);
            if (e != null)
                return ElementType(e) == null && IsSerializable(e);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.ContainsGenericParameters || t.IsPointer)
                return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System"))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        // T of T[] or List<T>, else null
        internal static Type ElementType(Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return t.GetGenericArguments()[0];
            return null;
        }

        static bool IsPlainClass(Type t)
        {
            return !t.IsValueType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && ElementType(t) == null;
        }

        // Instantiate: the serialized fields of src into dst, references to copied objects remapped
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            CopyFields(src, dst, map, 0);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
                f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
        }

        static object Copy(object v, Type type, Dictionary<object, object> map, int depth)
        {
            if (v == null)
                return null;
            if (v is Object)
            {
                object mapped;
                return map.TryGetValue(v, out mapped) ? mapped : v;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string)
                return v;
            Type e = ElementType(t);
            if (e != null)
            {
                IList from = (IList)v;
                IList to = t.IsArray ? (IList)Array.CreateInstance(e, from.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < from.Count; i++)
                {
                    object item = Copy(from[i], e, map, depth + 1);
                    if (t.IsArray)
                        to[i] = item;
                    else
                        to.Add(item);
                }
                return to;
            }
            if (depth >= MaxDepth)
                return null;
            object n = Activator.CreateInstance(t, true);
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        // after reading: no null string, list, array or [Serializable] class is left
        internal static void FillNulls(object obj, int depth)
        {
            if (obj == null || depth >= MaxDepth)
                return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(obj);
                if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum)
                    continue;
                if (v == null)
                {
                    if (t == typeof(string))
                        v = string.Empty;
                    else if (t.IsArray)
                        v = Array.CreateInstance(t.GetElementType(), 0);
                    else
                        v = Activator.CreateInstance(t, true);
                    f.SetValue(obj, v);
                }
                Type e = ElementType(t);
                if (e != null && IsPlainClass(e))
                {
                    foreach (object item in (IList)v)
                        FillNulls(item, depth + 1);
                }
                else if (e == null && IsPlainClass(t))
                    FillNulls(v, depth + 1);
                else if (e == null && t.IsValueType)
                {
                    FillNulls(v, depth + 1);
                    f.SetValue(obj, v);
                }
            }
        }

        // ---- JSON as Unity writes it

        // a primitive, enum (as its number), string (null as "") or engine object (its instance id)
        static void WriteValue(JsonWriter w, object v, Type type)
        {
            if (type == typeof(string))
                w.WriteValue((string)v ?? string.Empty);
            else if (type.IsEnum)
                w.WriteValue(Convert.ToInt64(v));
            else if (type.IsPrimitive)
                w.WriteValue(v);
            else
            {
                w.WriteStartObject();
                w.WritePropertyName("instanceID");
                w.WriteValue(v == null ? 0 : ((Object)v).GetInstanceID());
                w.WriteEndObject();
            }
        }

        internal static void WriteObject(JsonWriter w, object v, Type type, int depth)
        {
            w.WriteStartObject();
            if (v == null && depth < MaxDepth)
                v = Activator.CreateInstance(type, true);
            if (v != null && depth < MaxDepth)
            {
                foreach (FieldInfo f in Fields(type))
                {
                    w.WritePropertyName(f.Name);
                    WriteAny(w, f.GetValue(v), f.FieldType, depth + 1);
                }
            }
            w.WriteEndObject();
        }

        internal static void WriteAny(JsonWriter w, object v, Type type, int depth)
        {
            Type e = ElementType(type);
            if (e != null)
            {
                w.WriteStartArray();
                if (v != null)
                {
                    foreach (object item in (IList)v)
                        WriteAny(w, item, e, depth + 1);
                }
                w.WriteEndArray();
            }
            else if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                WriteValue(w, v, type);
            else
                WriteObject(w, v, type, depth);
        }

        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        // reads the serialized fields only (engine object references are not read)
        class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Fields(objectType).FindAll(f => !typeof(Object).IsAssignableFrom(f.FieldType)).ConvertAll(f => (MemberInfo)f);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
                return string.Empty;
            StringWriter sw = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            using (JsonTextWriter w = new JsonTextWriter(sw))
            {
                w.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                Serialization.WriteObject(w, obj, obj.GetType(), 0);
            }
            return sw.ToString();
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        /// <summary>
        /// No check on the type in this stub, unlike Unity, whose FromJson throws an
        /// ArgumentException for a type derived from MonoBehaviour or ScriptableObject and leaves
        /// those to FromJsonOverwrite.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            object obj;
            try
            {
                obj = JsonConvert.DeserializeObject(json, type, Serialization.Settings);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            if (obj == null)
                obj = Activator.CreateInstance(type, true);
            Serialization.FillNulls(obj, 0);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, Serialization.Settings);
            Serialization.FillNulls(objectToOverwrite, 0);
        }
    }
}
