// The stand-in's own (not a Unity API): what Unity's serializer does for Instantiate and for a new
// component or ScriptableObject. Fields of the game's types count if public or [SerializeField]
// (not static, readonly or [NonSerialized]) and of a serializable type; a stand-in type's fields all
// count. Lists, arrays and [Serializable] class values are copied deeply; references to Unity objects
// are remapped through the clone map; delegates and other classes are shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Serializer
    {
        static readonly Assembly Stubs = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();
        static readonly HashSet<Type> own = new HashSet<Type> { typeof(Object), typeof(Component), typeof(MonoBehaviour), typeof(GameObject), typeof(Transform), typeof(RectTransform) };

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested containers pass this check here, so int[][] and List<List<int>> count, while
            // Unity's serializer skips jagged arrays and nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsInterface
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static List<FieldInfo> Fields(Type type)
        {
            if (cache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (own.Contains(t)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == Stubs || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType)))
                        list.Add(f);
            }
            return cache[type] = list;
        }

        static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void Copy(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map));
        }

        static object Value(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Assembly == Stubs)) return v;
            // An object reached twice maps to the one copy, so shared references and cycles
            // survive a clone, while Unity gives each field of a plain [Serializable] class its
            // own copy.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var et = t.GetElementType();
                if (et.IsPrimitive || et.IsEnum || (et.IsValueType && et.Assembly == Stubs)) return a.Clone();
                var r = Array.CreateInstance(et, a.Length);
                map[v] = r;
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map), i);
                return r;
            }
            if (IsList(t))
            {
                var r = (IList)Activator.CreateInstance(t);
                map[v] = r;
                foreach (var e in (IList)v) r.Add(Value(e, map));
                return r;
            }
            if (v is IDictionary d && t.IsGenericType)
            {
                var r = (IDictionary)Activator.CreateInstance(t);
                map[v] = r;
                foreach (DictionaryEntry e in d) r[Value(e.Key, map)] = Value(e.Value, map);
                return r;
            }
            if (t.Assembly != Stubs && (t.Attributes & TypeAttributes.Serializable) == 0) return v;
            if (t.Assembly == typeof(object).Assembly) return v;
            // The copy takes the value's runtime type, so a derived instance stays derived, while
            // Unity stores a plain [Serializable] class value as the field's declared type.
            var c = New(t);
            if (!t.IsValueType) map[v] = c;
            Copy(v, c, map);
            return c;
        }

        // Null fields of a serializable type get an empty value, as Unity's serializer gives them.
        internal static void Defaults(object o, int depth)
        {
            if (depth > 7) return;
            foreach (var f in Fields(o.GetType()))
            {
                var t = f.FieldType;
                if (f.GetValue(o) != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
                else if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && Serializable(t))
                {
                    var v = New(t);
                    Defaults(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }
    }
}
