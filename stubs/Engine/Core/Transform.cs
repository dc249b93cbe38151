// Stand-in for Unity's Transform (UnityEngine): local position/rotation/scale, parent chain, children.
// Not sealed: RectTransform derives from it and, when added, replaces an object's Transform (Runtime.SwapTransform).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        protected internal Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = (m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value).normalized;
        }
        /// <summary>
        /// This stub has only a setter, while Unity's localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => m_Children[index];
        public void SetParent(Transform p, bool worldPositionStays) { if (SetParentCore(p, worldPositionStays)) Runtime.RefreshTree(m_GameObject); }
        bool SetParentCore(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return false;
            if (p != null && (p == this || p.IsChildOf(this))) { Debug.LogError("Cannot make a Transform a child of itself or its own child."); return false; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            var go = m_GameObject;
            var oldScene = go.RootScene;
            if (m_Parent != null) m_Parent.m_Children.Remove(this); else oldScene?.roots.Remove(go);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else { go.m_Scene = oldScene; oldScene?.roots.Add(go); }
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                if (p == null) m_LocalScale = ws;
                else { var ps = p.lossyScale; m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z)); }
            }
            return true;
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var ch in t.m_Children) if (ch.m_GameObject.name == part) { next = ch; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? q : m_Parent.TransformPoint(q);
        }
        Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            var q = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Div(q.x, m_LocalScale.x), Div(q.y, m_LocalScale.y), Div(q.z, m_LocalScale.z));
        }

        /// Turns the object about an axis in its own space.
        public void Rotate(Vector3 axis, float angle) => m_LocalRotation = (m_LocalRotation * Quaternion.AngleAxis(angle, axis)).normalized;

        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
    }
}
