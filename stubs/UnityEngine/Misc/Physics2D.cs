// Stand-in for the Unity engine: 2D physics as far as the game needs it. Colliders are axis-aligned boxes and
// circles at transform.position + offset (rotation and scale are ignored). Each frame Host.Frame calls
// Physics2D.Step(dt): rigidbodies move by velocity (no gravity, no forces), and when two colliders begin to touch
// (at least one with a Rigidbody2D, their layers not ignoring each other) both objects get OnTriggerEnter2D(Collider2D)
// if either is a trigger, else OnCollisionEnter2D(Collision2D); a moving dynamic body then bounces off (its velocity
// is reflected about the contact normal). Queries (OverlapCircleAll, OverlapAreaAll, RaycastAll) filter by layer mask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Static = 2
    }

    public struct LayerMask
    {
        // The project's layer table (Unity's built-in layers 0-5 and the game's user layers from 8).
        static readonly string[] s_Names = new string[32];

        static LayerMask()
        {
            s_Names[0] = "Default";
            s_Names[1] = "TransparentFX";
            s_Names[2] = "Ignore Raycast";
            s_Names[4] = "Water";
            s_Names[5] = "UI";
            string[] user = { "Fishs", "Bullets", "JoyStick", "Unknow", "Lock1", "Lock2", "Lock3", "Lock4",
                              "LockBullet1", "LockBullet2", "LockBullet3", "LockBullet4" };
            for (int i = 0; i < user.Length; i++) s_Names[8 + i] = user[i];
        }

        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            return Array.IndexOf(s_Names, layerName);
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    // What one object is told about a collision: `collider`/`gameObject` are the OTHER object's, as in Unity.
    public class Collision2D
    {
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];

        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public GameObject gameObject => collider == null ? null : collider.gameObject;
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts => m_Contacts;
    }

    public struct RaycastHit2D
    {
        public Vector2 centroid { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Collider2D collider { get; internal set; }
    }

    public class Rigidbody2D : Component, ICloneAware
    {
        internal static readonly List<Rigidbody2D> s_All = new List<Rigidbody2D>();

        public Rigidbody2D() { Register(); }

        internal void Register() { if (!s_All.Contains(this)) s_All.Add(this); }

        void ICloneAware.OnCloned() => Register();

        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
    }

    public abstract class Collider2D : Behaviour, ICloneAware
    {
        internal static readonly List<Collider2D> s_All = new List<Collider2D>();

        protected Collider2D() { Register(); }

        internal void Register() { if (!s_All.Contains(this)) s_All.Add(this); }

        void ICloneAware.OnCloned() => Register();

        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        // Walks up with GetComponents, which (unlike GetComponent on a placeholder) never adds a component.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D[] found = t.gameObject.GetComponents<Rigidbody2D>();
                    if (found.Length > 0) return found[0];
                }
                return null;
            }
        }

        internal bool IsLive => this != null && enabled && gameObject != null && gameObject.activeInHierarchy;
        internal Vector2 Center => (Vector2)transform.position + offset;

        // Point on this shape nearest to p (p itself when inside), and whether p is inside.
        internal abstract Vector2 ClosestPoint(Vector2 p, out bool inside);
        // Outward normal of this shape at its boundary point nearest to p, for p inside the shape.
        internal abstract Vector2 InsideNormal(Vector2 p);
        internal abstract bool RayHit(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal);

        public bool OverlapPoint(Vector2 point) { ClosestPoint(point, out bool inside); return inside; }

        internal abstract Vector2 Extents { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        public float edgeRadius { get; set; }

        /// <summary>
        /// Here edgeRadius grows the box by that amount on every side and keeps square corners.
        /// Unity rounds the box's corners with that radius, so near a corner this box reaches
        /// further than Unity's.
        /// </summary>
        internal override Vector2 Extents => new Vector2(Math.Abs(size.x) / 2f + edgeRadius, Math.Abs(size.y) / 2f + edgeRadius);

        internal override Vector2 ClosestPoint(Vector2 p, out bool inside)
        {
            Vector2 c = Center, e = Extents;
            float x = Mathf.Clamp(p.x, c.x - e.x, c.x + e.x), y = Mathf.Clamp(p.y, c.y - e.y, c.y + e.y);
            inside = x == p.x && y == p.y;
            return new Vector2(x, y);
        }

        internal override Vector2 InsideNormal(Vector2 p)
        {
            Vector2 c = Center, e = Extents, d = p - c;
            float px = e.x - Math.Abs(d.x), py = e.y - Math.Abs(d.y);
            return px < py ? new Vector2(d.x < 0f ? -1f : 1f, 0f) : new Vector2(0f, d.y < 0f ? -1f : 1f);
        }

        internal override bool RayHit(Vector2 o, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
        {
            Vector2 c = Center, e = Extents;
            float tMin = 0f, tMax = maxDistance;
            normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float origin = o[axis], d = dir[axis], lo = c[axis] - e[axis], hi = c[axis] + e[axis];
                if (Math.Abs(d) < 1E-12f)
                {
                    if (origin < lo || origin > hi) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (lo - origin) / d, t2 = (hi - origin) / d;
                float sign = -1f;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
                if (t1 > tMin) { tMin = t1; normal = axis == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign); }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) { distance = 0f; return false; }
            }
            distance = tMin;
            return true;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 Extents => new Vector2(radius, radius);

        internal override Vector2 ClosestPoint(Vector2 p, out bool inside)
        {
            Vector2 c = Center, d = p - c;
            float m = d.magnitude;
            inside = m <= radius;
            return inside ? p : c + d / m * radius;
        }

        internal override Vector2 InsideNormal(Vector2 p)
        {
            Vector2 d = p - Center;
            return d.sqrMagnitude > 1E-12f ? d.normalized : Vector2.up;
        }

        internal override bool RayHit(Vector2 o, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
        {
            Vector2 c = Center, m = o - c;
            normal = Vector2.zero;
            distance = 0f;
            if (m.sqrMagnitude <= radius * radius) return true;
            float b = Vector2.Dot(m, dir), cc = m.sqrMagnitude - radius * radius;
            if (b > 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            distance = -b - (float)Math.Sqrt(disc);
            if (distance > maxDistance) return false;
            normal = (o + dir * distance - c).normalized;
            return true;
        }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static bool queriesHitTriggers { get; set; } = true;

        static readonly int[] s_CollisionMask = new int[32];
        static readonly HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D()
        {
            for (int i = 0; i < 32; i++) s_CollisionMask[i] = -1;
            // The game's layer matrix: a bullet meets fish and walls, not other bullets; a locked bullet
            // (LockBulletN) meets only its own player's lock copies (LockN) and walls.
            int bullets = LayerMask.NameToLayer("Bullets"), fishs = LayerMask.NameToLayer("Fishs");
            IgnoreLayerCollision(bullets, bullets, true);
            for (int n = 1; n <= 4; n++)
            {
                int lockBullet = LayerMask.NameToLayer("LockBullet" + n);
                IgnoreLayerCollision(lockBullet, fishs, true);
                IgnoreLayerCollision(lockBullet, bullets, true);
                for (int m = 1; m <= 4; m++)
                {
                    IgnoreLayerCollision(LayerMask.NameToLayer("Lock" + m), bullets, true);
                    IgnoreLayerCollision(LayerMask.NameToLayer("LockBullet" + m), lockBullet, true);
                    if (m != n) IgnoreLayerCollision(LayerMask.NameToLayer("Lock" + m), lockBullet, true);
                }
            }
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                s_CollisionMask[layer1] &= ~(1 << layer2);
                s_CollisionMask[layer2] &= ~(1 << layer1);
            }
            else
            {
                s_CollisionMask[layer1] |= 1 << layer2;
                s_CollisionMask[layer2] |= 1 << layer1;
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => (s_CollisionMask[layer1] & (1 << layer2)) == 0;

        static List<Collider2D> LiveColliders()
        {
            Collider2D.s_All.RemoveAll(c => c == null);
            var live = new List<Collider2D>();
            foreach (Collider2D c in Collider2D.s_All)
                if (c.IsLive) live.Add(c);
            return live;
        }

        static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger);

        // Whether a and b overlap; normal points from b towards a, point lies on b's boundary.
        internal static bool Touching(Collider2D a, Collider2D b, out Vector2 normal, out Vector2 point)
        {
            normal = Vector2.zero;
            point = Vector2.zero;
            if (a is CircleCollider2D ca)
            {
                Vector2 centre = ca.Center;
                Vector2 q = b.ClosestPoint(centre, out bool inside);
                Vector2 d = centre - q;
                if (!inside && d.sqrMagnitude > ca.radius * ca.radius) return false;
                normal = inside ? b.InsideNormal(centre) : d.normalized;
                point = q;
                return true;
            }
            if (b is CircleCollider2D)
            {
                if (!Touching(b, a, out Vector2 n, out _)) return false;
                normal = -n;
                point = b.ClosestPoint(a.ClosestPoint(b.Center, out _), out _);
                return true;
            }
            Vector2 ac = a.Center, ae = a.Extents, bc = b.Center, be = b.Extents;
            float ox = ae.x + be.x - Math.Abs(ac.x - bc.x), oy = ae.y + be.y - Math.Abs(ac.y - bc.y);
            if (ox < 0f || oy < 0f) return false;
            normal = ox < oy ? new Vector2(ac.x < bc.x ? -1f : 1f, 0f) : new Vector2(0f, ac.y < bc.y ? -1f : 1f);
            float x0 = Math.Max(ac.x - ae.x, bc.x - be.x), x1 = Math.Min(ac.x + ae.x, bc.x + be.x);
            float y0 = Math.Max(ac.y - ae.y, bc.y - be.y), y1 = Math.Min(ac.y + ae.y, bc.y + be.y);
            point = new Vector2((x0 + x1) / 2f, (y0 + y1) / 2f);
            return true;
        }

        // One physics step (non-Unity; called by Host.Frame each frame).
        internal static void Step(float dt)
        {
            Rigidbody2D.s_All.RemoveAll(r => r == null);
            foreach (Rigidbody2D body in Rigidbody2D.s_All.ToArray())
            {
                if (body == null || !body.simulated || body.bodyType == RigidbodyType2D.Static || !body.gameObject.activeInHierarchy) continue;
                Vector2 v = body.velocity;
                if (v.x == 0f && v.y == 0f && body.angularVelocity == 0f) continue;
                Transform t = body.transform;
                Vector3 p = t.position;
                t.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
                if (body.angularVelocity != 0f && !body.freezeRotation)
                    t.rotation = Quaternion.Euler(0f, 0f, t.eulerAngles.z + body.angularVelocity * dt);
            }

            List<Collider2D> live = LiveColliders();
            var bodies = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in live) bodies[c] = c.attachedRigidbody;

            var now = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Collider2D a, Collider2D b, Vector2 normal, Vector2 point)>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider2D a = live[i];
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D b = live[j];
                    Rigidbody2D ra = bodies[a], rb = bodies[b];
                    // Only the presence of a body is checked here, not its simulated flag or type.
                    // The colliders of a Rigidbody2D with simulated false still pair up and get
                    // messages, and so do the colliders of two Static bodies. Unity removes the
                    // colliders of an unsimulated body from all contacts, and it reports no
                    // contacts between two Static bodies.
                    if (ra == null && rb == null) continue;
                    if (ra == rb || a.gameObject == b.gameObject) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (!Touching(a, b, out Vector2 normal, out Vector2 point)) continue;
                    var key = (a, b);
                    now.Add(key);
                    if (!s_Touching.Contains(key)) began.Add((a, b, normal, point));
                }
            }
            // When a pair stops touching, it only drops out of s_Touching. Unlike Unity, this stub
            // never sends OnTriggerExit2D, OnCollisionExit2D or any Stay message, so only Enter
            // messages reach the game.
            s_Touching.Clear();
            s_Touching.UnionWith(now);

            foreach (var c in began)
            {
                if (c.a == null || c.b == null) continue;
                if (c.a.isTrigger || c.b.isTrigger)
                {
                    Send(c.a, "OnTriggerEnter2D", c.b);
                    Send(c.b, "OnTriggerEnter2D", c.a);
                    continue;
                }
                Rigidbody2D ra = c.a.attachedRigidbody, rb = c.b.attachedRigidbody;
                Vector2 va = ra == null ? Vector2.zero : ra.velocity, vb = rb == null ? Vector2.zero : rb.velocity;
                Bounce(ra, c.normal);
                Bounce(rb, -c.normal);
                Send(c.a, "OnCollisionEnter2D", MakeCollision(c.a, c.b, c.normal, c.point, va - vb));
                Send(c.b, "OnCollisionEnter2D", MakeCollision(c.b, c.a, -c.normal, c.point, vb - va));
            }
        }

        // `normal` points from the other collider towards this body.
        static void Bounce(Rigidbody2D body, Vector2 normal)
        {
            if (body == null || body.bodyType != RigidbodyType2D.Dynamic) return;
            Vector2 v = body.velocity;
            float along = Vector2.Dot(v, normal);
            // The whole inward part of the velocity is reflected, as if bounciness were 1 and
            // there were no friction. In Unity a collider without a PhysicsMaterial2D has
            // bounciness 0, so the inward speed would be lost rather than sent back out.
            if (along < 0f) body.velocity = v - 2f * along * normal;
        }

        static Collision2D MakeCollision(Collider2D self, Collider2D other, Vector2 normal, Vector2 point, Vector2 relative)
        {
            var collision = new Collision2D { collider = other, otherCollider = self, relativeVelocity = relative };
            collision.m_Contacts = new[] { new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self, relativeVelocity = relative } };
            return collision;
        }

        static void Send(Collider2D target, string message, object arg)
        {
            if (target == null) return;
            GameObject go = target.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D body = target.attachedRigidbody;
            if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var result = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if (!InMask(c, layerMask)) continue;
                Vector2 q = c.ClosestPoint(point, out bool inside);
                if (inside || (q - point).sqrMagnitude <= radius * radius) result.Add(c);
            }
            return result.ToArray();
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
        {
            float x0 = Math.Min(pointA.x, pointB.x), x1 = Math.Max(pointA.x, pointB.x);
            float y0 = Math.Min(pointA.y, pointB.y), y1 = Math.Max(pointA.y, pointB.y);
            var result = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if (!InMask(c, layerMask)) continue;
                Vector2 cc = c.Center, e = c.Extents;
                if (c is CircleCollider2D)
                {
                    Vector2 near = new Vector2(Mathf.Clamp(cc.x, x0, x1), Mathf.Clamp(cc.y, y0, y1));
                    if ((near - cc).sqrMagnitude <= e.x * e.x) result.Add(c);
                }
                else if (cc.x - e.x <= x1 && cc.x + e.x >= x0 && cc.y - e.y <= y1 && cc.y + e.y >= y0) result.Add(c);
            }
            return result.ToArray();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if (!InMask(c, layerMask)) continue;
                float d;
                Vector2 normal;
                if (dir == Vector2.zero)
                {
                    if (!c.OverlapPoint(origin)) continue;
                    d = 0f;
                    normal = -direction;
                }
                else if (!c.RayHit(origin, dir, distance, out d, out normal)) continue;
                hits.Add(new RaycastHit2D
                {
                    collider = c,
                    point = origin + dir * d,
                    centroid = origin + dir * d,
                    normal = normal,
                    distance = d,
                    fraction = float.IsInfinity(distance) || distance == 0f ? 0f : d / distance
                });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }
    }
}
