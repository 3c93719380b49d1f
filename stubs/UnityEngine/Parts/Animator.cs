// Stand-in for the Unity engine: Animator (parameters are stored, nothing animates). Not Unity's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string lastTrigger;  // stand-in extra: the last SetTrigger name
        // Kept outside the instance fields, which Instantiate copies shallowly, so clones never share it.
        static readonly ConditionalWeakTable<Animator, Dictionary<string, object>> table =
            new ConditionalWeakTable<Animator, Dictionary<string, object>>();

        Dictionary<string, object> Params => table.GetOrCreateValue(this);

        public void SetTrigger(string name) { lastTrigger = name; }
        public void SetBool(string name, bool value) { Params[name] = value; }
        public void SetFloat(string name, float value) { Params[name] = value; }
        public void SetInteger(string name, int value) { Params[name] = value; }
        public bool GetBool(string name) => Params.TryGetValue(name, out object v) && v is bool b && b;
        public float GetFloat(string name) => Params.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public int GetInteger(string name) => Params.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void Play(string stateName) { }
    }
}
