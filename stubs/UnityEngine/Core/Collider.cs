// Stand-in for the Unity engine: Collider and SphereCollider (every collider is a sphere). Not Unity's code.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public bool enabled { get; set; } = true;
        internal virtual Vector3 WorldCenter => transform.position;
        /// <summary>
        /// Non-sphere colliders get zero radius here, unlike Unity, where they keep their shape.
        /// </summary>
        internal virtual float WorldRadius => 0f;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal override Vector3 WorldCenter => transform.TransformPoint(center);
        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }
}
