// Stand-in for the Unity engine: Physics raycasts against spheres and trigger enter/exit, with Ray, RaycastHit, LayerMask. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        /// <summary>
        /// This is always the collider's own transform in this stub. Unity gives the transform of
        /// the attached Rigidbody when there is one.
        /// </summary>
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static Dictionary<(int, int), (Collider, Collider)> s_Touching = new Dictionary<(int, int), (Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(ray.origin, ray.direction, maxDistance, layerMask, out _);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction, maxDistance, layerMask, out hitInfo);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction, maxDistance, layerMask, out _);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) =>
            Cast(start, end - start, (end - start).magnitude, layerMask, out _);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
            Cast(start, end - start, (end - start).magnitude, layerMask, out hitInfo);

        // Enabled colliders of running objects, in creation order.
        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                if (Engine.Running(go))
                    foreach (Component c in go.components) if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        // Nearest hit; triggers and colliders holding the origin are skipped.
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = default;
            if (direction.sqrMagnitude == 0f) return false;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 center = c.WorldCenter;
                float r = c.WorldRadius;
                Vector3 m = origin - center;
                float b = Vector3.Dot(m, d), cc = m.sqrMagnitude - r * r;
                if (cc <= 0f || b > 0f || b * b - cc < 0f) continue;
                float t = -b - (float)Math.Sqrt(b * b - cc);
                if (t > best) continue;
                best = t;
                found = true;
                Vector3 p = origin + d * t;
                hit = new RaycastHit { collider = c, point = p, normal = (p - center).normalized, distance = t };
            }
            return found;
        }

        // Each frame before Update: OnTriggerEnter/OnTriggerExit(Collider other) to both objects of a pair with a trigger.
        internal static void UpdateTriggers(List<Component> running)
        {
            var cols = new List<Collider>();
            foreach (Component c in running) if (c is Collider col && col.enabled) cols.Add(col);
            var now = new Dictionary<(int, int), (Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if ((a.WorldCenter - b.WorldCenter).magnitude < a.WorldRadius + b.WorldRadius)
                        now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id))] = (a, b);
                }
            Dictionary<(int, int), (Collider, Collider)> before = s_Touching;
            s_Touching = now;
            foreach (KeyValuePair<(int, int), (Collider, Collider)> p in now)
                if (!before.ContainsKey(p.Key)) Notify(p.Value, "OnTriggerEnter");
            foreach (KeyValuePair<(int, int), (Collider, Collider)> p in before)
                if (!now.ContainsKey(p.Key) && Valid(p.Value.Item1) && Valid(p.Value.Item2)) Notify(p.Value, "OnTriggerExit");
        }

        static bool Valid(Collider c) => c && c.enabled && Engine.Running(c.gameObject);

        static void Notify((Collider a, Collider b) pair, string message)
        {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        static void Send(Collider target, Collider other, string message)
        {
            foreach (Component c in target.gameObject.components.ToArray())
                if (Engine.Running(target.gameObject) && !c.destroyed) Engine.Call(c, message, other);
        }

        internal static void Reset() => s_Touching.Clear();
    }
}
