// Stand-in for Unity's player loop internals (UnityEngine): the object registry, the lifecycle (Awake, OnEnable,
// OnDisable), destruction at the end of the frame, Instantiate, Find, and one frame of the loop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<Type, Type[]> s_Required = new Dictionary<Type, Type[]>();

        internal static void Clear()
        {
            foreach (var g in gameObjects) g.m_Destroyed = true;
            foreach (var c in components) c.m_Destroyed = true;
            foreach (var s in scriptables) s.m_Destroyed = true;
            gameObjects.Clear(); components.Clear(); scriptables.Clear(); s_PendingDestroy.Clear();
        }

        // ---- registry ----
        internal static void Register(GameObject go)
        {
            gameObjects.Add(go);
            components.Add(go.m_Transform);
            var s = SceneRegistry.TargetScene();
            go.m_Scene = s;
            s.roots.Add(go);
        }

        internal static bool IsLoaded(GameObject go) { var s = go.RootScene; return s != null && s.isLoaded; }
        /// In a loaded scene, or in the scene being built (what Find and Camera.main see).
        internal static bool IsFindable(GameObject go, bool includeInactive)
        {
            var s = go.RootScene;
            return !go.m_Destroyed && s != null && (s.isLoaded || s == SceneRegistry.building) && (includeInactive || go.activeInHierarchy);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            { Debug.LogError($"AddComponent: '{type}' is not a component type."); return null; }
            if (typeof(Transform).IsAssignableFrom(type)) return SwapTransform(go, type);
            // Every type named by RequireComponent gets added, but nothing checks
            // DisallowMultipleComponent, so a second copy of such a type is added here, while
            // Unity refuses that AddComponent call and returns null.
            foreach (var req in Required(type)) if (go.GetComponent(req) == null) go.AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            components.Add(c);
            Serializer.Fill(c);
            Refresh(c);
            return c;
        }

        /// The types a [RequireComponent] on the type asks for.
        static Type[] Required(Type type)
        {
            if (s_Required.TryGetValue(type, out var r)) return r;
            var l = new List<Type>();
            foreach (var a in type.GetCustomAttributes(true))
            {
                if (!a.GetType().Name.StartsWith("RequireComponent")) continue;
                foreach (var f in a.GetType().GetFields()) if (f.FieldType == typeof(Type) && f.GetValue(a) is Type t && !t.IsAbstract) l.Add(t);
                foreach (var p in a.GetType().GetProperties()) if (p.PropertyType == typeof(Type) && p.GetValue(a) is Type t && !t.IsAbstract && !l.Contains(t)) l.Add(t);
            }
            return s_Required[type] = l.ToArray();
        }

        /// Adding a Transform subtype (RectTransform) replaces the object's Transform, keeping parent, children and pose.
        static Transform SwapTransform(GameObject go, Type type)
        {
            var old = go.m_Transform;
            if (old.GetType() == type || type.IsAssignableFrom(old.GetType())) return old;
            var nt = (Transform)Activator.CreateInstance(type, true);
            nt.m_GameObject = go;
            nt.m_LocalPosition = old.m_LocalPosition; nt.m_LocalRotation = old.m_LocalRotation; nt.m_LocalScale = old.m_LocalScale;
            nt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
            nt.m_Children = old.m_Children;
            foreach (var ch in nt.m_Children) ch.m_Parent = nt;
            old.m_Children = new List<Transform>(); old.m_Parent = null;
            go.m_Components[go.m_Components.IndexOf(old)] = nt;
            go.m_Transform = nt;
            int ci = components.IndexOf(old);
            if (ci >= 0) components[ci] = nt; else components.Add(nt);
            nt.m_Awoken = old.m_Awoken; nt.m_EnabledState = old.m_EnabledState; nt.m_Started = old.m_Started;
            old.m_Destroyed = true;
            Serializer.Fill(nt);
            Refresh(nt);
            return nt;
        }

        // ---- lifecycle ----
        /// Brings one component's message state in line with its object: Awake once when it is first active in a loaded
        /// scene, then OnEnable/OnDisable as it becomes live and enabled or not.
        internal static void Refresh(Component c)
        {
            if (c.m_Destroyed) return;
            var go = c.m_GameObject;
            if (!go.activeInHierarchy || !IsLoaded(go))
            {
                if (c.m_EnabledState) { c.m_EnabledState = false; Messages.Send(c, "OnDisable"); }
                if (c is MonoBehaviour mb && !go.activeInHierarchy) Coroutines.StopAll(mb);
                return;
            }
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Messages.Send(c, "Awake");
                if (c.m_Destroyed || !go.activeInHierarchy || !IsLoaded(go)) return;
            }
            bool want = !(c is Behaviour b) || b.m_Enabled;
            if (want && !c.m_EnabledState) { c.m_EnabledState = true; Messages.Send(c, "OnEnable"); }
            else if (!want && c.m_EnabledState) { c.m_EnabledState = false; Messages.Send(c, "OnDisable"); }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray()) Refresh(c);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) RefreshTree(ch.m_GameObject);
        }

        /// Wakes the objects of a freshly built scene in creation order (after the builder has set their fields).
        internal static void WakeScene(SceneData s)
        {
            var members = gameObjects.FindAll(go => !go.m_Destroyed && go.RootScene == s);  // fixed first: an Awake may move roots (DontDestroyOnLoad)
            foreach (var go in members)
                if (!go.m_Destroyed && go.activeInHierarchy)
                    foreach (var c in go.m_Components.ToArray()) Refresh(c);
        }

        // ---- destruction ----
        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform t: Debug.LogError($"Can't destroy Transform component of '{t.name}'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); break;
                case Component c: DestroyComponent(c); break;
                default:
                    // A ScriptableObject gets only OnDisable in this stub, whereas Unity also
                    // sends it OnDestroy.
                    if (obj is ScriptableObject so) { Messages.Send(so, "OnDisable"); scriptables.Remove(so); }
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var ch in go.m_Transform.m_Children) Collect(ch.m_GameObject, into);
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c.m_EnabledState && !c.m_Destroyed) { c.m_EnabledState = false; Messages.Send(c, "OnDisable"); }
            if (go.m_Destroyed) return;
            var tr = go.m_Transform;
            if (tr.m_Parent != null) tr.m_Parent.m_Children.Remove(tr);
            else go.m_Scene?.roots.Remove(go);
            all.Clear();
            Collect(go, all);
            foreach (var g in all)
            {
                g.m_Destroyed = true;
                foreach (var c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                }
            }
        }

        static void DestroyComponent(Component c)
        {
            // Removing a single component sends only OnDisable in this stub, while Unity also
            // sends OnDestroy to the removed script.
            if (c.m_EnabledState) { c.m_EnabledState = false; Messages.Send(c, "OnDisable"); }
            c.m_GameObject?.m_Components.Remove(c);
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
        }

        internal static void ProcessDestroys()
        {
            if (s_PendingDestroy.Count == 0) return;
            while (s_PendingDestroy.Count > 0)
            {
                var batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            Compact();
        }

        internal static void Compact()
        {
            gameObjects.RemoveAll(g => g.m_Destroyed);
            components.RemoveAll(c => c.m_Destroyed);
        }

        // ---- Instantiate ----
        internal static GameObject Instantiate(GameObject src, Vector3? pos, Quaternion? rot)
        {
            if (src is null || src.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var gos = new List<GameObject>();
            var comps = new List<Component>();
            var root = CloneTree(src, map, gos, comps);
            foreach (var c in comps) Serializer.RemapFields(c, map, seen, 0);
            root.name = src.name + "(Clone)";
            gameObjects.AddRange(gos);
            components.AddRange(comps);
            var s = SceneRegistry.TargetScene();
            root.m_Scene = s;
            s.roots.Add(root);
            Transform rt = root.m_Transform, st = src.m_Transform;
            rt.m_LocalPosition = st.position; rt.m_LocalRotation = st.rotation; rt.m_LocalScale = st.lossyScale;
            if (pos.HasValue) rt.position = pos.Value;
            if (rot.HasValue) rt.rotation = rot.Value;
            foreach (var c in comps) Serializer.Fill(c);
            if (IsLoaded(root))
                foreach (var g in gos)
                    if (!g.m_Destroyed && g.activeInHierarchy)
                        foreach (var c in g.m_Components.ToArray()) Refresh(c);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> gos, List<Component> comps)
        {
            var g = new GameObject(src.name, true) { m_Tag = src.m_Tag, m_Layer = src.m_Layer, m_ActiveSelf = src.m_ActiveSelf };
            map[src] = g;
            gos.Add(g);
            foreach (var oc in src.m_Components)
            {
                if (oc.m_Destroyed) continue;
                var cc = (Component)Serializer.Shallow(oc);
                cc.m_Id = Object.NewId(); cc.m_Destroyed = false; cc.m_Awoken = false; cc.m_EnabledState = false; cc.m_Started = false;
                cc.m_GameObject = g;
                if (cc is Transform ct) { ct.m_Parent = null; ct.m_Children = new List<Transform>(); g.m_Transform = ct; }
                g.m_Components.Add(cc);
                map[oc] = cc;
                comps.Add(cc);
            }
            foreach (var ch in src.m_Transform.m_Children)
            {
                var cg = CloneTree(ch.m_GameObject, map, gos, comps);
                cg.m_Transform.m_Parent = g.m_Transform;
                g.m_Transform.m_Children.Add(cg.m_Transform);
            }
            return g;
        }

        // ---- Find ----
        internal static List<Object> FindAll(Type type)
        {
            var l = new List<Object>();
            if (type == typeof(GameObject))
            { foreach (var go in gameObjects) if (IsFindable(go, false)) l.Add(go); }
            else
                foreach (var c in components)
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed && IsFindable(c.m_GameObject, false)) l.Add(c);
            return l;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in gameObjects)
                    if (go.m_Transform.m_Parent == null && go.name == parts[0] && IsFindable(go, false))
                    {
                        var t = go.m_Transform.Find(parts[1]);
                        if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                    }
                return null;
            }
            foreach (var go in gameObjects) if (go.name == name && IsFindable(go, false)) return go;
            return null;
        }

        // ---- one frame ----
        internal static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            // No FixedUpdate message is sent anywhere in this frame, while Unity calls FixedUpdate
            // on enabled scripts before each physics step.
            Physics2D.Simulate(Time.deltaTime);
            foreach (var c in components.ToArray())
                if (!c.m_Destroyed && c.m_EnabledState && !c.m_Started) { c.m_Started = true; Messages.Send(c, "Start"); }
            foreach (var c in components.ToArray())
                if (!c.m_Destroyed && c.m_EnabledState && c.m_Started) Messages.Send(c, "Update");
            Coroutines.RunFrame();
            foreach (var c in components.ToArray())
                if (!c.m_Destroyed && c.m_EnabledState && c.m_Started) Messages.Send(c, "LateUpdate");
            Coroutines.RunEndOfFrame();
            ProcessDestroys();
            SceneRegistry.ProcessPendingLoads();
            ProcessDestroys();
            SceneRegistry.ProgressAsync();
            ProcessDestroys();
            Input.EndFrame();
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (var c in components.ToArray())
                if (!c.m_Destroyed && c.m_Awoken && c.m_GameObject.activeInHierarchy && IsLoaded(c.m_GameObject)) Messages.Send(c, message, args);
        }
    }
}
