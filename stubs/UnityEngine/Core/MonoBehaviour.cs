// Stand-in for the Unity engine: MonoBehaviour and its coroutine API. Not Unity's code.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null || m.GetParameters().Length != 0)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutine.Start(this, m.Invoke(this, null) as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName) => Coroutine.Stop(c => c.owner == this && c.method == methodName);
        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(c => c.owner == this && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Coroutine.Stop(c => c == routine);
    }
}
