// Stand-in for the Unity engine: 2D colliders as boxes around their transforms, and the contacts
// between them (boxes turned with their transforms). Nothing moves by physics; only overlaps are
// found and reported.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>The box's size in local units (the host's builder sets it), scaled by transform.lossyScale.</summary>
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;
        public bool isTrigger;

        /// <summary>Whether the point lies in this collider's box; false while the collider is off.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            if (!Live) return false;
            Box(out Vector2 min, out Vector2 max);
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }

        internal bool Live => !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy;

        internal void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 p = transform.position;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
            float hx = System.Math.Abs(size.x * s.x) / 2f, hy = System.Math.Abs(size.y * s.y) / 2f;
            min = new Vector2(cx - hx, cy - hy);
            max = new Vector2(cx + hx, cy + hy);
        }

        /// <summary>The box's corners in the world, turned and scaled with its transform: (-,-), (+,-), (-,+), (+,+).</summary>
        internal Vector2[] Corners()
        {
            Vector2[] corners = new Vector2[4];
            for (int i = 0; i < 4; i++)
                corners[i] = transform.TransformPoint(new Vector3(offset.x + size.x * ((i & 1) - 0.5f), offset.y + size.y * ((i >> 1) - 0.5f), 0f));
            return corners;
        }

        /// <summary>The Rigidbody2D on this object or the nearest ancestor, as the engine attaches it.</summary>
        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();

        // The engine's disable message: a collider switched off (or its object deactivated) leaves
        // its contacts, so it touches anew when it comes back.
        void OnDisable() => Physics2D.Forget(this);
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public float gravityScale { get; set; } = 1f;
        public Vector2 velocity { get; set; }
    }

    /// <summary>What a collision message receives: the other side of the contact.</summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        // Pairs overlapping at the last contacts pass, compared by reference.
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>(new PairComparer());

        /// <summary>
        /// Called by the frame loop once a frame (while time runs): pairs of live colliders that
        /// newly overlap, at least one of them with a Rigidbody2D, get OnTriggerEnter2D if either
        /// is a trigger, else OnCollisionEnter2D; collision pairs that stay get OnCollisionStay2D.
        /// </summary>
        internal static void Contacts()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.Live) colliders.Add(col);
                }
            }

            List<Rigidbody2D> bodies = colliders.ConvertAll(c => c.Body);
            List<Vector2[]> corners = colliders.ConvertAll(c => c.Corners());
            List<(Collider2D a, Collider2D b, bool stay)> found = new List<(Collider2D, Collider2D, bool)>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D ba = bodies[i], bb = bodies[j];
                    if (ba == null && bb == null) continue;
                    if (ba != null && ReferenceEquals(ba, bb)) continue; // parts of one body
                    if (!Overlap(corners[i], corners[j])) continue;
                    Collider2D a = colliders[i], b = colliders[j];
                    bool was = touching.Contains((a, b)) || touching.Contains((b, a));
                    now.Add((a, b));
                    found.Add((a, b, was));
                }
            }
            touching = now;

            foreach (var (a, b, stay) in found)
            {
                // An earlier message may have switched either side off.
                if (!a.Live || !b.Live) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    if (stay) continue;
                    Deliver(a, "OnTriggerEnter2D", b);
                    if (a.Live && b.Live) Deliver(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    string message = stay ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Deliver(a, message, new Collision2D(b));
                    if (a.Live && b.Live) Deliver(b, message, new Collision2D(a));
                }
            }
        }

        // Two boxes overlap unless they lie apart along the direction of one of their edges.
        static bool Overlap(Vector2[] a, Vector2[] b)
        {
            for (int k = 0; k < 4; k++) // the two edge directions of a, then of b
            {
                Vector2[] box = k < 2 ? a : b;
                Vector2 axis = box[1 + k % 2] - box[0];
                float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
                foreach (Vector2 p in a) { float d = p.x * axis.x + p.y * axis.y; minA = System.Math.Min(minA, d); maxA = System.Math.Max(maxA, d); }
                foreach (Vector2 p in b) { float d = p.x * axis.x + p.y * axis.y; minB = System.Math.Min(minB, d); maxB = System.Math.Max(maxB, d); }
                if (minA >= maxB || minB >= maxA) return false;
            }
            return true;
        }

        /// <summary>Drops a collider's contacts (it was switched off).</summary>
        internal static void Forget(Collider2D c)
        {
            touching.RemoveWhere(p => ReferenceEquals(p.Item1, c) || ReferenceEquals(p.Item2, c));
        }

        // The message goes to the scripts on the collider's object and, if the collider belongs to
        // a body on another object, to that object's scripts too. As in the engine, a disabled
        // script gets it as well, so it can switch itself on in response.
        static void Deliver(Collider2D own, string message, object arg)
        {
            GameObject first = own.gameObject;
            Rigidbody2D body = own.Body;
            SendToScripts(first, message, arg);
            if (body != null && body.gameObject != first) SendToScripts(body.gameObject, message, arg);
        }

        static void SendToScripts(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, message, arg);
            }
        }

        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y) =>
                ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);

            public int GetHashCode((Collider2D, Collider2D) p) =>
                RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
        }
    }
}
