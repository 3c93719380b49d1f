// Stand-in for the Unity engine: GameObject (components, activation, hierarchy searches). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool pending;     // created while a scene is being built: lifecycle waits for the build to end
        internal bool assetRoot;   // EngineHost.Prefab: this hierarchy is an asset
        internal bool keepOnLoad;  // DontDestroyOnLoad

        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type tt = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(tt, true);
            transform.go = this;
            this.components.Add(transform);
            Engine.Register(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal bool IsAsset => transform.root.gameObject.assetRoot;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (transform.parentT is null || transform.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = Engine.Running(this);
            activeFlag = value;
            Engine.RunningChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// Only the given type is created here. Unity's AddComponent also adds every component
        /// named by a RequireComponent attribute on that type.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (Engine.Running(this)) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T t) list.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (Engine.FindMethod(c.GetType(), methodName) != null) { received = true; Engine.Call(c, methodName, value); }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
