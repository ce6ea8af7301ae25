// Stand-in for the engine (Unity): box colliders, ray casts and a character controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>An axis-aligned box at its center in the transform's space, sized by the transform's scale (rotation ignored).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }

    public struct RaycastHit
    {
        public Vector3 normal { get; internal set; }
        public Vector3 point { get; internal set; }
        internal float distance { get; set; }
        internal Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = RaycastAll(origin, direction, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hit.collider != null;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            direction = direction.normalized;
            var hits = new List<RaycastHit>();
            // Only active BoxColliders are tested, and a ray that starts inside a box hits it at
            // distance 0 because the slab test starts tMin at 0. Unity does not report colliders
            // that contain the ray's origin, and it also tests other collider types.
            foreach (var box in Scene.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                         .SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled).ToList())
                if (Intersect(box.bounds, origin, direction, out float t, out var normal) && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = box, distance = t, point = origin + direction * t, normal = normal });
            return hits.ToArray();
        }

        /// <summary>Slab test of a ray against a box: the entry distance and the face normal there.</summary>
        static bool Intersect(Bounds b, Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            float tMin = 0, tMax = float.PositiveInfinity;
            normal = Vector3.zero;
            float[] orig = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f)
                {
                    if (orig[i] < min[i] || orig[i] > max[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (min[i] - orig[i]) / dir[i], t2 = (max[i] - orig[i]) / dir[i];
                float sign = -1;
                if (t1 > t2) { (t1, t2) = (t2, t1); sign = 1; }
                if (t1 > tMin) { tMin = t1; normal = Axis(i, sign); }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) { t = 0; return false; }
            }
            t = tMin;
            return true;
        }

        static Vector3 Axis(int i, float sign) => i == 0 ? new Vector3(sign, 0, 0) : i == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
    }

    /// <summary>A capsule that moves its transform and stands on the box colliders below it.</summary>
    public class CharacterController : Collider
    {
        public float height { get; set; } = 2f;
        internal float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal float skinWidth { get; set; } = 0.08f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        /// <summary>Moves by motion; a downward move stops on the top of a collider under the capsule, and is grounded within skinWidth above it.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var from = transform.position;
            var to = from + motion;
            isGrounded = false;
            // Only zero or downward motion is checked, and only against box tops, so sideways and
            // upward moves pass through colliders. Unity sweeps the capsule against colliders in
            // every direction.
            if (motion.y <= 0)
            {
                float foot = center.y - height / 2, top = float.NegativeInfinity;
                float x = to.x + center.x, z = to.z + center.z;
                foreach (var box in Scene.objects.Where(g => g != gameObject && g.activeInHierarchy)
                             .SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled))
                {
                    var b = box.bounds;
                    if (x + radius > b.min.x && x - radius < b.max.x && z + radius > b.min.z && z - radius < b.max.z
                        && b.max.y <= from.y + foot + 1e-3f && b.max.y >= to.y + foot - skinWidth && b.max.y > top) top = b.max.y;
                }
                if (top > float.NegativeInfinity) { to.y = Mathf.Max(to.y, top - foot); isGrounded = true; }
            }
            transform.position = to;
            velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    [Flags] public enum CollisionFlags { None = 0, Below = 4 }
}
