// Stand-in for Unity's serializer (UnityEngine): the inspector's fill of null serialized fields when a component or
// ScriptableObject is made, and the deep copy Instantiate makes (Object references inside the copy remapped).
#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are what Unity's serializer reads
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Nested serializable classes and structs are filled only while depth stays under 7 here,
        /// while Unity's serializer nests them down to a depth limit of 10.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_All = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static object Shallow(object o) => s_Clone.Invoke(o, null);

        static bool IsEngineBase(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject);

        /// A [Serializable] class or struct of the game's or the stand-in's own (not a System type, not an Object).
        internal static bool IsUserSerializable(Type t) => t.IsSerializable && !t.IsPrimitive && !t.IsEnum && !t.IsArray
            && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
            && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");

        static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Serialized.TryGetValue(type, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (f.IsPublic || HasSerializeField(f)) l.Add(f);
                }
            return s_Serialized[type] = l.ToArray();
        }
        static bool HasSerializeField(FieldInfo f)
        {
            foreach (var a in f.GetCustomAttributes(true)) { var n = a.GetType().Name; if (n == "SerializeField" || n == "SerializeFieldAttribute") return true; }
            return false;
        }

        internal static void Fill(object obj) => Fill(obj, 0);
        static void Fill(object obj, int depth)
        {
            foreach (var f in SerializedFields(obj.GetType()))
            {
                var ft = f.FieldType;
                if (ft.IsValueType)
                {
                    if (depth < MaxDepth && !ft.IsPrimitive && !ft.IsEnum && IsUserSerializable(ft))
                    { var boxed = f.GetValue(obj); Fill(boxed, depth + 1); f.SetValue(obj, boxed); }
                    continue;
                }
                if (f.GetValue(obj) != null) continue;
                var v = Make(ft, depth);
                if (v != null) f.SetValue(obj, v);
            }
        }
        static object Make(Type ft, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (depth < MaxDepth && ft.IsClass && !ft.IsAbstract && !ft.ContainsGenericParameters && IsUserSerializable(ft)
                && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var o = Activator.CreateInstance(ft, true);
                Fill(o, depth + 1);
                return o;
            }
            return null;
        }

        // ---- deep copy for Instantiate ----
        static FieldInfo[] AllFields(Type type)
        {
            if (s_All.TryGetValue(type, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(Flags)) if (!f.IsLiteral) l.Add(f);
            return s_All[type] = l.ToArray();
        }

        /// Rewrites the fields of a memberwise copy: Objects of the copied hierarchy become their copies; arrays, lists,
        /// [Serializable] class instances and delegates are copied in turn (as Unity's serializer copies them).
        internal static void RemapFields(object copy, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            // Every non-constant instance field is rewritten, including private, readonly and
            // [NonSerialized] ones, while Unity's Instantiate carries over only serialized fields
            // and leaves the rest as the constructor sets them.
            foreach (var f in AllFields(copy.GetType()))
            {
                var v = f.GetValue(copy);
                if (v == null) continue;
                var nv = CopyValue(v, map, seen, depth);
                if (!ReferenceEquals(nv, v)) f.SetValue(copy, nv);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var r) ? r : o;
                case string _: return v;
                // Unity does not serialize delegate fields, so its copies get no listeners from
                // the original; here the copy keeps the delegate, and any invocation target inside
                // the copied hierarchy is rebound to its copy.
                case Delegate d: return RemapDelegate(d, map);
            }
            var t = v.GetType();
            if (t.IsValueType || depth > MaxDepth + 3) return v;
            if (seen.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                if (a.Rank != 1) return v;
                var et = t.GetElementType();
                var na = et.IsValueType ? (Array)a.Clone() : Array.CreateInstance(et, a.Length);
                seen[v] = na;
                if (!et.IsValueType) for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, seen, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                seen[v] = nl;
                foreach (var x in (IList)v) nl.Add(CopyValue(x, map, seen, depth + 1));
                return nl;
            }
            // A type that fails IsUserSerializable, such as a dictionary, comes back as the same
            // reference, so the copy and the original share it.
            if (!IsUserSerializable(t)) return v;
            var copy = Shallow(v);
            seen[v] = copy;
            RemapFields(copy, map, seen, depth + 1);
            return copy;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            bool changed = false;
            var list = d.GetInvocationList();
            for (int i = 0; i < list.Length; i++)
                if (list[i].Target is Object o && map.TryGetValue(o, out var n))
                { list[i] = Delegate.CreateDelegate(list[i].GetType(), n, list[i].Method); changed = true; }
            return changed ? Delegate.Combine(list) : d;
        }
    }
}
