// Stand-in for the Unity engine: colliders, rigidbodies (gravity, solids that stop them, with friction), raycasts and trigger/collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        [NonSerialized] Vector3[] forces = new Vector3[4];
        [NonSerialized] Vector3[] torques = new Vector3[4];

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { forces[(int)mode] += force; }
        /// <summary>
        /// This stub divides torque by the body's mass when it is applied (see Change), while Unity
        /// divides it by the inertia tensor, which depends on the colliders' shape and size as well
        /// as on the mass.
        /// </summary>
        public void AddTorque(Vector3 torque) { torques[(int)ForceMode.Force] += torque; }
        public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.rotation * torque); }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            forces[(int)mode] += force;
            torques[(int)mode] += Vector3.Cross(position - transform.position, force);
        }

        static Vector3 Change(Vector3[] acc, float mass, float dt)
        {
            return (acc[0] / mass + acc[1]) * dt + acc[2] / mass + acc[3];
        }

        static Vector3 Free(Vector3 v, int flags)
        {
            return new Vector3((flags & 1) != 0 ? 0 : v.x, (flags & 2) != 0 ? 0 : v.y, (flags & 4) != 0 ? 0 : v.z);
        }

        /// <summary>
        /// Step applies no drag, so speed and spin last until a force or contact changes them,
        /// while Unity damps them by drag and angularDrag, the latter 0.05 by default.
        /// </summary>
        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                float m = mass > 0 ? mass : 1;
                int c = (int)constraints;
                velocity = Free(velocity + Change(forces, m, dt) + (useGravity ? Physics.gravity * dt : Vector3.zero), c >> 1);
                angularVelocity = Free(angularVelocity + Change(torques, m, dt), c >> 4);
                Transform t = transform;
                t.position += velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 0) t.rotation = Physics.Unit(Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * t.rotation);
            }
            Array.Clear(forces, 0, 4);
            Array.Clear(torques, 0, 4);
        }
    }

    public class Collider : Component
    {
        static int count;
        internal readonly int id = System.Threading.Interlocked.Increment(ref count);
        public bool isTrigger;

        public Bounds bounds { get { Shape s = World(); return new Bounds((s.min + s.max) * 0.5f, s.max - s.min); } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Physics.Cast(ray.origin, ray.direction, 0, out hitInfo, maxDistance, -1, this);
        }

        internal Shape World()
        {
            Vector3 p, s;
            Quaternion q;
            Physics.Place(transform, out p, out q, out s);
            Shape w = Make(p, q, Physics.Abs(s));
            w.Box();
            return w;
        }

        internal virtual Shape Make(Vector3 p, Quaternion q, Vector3 s) { return Shape.Round(p, p, 0); }
        internal virtual float Reach() { return 0; }

        internal Rigidbody Body()
        {
            for (Transform t = transform; t != null; t = t.par)
            {
                Rigidbody rb = t.go.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override float Reach() { return center.magnitude + size.magnitude * 0.5f; }

        internal override Shape Make(Vector3 p, Quaternion q, Vector3 s)
        {
            Shape w = new Shape();
            w.box = true;
            w.a = w.b = p + q * Vector3.Scale(s, center);
            w.x = q * Vector3.right;
            w.y = q * Vector3.up;
            w.z = q * Vector3.forward;
            Vector3 h = Vector3.Scale(s, size) * 0.5f;
            w.h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            return w;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float Reach() { return center.magnitude + Math.Abs(radius); }

        internal override Shape Make(Vector3 p, Quaternion q, Vector3 s)
        {
            Vector3 c = p + q * Vector3.Scale(s, center);
            return Shape.Round(c, c, Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z)));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        public int direction = 1;

        internal override float Reach() { return center.magnitude + Math.Max(Math.Abs(height) * 0.5f, Math.Abs(radius)); }

        internal override Shape Make(Vector3 p, Quaternion q, Vector3 s)
        {
            Vector3 c = p + q * Vector3.Scale(s, center);
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            float along = direction == 0 ? s.x : direction == 2 ? s.z : s.y;
            float across = direction == 0 ? Math.Max(s.y, s.z) : direction == 2 ? Math.Max(s.x, s.y) : Math.Max(s.x, s.z);
            float r = Math.Abs(radius) * across;
            Vector3 half = q * axis * Math.Max(0, Math.Abs(height) * along * 0.5f - r);
            return Shape.Round(c - half, c + half, r);
        }
    }

    // a collider in world space: a box (center a, unit axes x y z, half extents h) or a round shape (segment a-b swept by radius r)
    internal struct Shape
    {
        public bool box;
        public Vector3 a, b, x, y, z, h, min, max;
        public float r;

        public static Shape Round(Vector3 a, Vector3 b, float r)
        {
            Shape s = new Shape();
            s.a = a;
            s.b = b;
            s.r = r;
            return s;
        }

        public Vector3 Axis(int i) { return i == 0 ? x : i == 1 ? y : z; }
        public float Half(int i) { return i == 0 ? h.x : i == 1 ? h.y : h.z; }

        public void Box()
        {
            Vector3 e;
            if (box) e = Physics.Abs(x) * h.x + Physics.Abs(y) * h.y + Physics.Abs(z) * h.z;
            else e = new Vector3(r, r, r);
            min = Physics.Min(a, b) - e;
            max = Physics.Max(a, b) + e;
        }

        public Vector3 Local(Vector3 p) { Vector3 d = p - a; return new Vector3(Vector3.Dot(d, x), Vector3.Dot(d, y), Vector3.Dot(d, z)); }

        public Vector3 Core(Vector3 p)
        {
            if (box)
            {
                Vector3 l = Local(p);
                return a + x * Mathf.Clamp(l.x, -h.x, h.x) + y * Mathf.Clamp(l.y, -h.y, h.y) + z * Mathf.Clamp(l.z, -h.z, h.z);
            }
            return Physics.OnSegment(p, a, b);
        }

        public Vector3 Closest(Vector3 p)
        {
            if (box) return Core(p);
            Vector3 c = Core(p), d = p - c;
            float m = d.magnitude;
            return m <= r ? p : c + d * (r / m);
        }

        public float Gap(Vector3 p) { return (p - Closest(p)).magnitude; }

        public Vector3 Normal(Vector3 p, float radius, Vector3 d)
        {
            Vector3 n = p - Core(p);
            if (!box || radius > 0) return n.sqrMagnitude > 1e-12f ? n.normalized : -d;
            Vector3 l = Local(p);
            float ex = Math.Abs(l.x) - h.x, ey = Math.Abs(l.y) - h.y, ez = Math.Abs(l.z) - h.z;
            if (ex >= ey && ex >= ez) return x * Math.Sign(l.x);
            if (ey >= ez) return y * Math.Sign(l.y);
            return z * Math.Sign(l.z);
        }

        // distance along the unit direction d at which a sphere of the given radius first touches the shape, -1 when it misses
        public float Cast(Vector3 o, Vector3 d, float radius)
        {
            if (Gap(o) <= radius) return -1;
            if (!box) return Physics.RayCapsule(o, d, a, b, r + radius);
            if (radius <= 0) return Physics.RayBox(this, o, d, h);
            float best = -1;
            for (int i = 0; i < 3; i++)
            {
                Vector3 grow = new Vector3(i == 0 ? radius : 0, i == 1 ? radius : 0, i == 2 ? radius : 0);
                best = Physics.Nearer(best, Physics.RayBox(this, o, d, h + grow));
                int j = (i + 1) % 3, k = (i + 2) % 3;
                for (int sj = -1; sj <= 1; sj += 2)
                    for (int sk = -1; sk <= 1; sk += 2)
                    {
                        Vector3 m = a + Axis(j) * (sj * Half(j)) + Axis(k) * (sk * Half(k)), e = Axis(i) * Half(i);
                        best = Physics.Nearer(best, Physics.RayCapsule(o, d, m - e, m + e, radius));
                    }
            }
            return best;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    /// <summary>
    /// This stub's Collision carries only the relative velocity and the other collider, while
    /// Unity's also gives the contact points, the impulse and the other rigidbody.
    /// </summary>
    public class Collision
    {
        public Vector3 relativeVelocity { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Every contact in this stub uses this one friction and no bounce, and no PhysicMaterial
        /// is read, while in Unity the two colliders' materials set both, with 0.6 dynamic friction
        /// and 0 bounciness by default.
        /// </summary>
        const float Touch = 1e-4f, Friction = 0.6f;
        static List<Collider> colliders;
        static HashSet<Collider> present = new HashSet<Collider>();
        static List<(Collider, Collider, bool)> touching = new List<(Collider, Collider, bool)>();

        internal static void Changed() { colliders = null; }

        static List<Collider> Colliders()
        {
            if (colliders != null) return colliders;
            colliders = new List<Collider>();
            foreach (GameObject go in Engine.Live())
                foreach (Component c in go.comps)
                    if (c is Collider && !c.destroyed) colliders.Add((Collider)c);
            present = new HashSet<Collider>(colliders);
            return colliders;
        }

        static bool Takes(Collider c) { return !c.destroyed && !c.go.destroyed && c.go.activeInHierarchy; }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, ~(1 << 2)); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(origin, direction, 0, out hitInfo, maxDistance, layerMask, null); }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(origin, direction, Math.Abs(radius), out hitInfo, maxDistance, layerMask, null); }

        internal static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask, Collider only)
        {
            hitInfo = new RaycastHit();
            float len = direction.magnitude;
            if (!(len > 1e-9f) || !(maxDistance >= 0)) return false;
            Vector3 d = direction / len;
            float best = float.PositiveInfinity;
            Collider found = null;
            Shape shape = new Shape();
            List<Collider> list = only != null ? new List<Collider> { only } : Colliders();
            foreach (Collider c in list)
            {
                if ((only == null && ((layerMask >> c.go.layer) & 1) == 0) || !Takes(c)) continue;
                Vector3 p, scale;
                Quaternion q;
                Place(c.transform, out p, out q, out scale);
                scale = Abs(scale);
                float reach = c.Reach() * Math.Max(scale.x, Math.Max(scale.y, scale.z)) + radius;
                Vector3 near = origin + d * Mathf.Clamp(Vector3.Dot(p - origin, d), 0, Math.Min(best, maxDistance)) - p;
                if (near.sqrMagnitude > reach * reach * 1.0001f + 1e-6f) continue;
                Shape s = c.Make(p, q, scale);
                float t = s.Cast(origin, d, radius);
                if (t >= 0 && t <= maxDistance && t < best) { best = t; found = c; shape = s; }
            }
            if (found == null) return false;
            Vector3 center = origin + d * best;
            Vector3 n = shape.Normal(center, radius, d);
            hitInfo = new RaycastHit { point = center - n * radius, normal = n, distance = best, collider = found };
            return true;
        }

        internal static void Place(Transform t, out Vector3 p, out Quaternion q, out Vector3 s)
        {
            if (t.par == null) { p = t.localPosition; q = t.localRotation; s = t.localScale; return; }
            Vector3 pp, ps;
            Quaternion pq;
            Place(t.par, out pp, out pq, out ps);
            p = pp + pq * Vector3.Scale(ps, t.localPosition);
            q = pq * t.localRotation;
            s = Vector3.Scale(ps, t.localScale);
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        internal static Quaternion Unit(Quaternion q)
        {
            float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return m < 1e-6f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
        internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
        internal static float Nearer(float a, float b) { return b < 0 ? a : a < 0 || b < a ? b : a; }

        internal static Vector3 OnSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float l = ab.sqrMagnitude;
            if (l < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
        }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - r * r;
            if (k <= 0 || b > 0) return -1;
            float disc = b * b - k;
            return disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
        }

        internal static float RayCapsule(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r)
        {
            float best = Nearer(RaySphere(o, d, a, r), RaySphere(o, d, b, r));
            Vector3 u = b - a;
            float len = u.magnitude;
            if (len < 1e-6f) return best;
            u /= len;
            Vector3 m = o - a;
            Vector3 dp = d - u * Vector3.Dot(d, u), mp = m - u * Vector3.Dot(m, u);
            float A = Vector3.Dot(dp, dp), B = Vector3.Dot(mp, dp), C = Vector3.Dot(mp, mp) - r * r;
            if (A < 1e-12f || C <= 0) return best;
            float disc = B * B - A * C;
            if (disc < 0) return best;
            float t = (-B - (float)Math.Sqrt(disc)) / A;
            float along = Vector3.Dot(m + d * t, u);
            return t >= 0 && along >= 0 && along <= len ? Nearer(best, t) : best;
        }

        internal static float RayBox(in Shape s, Vector3 o, Vector3 d, Vector3 h)
        {
            Vector3 lo = s.Local(o), ld = new Vector3(Vector3.Dot(d, s.x), Vector3.Dot(d, s.y), Vector3.Dot(d, s.z));
            float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float p = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, v = i == 0 ? ld.x : i == 1 ? ld.y : ld.z, e = i == 0 ? h.x : i == 1 ? h.y : h.z;
                if (Math.Abs(v) < 1e-12f)
                {
                    if (Math.Abs(p) > e) return -1;
                    continue;
                }
                float t1 = (-e - p) / v, t2 = (e - p) / v;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                enter = Math.Max(enter, t1);
                leave = Math.Min(leave, t2);
            }
            return enter > leave || enter < 0 ? -1 : enter;
        }

        static bool Overlap(ref Shape p, ref Shape q)
        {
            if (p.box && q.box) return BoxBox(ref p, ref q);
            if (p.box) return Overlap(ref q, ref p);
            if ((p.a - p.b).sqrMagnitude < 1e-12f) return q.Gap(p.a) <= p.r + Touch;
            return Math.Min(q.Gap(Nearest(p, q)), Math.Min(q.Gap(p.a), q.Gap(p.b))) <= p.r + Touch;
        }

        // the point of the round shape p's segment nearest to q's core, by golden-section search
        static Vector3 Nearest(Shape p, Shape q)
        {
            Vector3 lo = p.a, hi = p.b;
            const float g = 0.381966f;
            for (int i = 0; i < 40; i++)
            {
                Vector3 m1 = lo + (hi - lo) * g, m2 = hi - (hi - lo) * g;
                if ((m1 - q.Core(m1)).sqrMagnitude < (m2 - q.Core(m2)).sqrMagnitude) hi = m2; else lo = m1;
            }
            return (lo + hi) * 0.5f;
        }

        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        static bool BoxBox(ref Shape p, ref Shape q)
        {
            Span<float> R = stackalloc float[9], F = stackalloc float[9];
            Vector3 d = q.a - p.a, t = new Vector3(Vector3.Dot(d, p.x), Vector3.Dot(d, p.y), Vector3.Dot(d, p.z));
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    R[i * 3 + j] = Vector3.Dot(p.Axis(i), q.Axis(j));
                    F[i * 3 + j] = Math.Abs(R[i * 3 + j]) + 1e-6f;
                }
            for (int i = 0; i < 3; i++)
                if (Math.Abs(Get(t, i)) > p.Half(i) + q.h.x * F[i * 3] + q.h.y * F[i * 3 + 1] + q.h.z * F[i * 3 + 2] + Touch) return false;
            for (int j = 0; j < 3; j++)
                if (Math.Abs(t.x * R[j] + t.y * R[3 + j] + t.z * R[6 + j]) > p.h.x * F[j] + p.h.y * F[3 + j] + p.h.z * F[6 + j] + q.Half(j) + Touch) return false;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    int i1 = (i + 1) % 3, i2 = (i + 2) % 3, j1 = (j + 1) % 3, j2 = (j + 2) % 3;
                    float ra = p.Half(i1) * F[i2 * 3 + j] + p.Half(i2) * F[i1 * 3 + j];
                    float rb = q.Half(j1) * F[i * 3 + j2] + q.Half(j2) * F[i * 3 + j1];
                    if (Math.Abs(Get(t, i2) * R[i1 * 3 + j] - Get(t, i1) * R[i2 * 3 + j]) > ra + rb + Touch) return false;
                }
            return true;
        }

        struct Item { public Collider c; public Shape s; public Rigidbody body; }

        static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }
        static bool Moves(Rigidbody rb) { return Dynamic(rb) && (rb.constraints & RigidbodyConstraints.FreezePosition) != RigidbodyConstraints.FreezePosition; }

        // how deep the shape a has entered b, and the unit normal out of b that takes it back out
        static float Depth(Shape a, Shape b, out Vector3 n)
        {
            n = Vector3.up;
            if (a.box && b.box)
            {
                float least = float.PositiveInfinity;
                for (int k = 0; k < 6; k++)
                {
                    Vector3 l = k < 3 ? b.Axis(k) : a.Axis(k - 3);
                    float s = Vector3.Dot(a.a - b.a, l), d = Spread(a, l) + Spread(b, l) - Math.Abs(s);
                    if (d < least) { least = d; n = s < 0 ? -l : l; }
                }
                return least;
            }
            if (a.box) { float d = Depth(b, a, out n); n = -n; return d; }
            Vector3 p = Nearest(a, b), v = p - b.Core(p);
            float m = v.magnitude;
            if (m > 1e-6f) { n = v / m; return a.r + b.r - m; }
            if (!b.box)
            {
                Vector3 u = (a.b - a.a).normalized, w = (a.a + a.b - b.a - b.b) * 0.5f;
                w -= u * Vector3.Dot(w, u);
                n = w.sqrMagnitude > 1e-12f ? w.normalized : Vector3.forward;
                return a.r + b.r;
            }
            Vector3 c = OnSegment(b.a, a.a, a.b);
            if ((c - b.Core(c)).sqrMagnitude < 1e-12f) p = c;
            n = b.Normal(p, 0, Vector3.zero);
            Vector3 e = b.Local(p);
            return a.r + Math.Min(b.h.x - Math.Abs(e.x), Math.Min(b.h.y - Math.Abs(e.y), b.h.z - Math.Abs(e.z)));
        }

        static float Spread(Shape s, Vector3 l) { return s.h.x * Math.Abs(Vector3.Dot(s.x, l)) + s.h.y * Math.Abs(Vector3.Dot(s.y, l)) + s.h.z * Math.Abs(Vector3.Dot(s.z, l)); }

        // a moving body is put back out of the solid it entered and loses the part of its velocity that goes into it, and up to 0.6 times that of its velocity along the surface; two moving bodies share the way back by their masses
        static void Part(Item a, Item b)
        {
            Vector3 n;
            float d = Depth(a.c.World(), b.c.World(), out n);
            if (!(d > 0)) return;
            if (!Moves(b.body)) { if (Moves(a.body)) Out(a.body, n, d); return; }
            if (!Moves(a.body)) { Out(b.body, -n, d); return; }
            float share = b.body.mass / (a.body.mass + b.body.mass);
            Out(a.body, n, d * share);
            Out(b.body, -n, d * (1 - share));
        }

        /// <summary>
        /// Contacts in this stub only move bodies apart and trim their velocity, never their
        /// angularVelocity, while Unity's solver also applies contact torque, so bodies here do not
        /// tip or roll from a contact.
        /// </summary>
        static void Out(Rigidbody rb, Vector3 n, float d)
        {
            rb.transform.position += n * d;
            float into = Vector3.Dot(rb.velocity, n);
            if (!(into < 0)) return;
            Vector3 along = rb.velocity - n * into;
            float s = along.magnitude;
            rb.velocity = s > -Friction * into ? along * (1 + Friction * into / s) : Vector3.zero;
        }

        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.Live())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.comps)
                        if (c is Rigidbody && !c.destroyed) ((Rigidbody)c).Step(dt);

            List<Item> items = new List<Item>();
            foreach (Collider c in Colliders())
                if (Takes(c)) items.Add(new Item { c = c, s = c.World(), body = c.Body() });
            items.Sort((u, v) => u.s.min.x.CompareTo(v.s.min.x));
            List<(Collider, Collider, bool)> now = new List<(Collider, Collider, bool)>();
            for (int i = 0; i < items.Count; i++)
            {
                Item p = items[i];
                for (int j = i + 1; j < items.Count && items[j].s.min.x <= p.s.max.x + Touch; j++)
                {
                    Item q = items[j];
                    if (p.body == q.body) continue;
                    if (p.s.min.y > q.s.max.y + Touch || q.s.min.y > p.s.max.y + Touch || p.s.min.z > q.s.max.z + Touch || q.s.min.z > p.s.max.z + Touch) continue;
                    bool trigger = p.c.isTrigger || q.c.isTrigger;
                    if (!trigger && !Dynamic(p.body) && !Dynamic(q.body)) continue;
                    if (!Overlap(ref p.s, ref q.s)) continue;
                    if (!trigger) Part(p, q);
                    now.Add(p.c.id < q.c.id ? (p.c, q.c, trigger) : (q.c, p.c, trigger));
                }
            }
            HashSet<(Collider, Collider, bool)> was = new HashSet<(Collider, Collider, bool)>(touching), kept = new HashSet<(Collider, Collider, bool)>(now);
            List<(Collider, Collider, bool)> old = touching;
            touching = now;
            foreach (var pair in old)
                if (!kept.Contains(pair)) Fire(pair, pair.Item3 ? "OnTriggerExit" : "OnCollisionExit");
            foreach (var pair in now)
                Fire(pair, was.Contains(pair) ? (pair.Item3 ? "OnTriggerStay" : "OnCollisionStay") : (pair.Item3 ? "OnTriggerEnter" : "OnCollisionEnter"));
        }

        static void Fire((Collider, Collider, bool) pair, string message)
        {
            Deliver(pair.Item1, pair.Item2, message, pair.Item3);
            Deliver(pair.Item2, pair.Item1, message, pair.Item3);
        }

        static void Deliver(Collider self, Collider other, string message, bool trigger)
        {
            if (!present.Contains(self) || !Takes(self)) return;
            Rigidbody mine = self.Body();
            object arg = other;
            if (!trigger)
            {
                Rigidbody theirs = other.destroyed ? null : other.Body();
                Vector3 v = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero);
                arg = new Collision { relativeVelocity = v, collider = other };
            }
            Engine.Send(self.go, message, arg);
            if (mine != null && mine.go != self.go && !mine.go.destroyed && mine.go.activeInHierarchy) Engine.Send(mine.go, message, arg);
        }
    }
}
