// Stand-in for Unity's Physics2D module: bodies, box and circle colliders, casts and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    /// <summary>
    /// A body moved by Physics2D.Simulate: Dynamic by gravity, forces and velocity, Kinematic by
    /// velocity only, Static not at all.
    /// </summary>
    public class Rigidbody2D : Component
    {
        private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        private Vector2 m_Velocity;
        private float m_AngularVelocity;
        private float m_GravityScale = 1f;
        /// <summary>
        /// Mass stays at 1 because this stub has no mass setter. Every force and impulse is
        /// therefore divided by 1, unlike Unity, whose mass and inertia can be set or computed from
        /// the attached colliders.
        /// </summary>
        private float m_Mass = 1f;
        private Vector2 m_Force;
        private float m_Torque;
        private bool m_HasMoveTarget;
        private Vector2 m_MoveTarget;

        public RigidbodyType2D bodyType
        {
            get { return m_BodyType; }
            set
            {
                m_BodyType = value;
                if (value == RigidbodyType2D.Static)
                {
                    m_Velocity = Vector2.zero;
                    m_AngularVelocity = 0f;
                    m_Force = Vector2.zero;
                    m_Torque = 0f;
                }
            }
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set
            {
                if (m_BodyType != RigidbodyType2D.Static)
                {
                    m_Velocity = value;
                }
            }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public Vector2 position
        {
            get
            {
                Vector3 p = transform.position;
                return new Vector2(p.x, p.y);
            }
            set
            {
                transform.position = new Vector3(value.x, value.y, transform.position.z);
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                m_Velocity += force / m_Mass;
            }
            else
            {
                m_Force += force;
            }
        }

        public void AddForceAtPosition(Vector2 force, Vector2 worldPosition, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            AddForce(force, mode);
            Vector2 arm = worldPosition - position;
            AddTorque(arm.x * force.y - arm.y * force.x, mode);
        }

        /// <summary>Torque in newton metres; turns into degrees per second through the inertia, half the mass.</summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                m_AngularVelocity += torque / (m_Mass * 0.5f) * Mathf.Rad2Deg;
            }
            else
            {
                m_Torque += torque;
            }
        }

        /// <summary>
        /// Velocity moves the transform directly, with no contact solving, drag or sleeping.
        /// Dynamic bodies in this stub pass through other colliders, while Unity's solver stops
        /// them at contacts.
        /// </summary>
        internal void Step(float dt, Vector2 gravity)
        {
            if (m_HasMoveTarget)
            {
                m_HasMoveTarget = false;
                position = m_MoveTarget;
            }
            if (m_BodyType == RigidbodyType2D.Static)
            {
                return;
            }
            if (m_BodyType == RigidbodyType2D.Dynamic)
            {
                m_Velocity += gravity * m_GravityScale * dt + m_Force / m_Mass * dt;
                m_AngularVelocity += m_Torque / (m_Mass * 0.5f) * Mathf.Rad2Deg * dt;
            }
            m_Force = Vector2.zero;
            m_Torque = 0f;
            if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + m_Velocity.x * dt, p.y + m_Velocity.y * dt, p.z);
            }
            if (m_AngularVelocity != 0f)
            {
                transform.rotation = Quaternion.AngleAxis(m_AngularVelocity * dt, Vector3.forward) * transform.rotation;
            }
        }
    }

    /// <summary>
    /// A collider as a rounded box in world space: a centre, half extents and a corner radius
    /// (a box has radius 0, a circle half extents 0). Box rotation is ignored.
    /// </summary>
    internal struct Shape2D
    {
        public Vector2 center;
        public Vector2 half;
        public float radius;

        public Shape2D(Vector2 center, Vector2 half, float radius)
        {
            this.center = center;
            this.half = half;
            this.radius = radius;
        }

        public bool Overlaps(Shape2D other)
        {
            return Contains(new Shape2D(other.center, half + other.half, radius + other.radius), center);
        }

        public static bool Contains(Shape2D s, Vector2 p)
        {
            float ex = Mathf.Max(Mathf.Abs(p.x - s.center.x) - s.half.x, 0f);
            float ey = Mathf.Max(Mathf.Abs(p.y - s.center.y) - s.half.y, 0f);
            return ex * ex + ey * ey <= s.radius * s.radius + 1e-9f;
        }

        /// <summary>
        /// Distance along dir (unit) at which a ray from origin enters the shape, or -1. The
        /// rounded box is two crossed boxes and four corner circles.
        /// </summary>
        public float Ray(Vector2 origin, Vector2 dir, out Vector2 normal)
        {
            Vector2 o = origin - center;
            float best = float.PositiveInfinity;
            normal = -dir;
            Vector2 n;
            float t = RayBox(o, dir, new Vector2(half.x + radius, half.y), out n);
            if (t >= 0f && t < best)
            {
                best = t;
                normal = n;
            }
            t = RayBox(o, dir, new Vector2(half.x, half.y + radius), out n);
            if (t >= 0f && t < best)
            {
                best = t;
                normal = n;
            }
            if (radius > 0f)
            {
                for (int i = 0; i < 4; i++)
                {
                    Vector2 c = new Vector2((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y);
                    t = RayCircle(o, dir, c, radius);
                    if (t >= 0f && t < best)
                    {
                        best = t;
                        normal = (o + dir * t - c).normalized;
                    }
                }
            }
            return float.IsPositiveInfinity(best) ? -1f : best;
        }

        private static float RayBox(Vector2 o, Vector2 d, Vector2 h, out Vector2 normal)
        {
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y;
                float da = axis == 0 ? d.x : d.y;
                float ha = axis == 0 ? h.x : h.y;
                if (Mathf.Abs(da) < 1e-9f)
                {
                    if (Mathf.Abs(oa) > ha)
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-ha - oa) / da;
                float t2 = (ha - oa) / da;
                float sign = -1f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    sign = 1f;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    normal = axis == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign);
                }
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return -1f;
                }
            }
            if (tMax < 0f)
            {
                return -1f;
            }
            return Mathf.Max(tMin, 0f);
        }

        private static float RayCircle(Vector2 o, Vector2 d, Vector2 c, float r)
        {
            Vector2 m = o - c;
            float b = Vector2.Dot(m, d);
            float cc = Vector2.Dot(m, m) - r * r;
            if (cc > 0f && b > 0f)
            {
                return -1f;
            }
            float disc = b * b - cc;
            if (disc < 0f)
            {
                return -1f;
            }
            return Mathf.Max(-b - Mathf.Sqrt(disc), 0f);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        private bool m_IsTrigger;
        private Vector2 m_Offset;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal Vector2 WorldCenter()
        {
            Vector3 c = transform.TransformPoint(new Vector3(m_Offset.x, m_Offset.y, 0f));
            return new Vector2(c.x, c.y);
        }

        internal Vector2 WorldScale()
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }

        internal abstract Shape2D WorldShape();
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Shape2D WorldShape()
        {
            Vector2 s = WorldScale();
            return new Shape2D(WorldCenter(), new Vector2(m_Size.x * s.x, m_Size.y * s.y) * 0.5f, 0f);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal override Shape2D WorldShape()
        {
            Vector2 s = WorldScale();
            return new Shape2D(WorldCenter(), Vector2.zero, m_Radius * Mathf.Max(s.x, s.y));
        }
    }

    /// <summary>
    /// Unity's RaycastHit2D also reports point, normal and centroid. Hits from this stub carry only
    /// the collider, the distance and the fraction. A miss has a null collider, as in Unity.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public float fraction;
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static Vector2 s_Gravity = new Vector2(0f, -9.81f);
        private static HashSet<ColliderPair> s_Touching = new HashSet<ColliderPair>();

        public static Vector2 gravity
        {
            get { return s_Gravity; }
            set { s_Gravity = value; }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit2D> hits = Cast(new Shape2D(origin, Vector2.zero, 0f), direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>Angle is ignored. A zero distance is an overlap test at origin.</summary>
        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Shape2D shape = new Shape2D(origin, new Vector2(Mathf.Abs(size.x), Mathf.Abs(size.y)) * 0.5f, 0f);
            return Fill(Cast(shape, direction, distance, layerMask), results);
        }

        /// <summary>A zero distance is an overlap test at origin.</summary>
        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Shape2D shape = new Shape2D(origin, Vector2.zero, Mathf.Abs(radius));
            return Fill(Cast(shape, direction, distance, layerMask), results);
        }

        private static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
        {
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
            {
                results[i] = hits[i];
            }
            return count;
        }

        /// <summary>Colliders that take part in physics: enabled, on an active object.</summary>
        private static List<Collider2D> LiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Engine.All<Collider2D>())
            {
                if (c == null || !c.enabled)
                {
                    continue;
                }
                list.Add(c);
            }
            return list;
        }

        /// <summary>Sweeps shape along direction and returns the hits sorted by distance.</summary>
        private static List<RaycastHit2D> Cast(Shape2D shape, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            float length = direction.magnitude;
            Vector2 dir = length > 1e-9f ? direction / length : Vector2.zero;
            if (length <= 1e-9f || distance < 0f)
            {
                distance = 0f;
            }
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Shape2D target = c.WorldShape();
                Shape2D sum = new Shape2D(target.center, target.half + shape.half, target.radius + shape.radius);
                float t;
                Vector2 normal;
                if (Shape2D.Contains(sum, shape.center))
                {
                    t = 0f;
                }
                else
                {
                    if (distance <= 0f)
                    {
                        continue;
                    }
                    t = sum.Ray(shape.center, dir, out normal);
                    if (t < 0f || t > distance)
                    {
                        continue;
                    }
                }
                RaycastHit2D hit = new RaycastHit2D();
                hit.collider = c;
                hit.distance = t;
                hit.fraction = float.IsInfinity(distance) || distance <= 0f ? 0f : t / distance;
                hits.Add(hit);
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        /// <summary>
        /// Engine hook, run once a frame by the frame loop: moves the bodies, then sends
        /// OnTriggerEnter2D for pairs with a trigger that started to overlap this step.
        /// </summary>
        public static void Simulate(float step)
        {
            // Unity's Physics2D.Simulate returns whether the step ran, but this one returns
            // nothing. Of the contact messages, it sends only OnTriggerEnter2D. It never sends
            // OnTriggerStay2D, OnTriggerExit2D or the OnCollision…2D messages that Unity sends.
            if (step <= 0f)
            {
                return;
            }
            foreach (Rigidbody2D rb in Engine.All<Rigidbody2D>().ToList())
            {
                if (rb != null)
                {
                    rb.Step(step, s_Gravity);
                }
            }

            List<Collider2D> colliders = LiveColliders();
            int n = colliders.Count;
            Shape2D[] shapes = new Shape2D[n];
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            for (int i = 0; i < n; i++)
            {
                shapes[i] = colliders[i].WorldShape();
                bodies[i] = colliders[i].attachedRigidbody;
            }

            HashSet<ColliderPair> touching = new HashSet<ColliderPair>();
            List<ColliderPair> started = new List<ColliderPair>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody2D a = bodies[i];
                    Rigidbody2D b = bodies[j];
                    if (ReferenceEquals(a, b) || (IsStatic(a) && IsStatic(b)))
                    {
                        continue;
                    }
                    bool trigger = colliders[i].isTrigger || colliders[j].isTrigger;
                    if (!trigger && !IsDynamic(a) && !IsDynamic(b))
                    {
                        continue;
                    }
                    if (!shapes[i].Overlaps(shapes[j]))
                    {
                        continue;
                    }
                    ColliderPair pair = new ColliderPair(colliders[i], colliders[j]);
                    touching.Add(pair);
                    if (!s_Touching.Contains(pair))
                    {
                        started.Add(pair);
                    }
                }
            }
            s_Touching = touching;

            foreach (ColliderPair pair in started)
            {
                if (pair.a == null || pair.b == null)
                {
                    continue;
                }
                if (pair.a.isTrigger || pair.b.isTrigger)
                {
                    Send(pair.a, "OnTriggerEnter2D", pair.b);
                    Send(pair.b, "OnTriggerEnter2D", pair.a);
                }
            }
        }

        private static bool IsStatic(Rigidbody2D rb)
        {
            return rb == null || rb.bodyType == RigidbodyType2D.Static;
        }

        private static bool IsDynamic(Rigidbody2D rb)
        {
            return rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
        }

        /// <summary>
        /// Calls the message on every component of the collider's object and, when the body sits
        /// on another object, on that object's components too.
        /// </summary>
        private static void Send(Collider2D self, string message, object argument)
        {
            if (self == null)
            {
                return;
            }
            GameObject first = self.gameObject;
            Rigidbody2D body = self.attachedRigidbody;
            GameObject second = body != null && body.gameObject != first ? body.gameObject : null;
            first.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            if (second != null)
            {
                second.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        private struct ColliderPair : IEquatable<ColliderPair>
        {
            public readonly Collider2D a;
            public readonly Collider2D b;

            public ColliderPair(Collider2D a, Collider2D b)
            {
                this.a = a;
                this.b = b;
            }

            public bool Equals(ColliderPair other)
            {
                return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b))
                    || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
            }

            public override bool Equals(object obj)
            {
                return obj is ColliderPair && Equals((ColliderPair)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
            }
        }
    }
}
