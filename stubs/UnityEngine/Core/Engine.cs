// Stand-in for the Unity engine: the object registry, lifecycle messages, deferred destroys and the frame. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(); // creation order
        internal static bool building;
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), Func<Component, object, object>> invokers = new Dictionary<(Type, string), Func<Component, object, object>>();

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.pending = building;
        }

        // Live, in a scene, and active in the hierarchy: the objects that get messages.
        internal static bool Running(GameObject go)
        {
            if (go.destroyed || go.pending) return false;
            for (Transform t = go.transform; ; t = t.parentT)
            {
                if (!t.go.activeFlag) return false;
                if (t.parentT is null) return !t.go.assetRoot;
            }
        }

        // Most derived declaration wins; private ones and those of base classes count.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) return m;
            return null;
        }

        // A cached invoker per type and message name (null when the type has no such method).
        internal static Func<Component, object, object> Invoker(Type type, string name)
        {
            if (invokers.TryGetValue((type, name), out Func<Component, object, object> f)) return f;
            MethodInfo m = FindMethod(type, name);
            if (m != null && m.ReturnType == typeof(void) && m.GetParameters().Length == 0)
                f = (Func<Component, object, object>)typeof(Engine).GetMethod(nameof(Fast), BindingFlags.NonPublic | BindingFlags.Static)
                    .MakeGenericMethod(m.DeclaringType).Invoke(null, new object[] { m });
            else if (m != null)
                f = (c, a) => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { a });
            return invokers[(type, name)] = f;
        }

        // An open delegate: much faster than MethodInfo.Invoke for the per-frame messages.
        static Func<Component, object, object> Fast<T>(MethodInfo m) where T : Component
        {
            var d = m.CreateDelegate<Action<T>>();
            return (c, a) => { d((T)c); return null; };
        }

        // Sends a message; an exception is logged (as Unity does) and does not stop the frame.
        internal static void Call(Component c, string name, object arg = null) => Call(c, Invoker(c.GetType(), name), arg);
        static void Call(Component c, Func<Component, object, object> f, object arg = null)
        {
            if (f == null) return;
            try
            {
                // Any message whose method returns an IEnumerator, Awake and Update included, is
                // started as a coroutine here; Unity does this for Start and some event messages,
                // but not for Awake or Update.
                if (f(c, arg) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }

        internal static void LogException(Exception e) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        // Awake (once) then OnEnable for one component of a running object.
        internal static void Wake(Component c)
        {
            GameObject go = c.gameObject;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (Running(go) && !c.destroyed && c.IsOn && !c.enabledCalled) { c.enabledCalled = true; Call(c, "OnEnable"); }
        }

        static void Activate(GameObject go, bool children)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!Running(go)) return;
                if (!c.destroyed) Wake(c);
            }
            if (children)
                foreach (Transform t in go.transform.children.ToArray())
                    if (Running(t.gameObject)) Activate(t.gameObject, true);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Disable(c);
            Coroutine.Stop(co => co.owner.go == go);
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeFlag) Deactivate(t.gameObject);
        }

        static void Disable(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            Call(c, "OnDisable");
        }

        internal static void RunningChanged(GameObject go, bool was)
        {
            bool now = Running(go);
            if (now && !was) Activate(go, true);
            else if (was && !now) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || !b.awoken || !Running(b.go)) return;
            if (b.IsOn) Wake(b); else Disable(b);
        }

        // After a scene build: Awake and OnEnable for the new objects, in creation order.
        internal static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            List<GameObject> created = objects.FindAll(g => g.pending);
            foreach (GameObject g in created) g.pending = false;
            foreach (GameObject g in created)
                if (Running(g)) Activate(g, false);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, t > 0f ? Time.timeExact + t : double.MinValue));
        }

        internal static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(p => p.Value <= Time.timeExact);
                if (due.Count == 0) return;
                destroyQueue.RemoveAll(p => p.Value <= Time.timeExact);
                foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
            }
        }

        /// <summary>
        /// An object that is neither a GameObject nor a Component, such as a ScriptableObject, is
        /// only flagged here and gets no OnDisable or OnDestroy, which Unity would send.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) Disable(c);
                foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) if (c.awoken) Call(c, "OnDestroy");
                go.transform.Link(null);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                Disable(c);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
        }

        internal static void Frame()
        {
            Time.Advance();
            var running = new List<Component>();
            foreach (GameObject go in objects) if (Running(go)) running.AddRange(go.components);
            Physics.UpdateTriggers(running);
            Send(running, 0);
            Send(running, 1);
            Coroutine.StepAll();
            Send(running, 2);
            ProcessDestroys();
            if (SceneManagement.SceneManager.EndOfFrame()) ProcessDestroys();
        }

        // Start (once, before the first Update), Update or LateUpdate to the components of the frame's snapshot.
        static void Send(List<Component> running, int hook)
        {
            foreach (Component c in running)
            {
                Type t = c.GetType();
                Func<Component, object, object>[] hooks = c.hooks ??= new[] { Invoker(t, "Start"), Invoker(t, "Update"), Invoker(t, "LateUpdate") };
                if (hook == 0 ? c.started : !c.started || hooks[hook] == null) continue;
                if (c.destroyed || !c.IsOn || !Running(c.go)) continue;
                if (hook == 0) c.started = true;
                Call(c, hooks[hook]);
            }
        }

        /// <summary>
        /// Every object, pending destroy and coroutine is dropped without OnDisable or OnDestroy,
        /// whereas Unity sends both to active objects when it unloads them.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            Coroutine.all.Clear();
            building = false;
        }
    }
}
