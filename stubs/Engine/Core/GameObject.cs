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
        internal GameObject(string name, bool raw) { m_Name = name; }

        internal override string GetName() => m_Name;
        internal override void SetName(string value) => m_Name = value ?? "";

        public Transform transform => m_Transform;
        /// <summary>
        /// Any int is stored here, unlike Unity, which rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get => m_Layer; set => m_Layer = value; }
        /// <summary>
        /// Any string is taken as a tag here, and null becomes "Untagged"; Unity throws for a tag
        /// not defined in the tag manager.
        /// </summary>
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

        /// Calls the method of that name on every component of the object (an error when none has it).
        public void SendMessage(string methodName) => Send(methodName, Array.Empty<object>());
        void Send(string methodName, object[] args)
        {
            bool any = false;
            foreach (var c in m_Components.ToArray()) if (!c.m_Destroyed) any |= Messages.Send(c, methodName, args);
            if (!any) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        public static GameObject Find(string name) => Runtime.FindGameObject(name);
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Runtime.gameObjects) if (go.m_Tag == tag && Runtime.IsFindable(go, false)) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var go in Runtime.gameObjects) if (go.m_Tag == tag && Runtime.IsFindable(go, false)) l.Add(go);
            return l.ToArray();
        }
    }
}
