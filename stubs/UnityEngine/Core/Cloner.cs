// Stand-in for the Unity engine: Instantiate's copy of a hierarchy with references remapped into the copy. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.CloneBare();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
            root.name = src.name + "(Clone)";

            Transform t = root.transform;
            if (parent == null)
            {
                t.localPos = setPose ? position : src.transform.position;
                t.localRot = setPose ? rotation : src.transform.rotation;
            }
            else
            {
                t.Link(parent);
                if (setPose) { t.position = position; t.rotation = rotation; }
            }
            Engine.RunningChanged(root, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType())
            {
                activeFlag = src.activeFlag, tag = src.tag, layer = src.layer,
            };
            Transform from = src.transform, to = go.transform;
            to.localPos = from.localPos; to.localRot = from.localRot; to.localScl = from.localScl;
            map[src] = go;
            map[from] = to;
            for (int i = 1; i < src.components.Count; i++)
            {
                Component c = src.components[i];
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children) CloneTree(child.gameObject, map).transform.Link(to);
            return go;
        }

        /// <summary>
        /// Every instance field is copied here, private and unserialized ones too, and an array,
        /// list or other reference that points at nothing inside the copied tree is shared with the
        /// original. Unity copies only serialized fields, gives arrays, lists and serializable
        /// classes their own copies, and leaves other fields at their initial values.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        // Instance fields, public and private, declared below the engine's own base classes.
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
                 && t != typeof(Transform) && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fieldCache[type] = list.ToArray();
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case UnityEventBase e:
                    var copy = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                    copy.listeners = e.listeners.ConvertAll(d => RemapDelegate(d, map));
                    return copy;
                case Array a when !a.GetType().GetElementType().IsValueType && Points(a, map):
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList l when l.GetType().IsGenericType && l.GetType().GetGenericTypeDefinition() == typeof(List<>)
                                  && !l.GetType().GetGenericArguments()[0].IsValueType && Points(l, map):
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object item in l) list.Add(Remap(item, map));
                    return list;
                default:
                    return value;
            }
        }

        static bool Points(IEnumerable items, Dictionary<Object, Object> map)
        {
            foreach (object item in items) if (item is Object o && map.ContainsKey(o)) return true;
            return false;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map) =>
            d.Target is Object o && map.TryGetValue(o, out Object m) && d.GetInvocationList().Length == 1
                ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d;
    }
}
