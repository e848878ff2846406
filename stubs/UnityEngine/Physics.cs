// Stand-in for Unity's 2D physics, kept plain: colliders are boxes of `size` around their transform
// (plus offset); Linecast tests a segment against them; Rigidbody2D only keeps its values (no gravity
// is simulated). Trigger messages are sent by Engine.Frame.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector2 c = (Vector2)transform.position + offset;
            min = c - size * 0.5f; max = c + size * 0.5f;
        }

        internal bool Overlaps(Collider2D other)
        {
            Bounds(out var a0, out var a1); other.Bounds(out var b0, out var b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
        }

        /// <summary>The Rigidbody2D the collider moves with (its own object's or an ancestor's).</summary>
        internal Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody2D>(); if (r != null) return r; }
            return null;
        }

        internal bool Crosses(Vector2 p, Vector2 q)
        {
            Bounds(out var min, out var max);
            float t0 = 0, t1 = 1;
            float[] d = { q.x - p.x, q.y - p.y }, s = { p.x, p.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (s[i] < lo[i] || s[i] > hi[i]) return false; continue; }
                float a = (lo[i] - s[i]) / d[i], b = (hi[i] - s[i]) / d[i];
                if (a > b) { var x = a; a = b; b = x; }
                t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                if (t0 > t1) return false;
            }
            return true;
        }
    }

    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public Vector2 velocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>The first enabled collider of an active object on a layer in the mask that the segment crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            foreach (var go in Engine.Objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components)
                    if (c is Collider2D col && col.enabled && col.Crosses(start, end)) return new RaycastHit2D { collider = col };
            }
            return new RaycastHit2D();
        }
    }
}
