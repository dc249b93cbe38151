// Stand-in for Unity's message dispatch (UnityEngine): calls Awake, Update, OnTriggerEnter2D, ... by name through
// reflection (public or not, walking base types, cached per type + name), as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int, Type), MethodInfo> s_Cache = new Dictionary<(Type, string, int, Type), MethodInfo>();

        /// The method a message of argc arguments (0 or 1, argument of argType) reaches: the most derived one of that name
        /// taking the argument, else one taking none.
        internal static MethodInfo Lookup(Type type, string name, int argc, Type argType)
        {
            var key = (type, name, argc, argType);
            if (s_Cache.TryGetValue(key, out var found)) return found;
            MethodInfo result = null;
            for (var t = type; t != null && t != typeof(object) && result == null; t = t.BaseType)
            {
                MethodInfo none = null, one = null;
                foreach (var m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) none = m;
                    else if (ps.Length == 1 && argc == 1)
                    {
                        var pt = ps[0].ParameterType;
                        if (argType == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsAssignableFrom(argType)) one = m;
                    }
                }
                result = one ?? none;
            }
            s_Cache[key] = result;
            return result;
        }

        /// Sends a message; answers whether the target had a receiver. Exceptions are reported and swallowed, as Unity logs them.
        internal static bool Send(object target, string name, params object[] args)
        {
            args ??= new object[] { null };
            var m = Lookup(target.GetType(), name, args.Length, args.Length == 1 ? args[0]?.GetType() : null);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }
    }
}
