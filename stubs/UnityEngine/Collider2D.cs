// Stand-in for UnityEngine's 2D colliders (engine stand-in): Collider2D, CircleCollider2D, BoxCollider2D, PhysicsMaterial2D, Collision2D.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        // The Rigidbody2D on this object or its nearest parent that has one.
        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        // World axis-aligned box.
        public Bounds bounds
        {
            get
            {
                Vector2 c = Center, h = HalfSize;
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(h.x * 2f, h.y * 2f, 0f));
            }
        }

        // World centre: the offset scaled and turned with the transform.
        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale, p = transform.position;
                float x = offset.x * s.x, y = offset.y * s.y;
                double a = Angle;
                float c = (float)Math.Cos(a), n = (float)Math.Sin(a);
                return new Vector2(p.x + x * c - y * n, p.y + x * n + y * c);
            }
        }

        internal double Angle
        {
            get { return transform.eulerAngles.z * Math.PI / 180.0; }
        }

        internal abstract Vector2 HalfSize { get; }

        /// <summary>
        /// For a turned box this accepts corners that Unity's OverlapPoint rejects: a unit box
        /// turned 45° gets half-size 0.707, so a point at (0.6, 0.6) from its centre counts as
        /// inside.
        /// </summary>
        internal virtual bool ContainsPoint(Vector2 p)
        {
            Vector2 c = Center, h = HalfSize;
            return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 HalfSize
        {
            get { float r = WorldRadius; return new Vector2(r, r); }
        }

        internal override bool ContainsPoint(Vector2 p)
        {
            Vector2 c = Center;
            float r = WorldRadius, dx = p.x - c.x, dy = p.y - c.y;
            return dx * dx + dy * dy <= r * r;
        }
    }

    // Treated as the axis-aligned box around the turned box.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float w = Math.Abs(size.x * s.x) / 2f, h = Math.Abs(size.y * s.y) / 2f;
                double a = Angle;
                float c = Math.Abs((float)Math.Cos(a)), n = Math.Abs((float)Math.Sin(a));
                return new Vector2(c * w + n * h, n * w + c * h);
            }
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness = 0f;
    }

    // What a collision message tells one collider about the other one.
    public class Collision2D
    {
        /// <summary>
        /// Only the other collider is carried; Unity's Collision2D also gives contacts, relative
        /// velocity and rigidbodies.
        /// </summary>
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }
}
