// Stand-in for the Unity engine: Animator (the last trigger is recorded, nothing animates). Not Unity's code.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string lastTrigger;  // stand-in extra: the last SetTrigger name

        public void SetTrigger(string name) { lastTrigger = name; }
    }
}
