// Part of the engine stand-in (not the engine's code): colliders as upright shapes, trigger
// messages, raycasts and rigidbodies on a flat floor at y = 0, written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PhysicMaterial : Object { }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public PhysicMaterial material;

        /// <summary>The shape in the world: an upright segment from bottom, of length height, and a radius.</summary>
        internal abstract (Vector3 bottom, float length, float radius) Shape();

        internal static float Scale(Transform t) { Vector3 s = t.lossyScale; return Math.Max(Math.Abs(s.x), Math.Abs(s.z)); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override (Vector3, float, float) Shape() => (transform.TransformPoint(center), 0f, radius * Scale(transform));
    }

    /// <summary>Always upright in the world.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override (Vector3, float, float) Shape()
        {
            float r = radius * Scale(transform);
            float length = Math.Max(0f, height * Math.Abs(transform.lossyScale.y) - 2f * r);
            return (transform.TransformPoint(center) - new Vector3(0f, length / 2f, 0f), length, r);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }

        internal void Step(float dt)
        {
            velocity.y -= 9.81f * dt;
            Vector3 p = position + velocity * dt;
            if (p.y < 0f)
            {
                p.y = 0f;
                if (velocity.y < 0f) velocity.y = 0f;
            }
            position = p;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() => touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Live<Collider>().ToList();

        /// <summary>Distance between two colliders' shapes; below zero they overlap.</summary>
        static float Gap(Collider a, Collider b)
        {
            var (pa, la, ra) = a.Shape();
            var (pb, lb, rb) = b.Shape();
            float dx = pa.x - pb.x, dz = pa.z - pb.z;
            float dy = Math.Max(0f, Math.Max(pa.y, pb.y) - Math.Min(pa.y + la, pb.y + lb));
            return (float)Math.Sqrt(dx * dx + dz * dz + dy * dy) - ra - rb;
        }

        /// <summary>Moves the rigidbodies, then sends OnTriggerEnter, Stay and Exit for each pair
        /// with a trigger, to the scripts on both colliders' objects. Colliders of one rigidbody
        /// don't meet; a pair that ends because a collider went away ends silently.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.LiveObjects())
                foreach (Rigidbody rb in go.components.OfType<Rigidbody>())
                    rb.Step(dt);
            List<Collider> all = Colliders();
            Dictionary<Collider, Rigidbody> body = all.ToDictionary(c => c, c => c.GetComponentInParent<Rigidbody>());
            Separate(all, body);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (body[a] != null && body[a] == body[b]) continue;
                    if (Gap(a, b) < 0f) now.Add((a, b));
                }
            foreach (var pair in touching.Where(p => !now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)).ToList())
                Tell(pair, "OnTriggerExit");
            foreach (var pair in now.ToList())
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            touching = now;
        }

        /// <summary>Solid colliders of different rigidbodies don't pass through each other: the
        /// rigidbodies are pushed apart sideways until they touch.</summary>
        static void Separate(List<Collider> all, Dictionary<Collider, Rigidbody> body)
        {
            List<Collider> solid = all.Where(c => !c.isTrigger).ToList();
            for (int i = 0; i < solid.Count; i++)
                for (int j = i + 1; j < solid.Count; j++)
                {
                    Rigidbody ra = body[solid[i]], rb = body[solid[j]];
                    float gap = Gap(solid[i], solid[j]);
                    if (gap >= 0f || ra == rb) continue;
                    Vector3 d = solid[j].Shape().bottom - solid[i].Shape().bottom;
                    d.y = 0f;
                    d = d == Vector3.zero ? Vector3.right : d.normalized;
                    float share = ra != null && rb != null ? 0.5f : 1f;
                    if (ra != null) ra.position -= d * (-gap * share);
                    if (rb != null) rb.position += d * (-gap * share);
                }
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            if (!pair.a.destroyed && !pair.b.destroyed) pair.a.gameObject.SendMessage(message, pair.b);
            if (!pair.a.destroyed && !pair.b.destroyed) pair.b.gameObject.SendMessage(message, pair.a);
        }

        /// <summary>The nearest solid collider that the ray enters; one holding the origin
        /// doesn't count, and triggers don't stop it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = float.MaxValue;
            foreach (Collider c in Colliders().Where(c => !c.isTrigger))
            {
                var (bottom, length, radius) = c.Shape();
                float t = Enter(origin, d, bottom, length, radius);
                if (t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return best < float.MaxValue;
        }

        /// <summary>Where a ray enters an upright capsule; MaxValue when it misses or starts inside.</summary>
        static float Enter(Vector3 o, Vector3 d, Vector3 bottom, float length, float r)
        {
            float oy = Mathf.Clamp(o.y, bottom.y, bottom.y + length);
            if ((o - new Vector3(bottom.x, oy, bottom.z)).magnitude <= r) return float.MaxValue;
            float best = float.MaxValue;
            float ox = o.x - bottom.x, oz = o.z - bottom.z;
            float a = d.x * d.x + d.z * d.z, b = 2f * (ox * d.x + oz * d.z), c = ox * ox + oz * oz - r * r;
            if (a > 1e-8f && b * b - 4f * a * c >= 0f)
            {
                float t = (-b - (float)Math.Sqrt(b * b - 4f * a * c)) / (2f * a);
                float y = o.y + d.y * t;
                if (t >= 0f && y >= bottom.y && y <= bottom.y + length) best = t;
            }
            foreach (Vector3 centre in new[] { bottom, bottom + new Vector3(0f, length, 0f) })
            {
                Vector3 m = o - centre;
                float mb = Vector3.Dot(m, d), disc = mb * mb - (Vector3.Dot(m, m) - r * r);
                if (disc < 0f) continue;
                float t = -mb - (float)Math.Sqrt(disc);
                if (t >= 0f && t < best) best = t;
            }
            return best;
        }
    }
}
