// Stand-in for Unity's UnityEngine.Object and ScriptableObject: identity, "a destroyed object equals null",
// Instantiate (deep copy with reference remapping), Destroy at the end of the frame, FindObjectOfType(s).
using System;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal static int NewId() => ++s_NextId;

        internal int m_Id = NewId();
        internal bool m_Destroyed;
        string m_Name = "";

        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value ?? "";
        public string name { get => GetName(); set => SetName(value); }

        public override int GetHashCode() => m_Id;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && m_Destroyed;
        public override string ToString() => m_Destroyed ? "null" : $"{name} ({GetType().FullName})";

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.m_Destroyed, bn = b is null || b.m_Destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.m_Destroyed;

        public static void Destroy(Object obj) => Runtime.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => SceneManagement.SceneRegistry.DontDestroyOnLoad(target);

        public static GameObject Instantiate(GameObject original) => Runtime.Instantiate(original, null, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Runtime.Instantiate(original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object { var l = Runtime.FindAll(typeof(T)); return l.Count > 0 ? (T)l[0] : null; }
        /// <summary>
        /// Only GameObject originals can be instantiated here, and with no parent argument, whereas
        /// Unity's Instantiate accepts any Object, components included, and also has overloads that
        /// take a parent transform.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Runtime.FindAll(typeof(T)).ConvertAll(o => (T)o).ToArray();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            Serializer.Fill(so);
            Runtime.scriptables.Add(so);
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
            return so;
        }
    }
}
