// Stand-in for the Unity engine: Transform and RectTransform (position, rotation, scale, hierarchy). Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (!(t.parentT is null)) t = t.parentT; return t; } }

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentT)) return;
            for (Transform t = parent; !(t is null); t = t.parentT) if (t == this) return;
            bool was = Engine.Running(gameObject);
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            Link(parent);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                localScl = parent == null ? s : Divide(s, parent.lossyScale);
            }
            Engine.RunningChanged(gameObject, was);
        }

        // Re-links without moving and without lifecycle; used by SetParent, Instantiate and Destroy.
        internal void Link(Transform parent)
        {
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? q : parentT.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRot) * (p - localPos), localScl);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
    }

    /// <summary>
    /// This adds nothing to Transform here, unlike Unity's RectTransform, which has anchors, a
    /// pivot, a size and an anchored position.
    /// </summary>
    public class RectTransform : Transform { }
}
