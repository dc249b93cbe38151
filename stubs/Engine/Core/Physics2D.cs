// Stand-in for Unity's 2D physics (UnityEngine): Rigidbody2D moved once a frame (velocity, forces, gravity),
// Circle/BoxCollider2D as triggers (OnTriggerEnter2D / Stay2D) and Physics2D.Raycast(All).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2 m_PendingDv;
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;

        /// Unity's default force mode: Δv = F / mass × fixedDeltaTime, applied at the next step.
        public void AddForce(Vector2 force)
        {
            if (mass <= 0f) return;
            m_PendingDv += force / mass * Time.fixedDeltaTime;
        }

        internal void Integrate(float dt)
        {
            velocity = velocity + m_PendingDv + Physics2D.gravity * (gravityScale * dt);
            m_PendingDv = Vector2.zero;
            var vel = velocity;
            if (vel.x != 0f || vel.y != 0f) transform.position += new Vector3(vel.x * dt, vel.y * dt, 0f);
        }
    }

    /// A collider's world shape: a circle (c, r) or an oriented box (c, axes u/v, half sizes h).
    internal struct Shape2D
    {
        public bool circle;
        public Vector2 c, u, v, h;
        public float r;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.m_Parent)
                    foreach (var c in t.m_GameObject.m_Components) if (c is Rigidbody2D rb && !rb.m_Destroyed) return rb;
                return null;
            }
        }
        internal abstract Shape2D Shape();
        internal Vector2 WorldCenter => transform.TransformPoint(offset);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Shape2D Shape()
        {
            var ls = transform.lossyScale;
            return new Shape2D { circle = true, c = WorldCenter, r = radius * Math.Max(Math.Abs(ls.x), Math.Abs(ls.y)) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Shape2D Shape()
        {
            var t = transform;
            var ls = t.lossyScale;
            Vector2 u = ((Vector2)(t.rotation * Vector3.right)).normalized;
            if (u.sqrMagnitude == 0f) u = Vector2.right;
            return new Shape2D { c = WorldCenter, u = u, v = new Vector2(-u.y, u.x), h = new Vector2(size.x * Math.Abs(ls.x) * 0.5f, size.y * Math.Abs(ls.y) * 0.5f) };
        }
    }

    /// <summary>
    /// Only collider and point are exposed here, while Unity's RaycastHit2D also reports distance,
    /// normal and fraction, and converts to true in a bool test when something was hit.
    /// </summary>
    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        internal float m_Distance;
        public Collider2D collider => m_Collider;
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is a fixed internal value in this stub, while Unity's Physics2D.gravity is a
        /// public property that scripts can set, with this same default of (0, -9.81).
        /// </summary>
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly Dictionary<(int, int), (Collider2D a, Collider2D b)> s_Contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        internal static void Reset() => s_Contacts.Clear();

        static bool Live(Component c) => !c.m_Destroyed && c.m_GameObject.activeInHierarchy && Runtime.IsLoaded(c.m_GameObject);

        struct Entry { public Collider2D col; public Shape2D shape; public Rigidbody2D rb; }

        /// One physics step: move the bodies, then find trigger pairs and send their messages.
        internal static void Simulate(float dt)
        {
            // Bodies move once a frame by the frame's own delta time and nothing ever pushes them
            // apart, whereas Unity steps physics at the fixed timestep, possibly several times in
            // one frame, and solid colliders block and push rigidbodies.
            var all = Runtime.components.ToArray();
            foreach (var c in all)
                if (c is Rigidbody2D rb && Live(rb)) rb.Integrate(dt);

            var cols = new List<Entry>();
            foreach (var c in all)
                if (c is Collider2D col && col.m_Enabled && Live(col))
                    cols.Add(new Entry { col = col, shape = col.Shape(), rb = col.attachedRigidbody });
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b)>();
            var enters = new List<(Collider2D, Collider2D)>();
            var stays = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
            {
                var a = cols[i];
                if (a.rb == null) continue;
                for (int j = 0; j < cols.Count; j++)
                {
                    if (j == i) continue;
                    var b = cols[j];
                    if (b.rb != null && j < i) continue;          // pair already seen from b's side
                    if (a.rb == (object)b.rb) continue;
                    // A pair of two solid colliders is dropped here, so OnCollisionEnter2D,
                    // OnCollisionStay2D and OnCollisionExit2D are never sent, while Unity sends
                    // those messages when solid colliders touch.
                    if (!a.col.isTrigger && !b.col.isTrigger) continue;
                    if (!Overlap(a.shape, b.shape)) continue;
                    var key = a.col.m_Id < b.col.m_Id ? (a.col.m_Id, b.col.m_Id) : (b.col.m_Id, a.col.m_Id);
                    if (now.ContainsKey(key)) continue;
                    now[key] = (a.col, b.col);
                    (s_Contacts.ContainsKey(key) ? stays : enters).Add((a.col, b.col));
                }
            }
            s_Contacts.Clear();
            foreach (var kv in now) s_Contacts[kv.Key] = kv.Value;

            // Only Enter and Stay are sent in this stub; a pair that stops overlapping simply
            // drops out of the contacts, whereas Unity sends OnTriggerExit2D for it.
            foreach (var (a, b) in enters) { Dispatch(a, b, "OnTriggerEnter2D"); Dispatch(b, a, "OnTriggerEnter2D"); }
            foreach (var (a, b) in stays) { Dispatch(a, b, "OnTriggerStay2D"); Dispatch(b, a, "OnTriggerStay2D"); }
        }

        /// The message goes to the collider's object and to its rigidbody's object when that is another one.
        static void Dispatch(Collider2D self, Collider2D other, string message)
        {
            if (self.m_Destroyed) return;
            var go = self.m_GameObject;
            SendTo(go, message, other);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.m_GameObject != go) SendTo(rb.m_GameObject, message, other);
        }
        static void SendTo(GameObject go, string message, Collider2D other)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (!c.m_Destroyed && c.m_Awoken) Messages.Send(c, message, other);
        }

        // ---- geometry ----
        static bool Contains(Shape2D s, Vector2 p)
        {
            var d = p - s.c;
            if (s.circle) return d.sqrMagnitude <= s.r * s.r;
            return Math.Abs(Vector2.Dot(d, s.u)) <= s.h.x && Math.Abs(Vector2.Dot(d, s.v)) <= s.h.y;
        }

        static bool Overlap(Shape2D a, Shape2D b)
        {
            if (a.circle && b.circle) { float r = a.r + b.r; return (a.c - b.c).sqrMagnitude <= r * r; }
            if (a.circle) return CircleBox(a, b);
            if (b.circle) return CircleBox(b, a);
            return BoxBox(a, b);
        }
        static bool CircleBox(Shape2D c, Shape2D b)
        {
            var d = c.c - b.c;
            float x = Vector2.Dot(d, b.u), y = Vector2.Dot(d, b.v);
            float dx = x - Mathf.Clamp(x, -b.h.x, b.h.x), dy = y - Mathf.Clamp(y, -b.h.y, b.h.y);
            return dx * dx + dy * dy <= c.r * c.r;
        }
        static bool BoxBox(Shape2D a, Shape2D b)
        {
            var d = b.c - a.c;
            foreach (var n in new[] { a.u, a.v, b.u, b.v })
            {
                float ra = a.h.x * Math.Abs(Vector2.Dot(a.u, n)) + a.h.y * Math.Abs(Vector2.Dot(a.v, n));
                float rb = b.h.x * Math.Abs(Vector2.Dot(b.u, n)) + b.h.y * Math.Abs(Vector2.Dot(b.v, n));
                if (Math.Abs(Vector2.Dot(d, n)) > ra + rb) return false;
            }
            return true;
        }

        /// Distance along a unit direction to where the ray enters the shape (0 when it starts inside), or -1.
        static float RayHit(Shape2D s, Vector2 o, Vector2 dir)
        {
            if (Contains(s, o)) return 0f;
            if (s.circle)
            {
                var m = o - s.c;
                float b = Vector2.Dot(m, dir), cc = m.sqrMagnitude - s.r * s.r, disc = b * b - cc;
                if (disc < 0f) return -1f;
                float t = -b - (float)Math.Sqrt(disc);
                return t < 0f ? -1f : t;
            }
            var lo = new Vector2(Vector2.Dot(o - s.c, s.u), Vector2.Dot(o - s.c, s.v));
            var ld = new Vector2(Vector2.Dot(dir, s.u), Vector2.Dot(dir, s.v));
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float oi = lo[i], di = ld[i], hi = s.h[i];
                if (Math.Abs(di) < 1e-9f) { if (Math.Abs(oi) > hi) return -1f; continue; }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return -1f;
            }
            return tmin < 0f ? -1f : tmin;
        }

        /// Every collider on the layers of layerMask that the ray meets within distance, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            var dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return hits.ToArray();
            if (distance < 0f) distance = float.PositiveInfinity;
            foreach (var c in Runtime.components.ToArray())
            {
                if (!(c is Collider2D col) || !col.m_Enabled || !Live(col) || (layerMask & (1 << col.m_GameObject.layer)) == 0) continue;
                float t = RayHit(col.Shape(), origin, dir);
                if (t < 0f || t > distance) continue;
                hits.Add(new RaycastHit2D { m_Collider = col, point = origin + dir * t, m_Distance = t });
            }
            return hits.OrderBy(h => h.m_Distance).ToArray();   // stable: creation order on ties
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : default;
        }
    }
}
