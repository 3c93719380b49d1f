// Stand-in for the Unity engine: Component, the base of everything attached to a GameObject. Not Unity's code.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, enabledCalled, started;
        internal System.Func<Component, object, object>[] hooks; // Start, Update, LateUpdate

        /// <summary>
        /// After the component is destroyed, these still return its old GameObject and transform,
        /// where Unity throws MissingReferenceException.
        /// </summary>
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        internal virtual bool IsOn => true;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName, null);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }
}
