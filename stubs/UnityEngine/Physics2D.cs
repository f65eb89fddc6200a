// Stand-in for UnityEngine's Physics2D (engine stand-in): the fixed step (move, push apart, collision messages) and OverlapPoint.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        const float Skin = 0.001f;
        static List<Collider2D[]> sContacts = new List<Collider2D[]>();

        // The topmost (smallest z) enabled collider holding the point, or null.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c.enabled && c.ContainsPoint(point) && (best == null || c.transform.position.z < best.transform.position.z))
                    best = c;
            }
            return best;
        }

        // One fixed step, called by the host after FixedUpdate.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Step(dt);

            List<Collider2D> cols = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled)
                    cols.Add(c);

            List<Collider2D[]> now = new List<Collider2D[]>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Static pairs, parts of one body, and a body nested under another never touch.
                    if (ra == rb || Nested(ra, rb) || Nested(rb, ra))
                        continue;
                    Vector2 n;
                    float depth;
                    Contact(a, b, out n, out depth);
                    if (depth >= -Skin)
                        now.Add(new Collider2D[] { a, b });
                }
            }
            // Contacts are found before any is resolved, so every part of a body touching another hears of it.
            foreach (Collider2D[] p in now)
            {
                Vector2 n;
                float depth;
                Contact(p[0], p[1], out n, out depth);
                Resolve(p[0], p[0].attachedRigidbody, p[1], p[1].attachedRigidbody, n, depth);
            }

            List<Collider2D[]> before = sContacts;
            sContacts = now;
            foreach (Collider2D[] p in before)
            {
                if (!Has(now, p))
                    Send(p, "OnCollisionExit2D");
            }
            foreach (Collider2D[] p in now)
                Send(p, Has(before, p) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
        }

        static bool Nested(Rigidbody2D inner, Rigidbody2D outer)
        {
            if (inner == null || outer == null)
                return false;
            for (Transform t = inner.transform.parent; t != null; t = t.parent)
                if (t == outer.transform)
                    return true;
            return false;
        }

        static bool Has(List<Collider2D[]> list, Collider2D[] p)
        {
            foreach (Collider2D[] q in list)
                if ((ReferenceEquals(q[0], p[0]) && ReferenceEquals(q[1], p[1])) || (ReferenceEquals(q[0], p[1]) && ReferenceEquals(q[1], p[0])))
                    return true;
            return false;
        }

        // Each collider's own object hears about the other collider.
        static void Send(Collider2D[] p, string message)
        {
            // Only the collider's own GameObject gets the message here, while Unity also sends it
            // to the GameObject of the attached Rigidbody2D when that is a different object.
            for (int k = 0; k < 2; k++)
            {
                Collider2D self = p[k];
                if (self != null && self.gameObject.activeInHierarchy)
                    self.gameObject.SendMessage(message, new Collision2D(p[1 - k]));
            }
        }

        // Normal n points from a to b; depth > 0 is overlap, < 0 is the gap.
        static void Contact(Collider2D a, Collider2D b, out Vector2 n, out float depth)
        {
            CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
            if (ca != null && cb != null)
            {
                Vector2 d = cb.Center - ca.Center;
                float len = d.magnitude;
                n = len > 1e-6f ? d / len : new Vector2(1f, 0f);
                depth = ca.WorldRadius + cb.WorldRadius - len;
            }
            else if (ca != null)
            {
                CircleBox(ca, b, out n, out depth);
                n = -n;
            }
            else if (cb != null)
            {
                CircleBox(cb, a, out n, out depth);
            }
            else
            {
                // Two boxes are treated as axis-aligned and pushed apart along the axis of least
                // overlap, so a rotated box collides as if it were unrotated, unlike Unity, which
                // uses the box's rotation.
                Vector2 d = b.Center - a.Center, ha = a.HalfSize, hb = b.HalfSize;
                float px = ha.x + hb.x - Math.Abs(d.x), py = ha.y + hb.y - Math.Abs(d.y);
                if (px < py)
                {
                    n = new Vector2(d.x < 0f ? -1f : 1f, 0f);
                    depth = px;
                }
                else
                {
                    n = new Vector2(0f, d.y < 0f ? -1f : 1f);
                    depth = py;
                }
            }
        }

        // n points from the box to the circle.
        static void CircleBox(CircleCollider2D c, Collider2D box, out Vector2 n, out float depth)
        {
            Vector2 d = c.Center - box.Center, h = box.HalfSize;
            float r = c.WorldRadius;
            if (Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y)
            {
                float px = h.x - Math.Abs(d.x), py = h.y - Math.Abs(d.y);
                n = px < py ? new Vector2(d.x < 0f ? -1f : 1f, 0f) : new Vector2(0f, d.y < 0f ? -1f : 1f);
                depth = r + Math.Min(px, py);
                return;
            }
            Vector2 q = new Vector2(Math.Max(-h.x, Math.Min(h.x, d.x)), Math.Max(-h.y, Math.Min(h.y, d.y)));
            Vector2 e = d - q;
            float len = e.magnitude;
            n = e / len;
            depth = r - len;
        }

        // Pushes the bodies apart by their inverse masses and takes away the closing speed (bounciness: the larger of the two).
        static void Resolve(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb, Vector2 n, float depth)
        {
            float ia = ra == null ? 0f : ra.InverseMass, ib = rb == null ? 0f : rb.InverseMass, sum = ia + ib;
            if (sum <= 0f)
                return;
            if (depth > 0f)
            {
                if (ia > 0f)
                    ra.Move(n * (-depth * ia / sum));
                if (ib > 0f)
                    rb.Move(n * (depth * ib / sum));
            }
            Vector2 va = ia > 0f ? ra.velocity : Vector2.zero, vb = ib > 0f ? rb.velocity : Vector2.zero;
            Vector2 rel = vb - va;
            float vn = rel.x * n.x + rel.y * n.y;
            if (vn >= 0f)
                return;
            // Only bounciness is applied and there is no friction step, so bodies sliding along
            // each other keep their tangential speed, unlike Unity, which also applies friction
            // from the physics material.
            float bounce = Math.Max(Bounciness(a), Bounciness(b));
            float j = -(1f + bounce) * vn / sum;
            if (ia > 0f)
                ra.velocity = va - n * (j * ia);
            if (ib > 0f)
                rb.velocity = vb + n * (j * ib);
        }

        static float Bounciness(Collider2D c)
        {
            return c.sharedMaterial == null ? 0f : c.sharedMaterial.bounciness;
        }
    }
}
