// Stand-in for Unity's 2D physics (UnityEngine): Rigidbody2D moved once a frame (velocity, forces, gravity),
// Circle/BoxCollider2D as triggers (OnTriggerEnter2D / Stay2D / Exit2D), Physics2D.Raycast(All) and overlap queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
        public bool Contains(Vector3 p) { var a = min; var b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
        public bool Intersects(Bounds o) { Vector3 a = min, b = max, c = o.min, d = o.max; return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public void Expand(float amount) => extents += Vector3.one * (amount * 0.5f);
        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }

    public class Rigidbody2D : Component
    {
        internal Vector2 m_PendingDv;
        internal float m_PendingDw;
        Vector2? m_MoveTo;
        float m_Inertia = -1f;

        public Vector2 velocity { get; set; }
        public Vector2 linearVelocity { get => velocity; set => velocity = value; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public float drag { get; set; }
        public float linearDamping { get => drag; set => drag = value; }
        public float angularDrag { get; set; } = 0.05f;
        public bool freezeRotation { get; set; }
        public bool simulated { get; set; } = true;
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public float inertia { get => m_Inertia >= 0f ? m_Inertia : mass * 0.125f; set => m_Inertia = value; }
        public Vector2 position
        {
            get => transform.position;
            set { var p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
        }
        public float rotation
        {
            get => transform.eulerAngles.z;
            set { var e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
        }
        public Vector2 worldCenterOfMass => position;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic || mass <= 0f) return;
            m_PendingDv += mode == ForceMode2D.Force ? force / mass * Time.fixedDeltaTime : force / mass;
        }
        public void AddForceAtPosition(Vector2 force, Vector2 at, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
            var r = at - worldCenterOfMass;
            AddTorque(r.x * force.y - r.y * force.x, mode);
        }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic || inertia <= 0f) return;
            m_PendingDw += (mode == ForceMode2D.Force ? torque * Time.fixedDeltaTime : torque) / inertia * Mathf.Rad2Deg;
        }
        public void MovePosition(Vector2 p) => m_MoveTo = p;
        public void Sleep() { }
        public void WakeUp() { }
        public bool IsSleeping() => false;
        public bool IsAwake() => true;

        internal void Integrate(float dt)
        {
            if (m_MoveTo.HasValue) { position = m_MoveTo.Value; m_MoveTo = null; }
            if (bodyType == RigidbodyType2D.Static) { m_PendingDv = Vector2.zero; m_PendingDw = 0f; return; }
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                var v = velocity + m_PendingDv + Physics2D.gravity * (gravityScale * dt);
                if (drag > 0f) v *= 1f / (1f + drag * dt);
                velocity = v;
                float w = angularVelocity + m_PendingDw;
                if (angularDrag > 0f) w *= 1f / (1f + angularDrag * dt);
                angularVelocity = freezeRotation ? 0f : w;
            }
            m_PendingDv = Vector2.zero; m_PendingDw = 0f;
            var vel = velocity;
            if (vel.x != 0f || vel.y != 0f) transform.position += new Vector3(vel.x * dt, vel.y * dt, 0f);
            if (angularVelocity != 0f && !freezeRotation) transform.rotation = Quaternion.Euler(0f, 0f, angularVelocity * dt) * transform.rotation;
        }
    }

    /// A collider's world shape: a circle (c, r) or an oriented box (c, axes u/v, half sizes h).
    internal struct Shape2D
    {
        public bool circle;
        public Vector2 c, u, v, h;
        public float r;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public float density { get; set; } = 1f;
        public bool usedByEffector { get; set; }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.m_Parent)
                    foreach (var c in t.m_GameObject.m_Components) if (c is Rigidbody2D rb && !rb.m_Destroyed) return rb;
                return null;
            }
        }
        public Bounds bounds
        {
            get
            {
                if (!TryShape(out var s)) return new Bounds(transform.position, Vector3.zero);
                if (s.circle) return new Bounds(s.c, new Vector3(2 * s.r, 2 * s.r, 0));
                float ex = Math.Abs(s.u.x) * s.h.x + Math.Abs(s.v.x) * s.h.y, ey = Math.Abs(s.u.y) * s.h.x + Math.Abs(s.v.y) * s.h.y;
                return new Bounds(s.c, new Vector3(2 * ex, 2 * ey, 0));
            }
        }
        public bool OverlapPoint(Vector2 point) => TryShape(out var s) && Physics2D.Contains(s, point);
        public bool IsTouching(Collider2D other) => other != null && TryShape(out var a) && other.TryShape(out var b) && Physics2D.Overlap(a, b);

        internal virtual bool TryShape(out Shape2D s) { s = default; return false; }
        internal Vector2 WorldCenter => transform.TransformPoint(offset);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override bool TryShape(out Shape2D s)
        {
            var ls = transform.lossyScale;
            s = new Shape2D { circle = true, c = WorldCenter, r = radius * Math.Max(Math.Abs(ls.x), Math.Abs(ls.y)) };
            return true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public float edgeRadius { get; set; }
        internal override bool TryShape(out Shape2D s)
        {
            var t = transform;
            var ls = t.lossyScale;
            Vector2 u = ((Vector2)(t.rotation * Vector3.right)).normalized;
            if (u.sqrMagnitude == 0f) u = Vector2.right;
            s = new Shape2D { c = WorldCenter, u = u, v = new Vector2(-u.y, u.x), h = new Vector2(size.x * Math.Abs(ls.x) * 0.5f + edgeRadius, size.y * Math.Abs(ls.y) * 0.5f + edgeRadius) };
            return true;
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        public Collider2D collider => m_Collider;
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Vector2 centroid { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
        public Rigidbody2D rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.m_Collider != null;
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;

        static readonly Dictionary<(int, int), (Collider2D a, Collider2D b)> s_Contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        internal static void Reset()
        {
            gravity = new Vector2(0f, -9.81f); queriesHitTriggers = true; queriesStartInColliders = true;
            s_Contacts.Clear();
        }

        static bool Live(Component c) => !c.m_Destroyed && c.m_GameObject.activeInHierarchy && Runtime.IsLoaded(c.m_GameObject);

        struct Entry { public Collider2D col; public Shape2D shape; public Rigidbody2D rb; }

        /// One physics step: move the bodies, then find trigger pairs and send their messages.
        internal static void Simulate(float dt)
        {
            if (dt <= 0f || !EngineHost.IsPlaying) return;   // a stopped clock (timeScale 0) or edit mode runs no physics step
            var all = Runtime.components.ToArray();
            foreach (var c in all)
                if (c is Rigidbody2D rb && rb.simulated && Live(rb)) rb.Integrate(dt);

            var cols = new List<Entry>();
            foreach (var c in all)
                if (c is Collider2D col && col.m_Enabled && Live(col) && col.TryShape(out var s))
                {
                    var rb = col.attachedRigidbody;
                    if (rb != null && !rb.simulated) continue;
                    cols.Add(new Entry { col = col, shape = s, rb = rb });
                }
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
                    if (!a.col.isTrigger && !b.col.isTrigger) continue;
                    if (!Overlap(a.shape, b.shape)) continue;
                    var key = a.col.m_Id < b.col.m_Id ? (a.col.m_Id, b.col.m_Id) : (b.col.m_Id, a.col.m_Id);
                    if (now.ContainsKey(key)) continue;
                    now[key] = (a.col, b.col);
                    (s_Contacts.ContainsKey(key) ? stays : enters).Add((a.col, b.col));
                }
            }
            var exits = new List<(Collider2D, Collider2D)>();
            foreach (var kv in s_Contacts)
                if (!now.ContainsKey(kv.Key) && !kv.Value.a.m_Destroyed && !kv.Value.b.m_Destroyed) exits.Add((kv.Value.a, kv.Value.b));
            s_Contacts.Clear();
            foreach (var kv in now) s_Contacts[kv.Key] = kv.Value;

            foreach (var (a, b) in enters) { Dispatch(a, b, "OnTriggerEnter2D"); Dispatch(b, a, "OnTriggerEnter2D"); }
            foreach (var (a, b) in stays) { Dispatch(a, b, "OnTriggerStay2D"); Dispatch(b, a, "OnTriggerStay2D"); }
            foreach (var (a, b) in exits) { Dispatch(a, b, "OnTriggerExit2D"); Dispatch(b, a, "OnTriggerExit2D"); }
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
        internal static bool Contains(Shape2D s, Vector2 p)
        {
            var d = p - s.c;
            if (s.circle) return d.sqrMagnitude <= s.r * s.r;
            return Math.Abs(Vector2.Dot(d, s.u)) <= s.h.x && Math.Abs(Vector2.Dot(d, s.v)) <= s.h.y;
        }

        internal static bool Overlap(Shape2D a, Shape2D b)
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
        static float RayHit(Shape2D s, Vector2 o, Vector2 dir, out Vector2 normal)
        {
            normal = -dir;
            if (Contains(s, o)) return 0f;
            if (s.circle)
            {
                var m = o - s.c;
                float b = Vector2.Dot(m, dir), cc = m.sqrMagnitude - s.r * s.r, disc = b * b - cc;
                if (disc < 0f) return -1f;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f) return -1f;
                normal = ((o + dir * t) - s.c).normalized;
                return t;
            }
            var lo = new Vector2(Vector2.Dot(o - s.c, s.u), Vector2.Dot(o - s.c, s.v));
            var ld = new Vector2(Vector2.Dot(dir, s.u), Vector2.Dot(dir, s.v));
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector2 n = Vector2.zero;
            for (int i = 0; i < 2; i++)
            {
                float oi = lo[i], di = ld[i], hi = s.h[i];
                if (Math.Abs(di) < 1e-9f) { if (Math.Abs(oi) > hi) return -1f; continue; }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; n = (i == 0 ? s.u : s.v) * (di > 0 ? -1f : 1f); }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return -1f;
            }
            if (tmin < 0f) return -1f;
            normal = n;
            return tmin;
        }

        static bool Queryable(Collider2D col, int layerMask) =>
            col.m_Enabled && Live(col) && (layerMask & (1 << col.m_GameObject.layer)) != 0 && (queriesHitTriggers || !col.isTrigger);

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            var dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return hits.ToArray();
            if (distance < 0f) distance = float.PositiveInfinity;
            foreach (var c in Runtime.components.ToArray())
            {
                if (!(c is Collider2D col) || !Queryable(col, layerMask) || !col.TryShape(out var s)) continue;
                if (!queriesStartInColliders && Contains(s, origin)) continue;
                float t = RayHit(s, origin, dir, out var normal);
                if (t < 0f || t > distance) continue;
                var p = origin + dir * t;
                hits.Add(new RaycastHit2D { m_Collider = col, point = p, centroid = p, normal = normal, distance = t, fraction = float.IsInfinity(distance) ? 0f : t / distance });
            }
            return hits.OrderBy(h => h.distance).ToArray();   // stable: creation order on ties
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : default;
        }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) => Raycast(start, end - start, (end - start).magnitude, layerMask);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var probe = new Shape2D { circle = true, c = point, r = radius };
            var l = new List<Collider2D>();
            foreach (var c in Runtime.components.ToArray())
                if (c is Collider2D col && Queryable(col, layerMask) && col.TryShape(out var s) && Overlap(probe, s)) l.Add(col);
            return l.ToArray();
        }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            var l = new List<Collider2D>();
            foreach (var c in Runtime.components.ToArray())
                if (c is Collider2D col && Queryable(col, layerMask) && col.TryShape(out var s) && Contains(s, point)) l.Add(col);
            return l.ToArray();
        }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            var all = OverlapPointAll(point, layerMask);
            return all.Length > 0 ? all[0] : null;
        }
    }
}
