// Stand-in for Unity's GameObject (UnityEngine): components, tag/layer, activation with OnEnable/OnDisable,
// scene membership, Find, SendMessage.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal SceneData m_Scene;       // meaningful on roots only
        internal bool m_ActiveSelf = true;
        string m_Name;
        internal string m_Tag = "Untagged";
        internal int m_Layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_Name = name ?? "";
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            Runtime.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool raw) { m_Name = name; }

        internal override string GetName() => m_Name;
        internal override void SetName(string value) => m_Name = value ?? "";

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public int layer { get => m_Layer; set => m_Layer = value; }
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public bool CompareTag(string tag) => m_Tag == tag;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get { for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; }
        }
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Runtime.RefreshTree(this);
        }
        internal GameObject Root { get { var t = m_Transform; while (t.m_Parent != null) t = t.m_Parent; return t.m_GameObject; } }
        internal SceneData RootScene => Root.m_Scene;
        public Scene scene { get { var s = RootScene; return s == null || s.isPrefab ? default : new Scene(s.handle); } }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Runtime.AddComponent(this, type);

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (c.GetType().Name == type && !c.m_Destroyed) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) results.Add(t);
        }
        public Component[] GetComponents(Type type)
        {
            var l = new List<Component>();
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var ch in m_Transform.m_Children)
            {
                var r = ch.m_GameObject.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            CollectInChildren(this, l, includeInactive);
            return l.ToArray();
        }
        static void CollectInChildren<T>(GameObject go, List<T> l, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_Components) if (c is T t && !c.m_Destroyed) l.Add(t);
            foreach (var ch in go.m_Transform.m_Children) CollectInChildren(ch.m_GameObject, l, includeInactive);
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                var r = t.m_GameObject.GetComponent<T>();
                if (r != null) return r;
            }
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (var t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.m_GameObject.activeInHierarchy)
                    foreach (var c in t.m_GameObject.m_Components) if (c is T x && !c.m_Destroyed) l.Add(x);
            return l.ToArray();
        }

        public void SendMessage(string methodName) => Send(methodName, Array.Empty<object>(), SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Send(methodName, new[] { value }, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, new[] { value }, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, Array.Empty<object>(), options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = BroadcastTo(this, methodName, parameter == null ? Array.Empty<object>() : new[] { parameter });
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"BroadcastMessage {methodName} has no receiver!");
        }
        static bool BroadcastTo(GameObject go, string name, object[] args)
        {
            bool any = SendTo(go, name, args);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) any |= BroadcastTo(ch.m_GameObject, name, args);
            return any;
        }
        void Send(string methodName, object[] args, SendMessageOptions options)
        {
            bool any = SendTo(this, methodName, args);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        static bool SendTo(GameObject go, string name, object[] args)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray()) if (!c.m_Destroyed) any |= Messages.Send(c, name, args);
            return any;
        }

        public static GameObject Find(string name) => Runtime.FindGameObject(name);
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Runtime.gameObjects) if (go.m_Tag == tag && Runtime.IsFindable(go, false)) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var go in Runtime.gameObjects) if (go.m_Tag == tag && Runtime.IsFindable(go, false)) l.Add(go);
            return l.ToArray();
        }
    }
}
