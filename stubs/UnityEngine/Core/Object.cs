// Stand-in for the Unity engine: Object (names, Instantiate, Destroy, null checks). Not Unity's code.
namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int id = ++s_NextId;
        internal bool destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, default, default);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Instantiate(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Cloner.Instantiate(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Cloner.Instantiate(original, parent, true, position, rotation);

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        /// <summary>
        /// A child object marks its root here, so its whole hierarchy survives scene loads. Unity
        /// instead warns that DontDestroyOnLoad only works for root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        internal Object CloneBare()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++s_NextId;
            copy.destroyed = false;
            return copy;
        }
    }
}
