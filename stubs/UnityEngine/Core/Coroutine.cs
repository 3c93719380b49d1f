// Stand-in for the Unity engine: coroutines and the yield instructions they wait on. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        internal AsyncOperation() { }
        public bool isDone { get; internal set; }
        public float progress { get; internal set; } = 0.9f;
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal bool done;
        int resumeFrame;
        double resumeTime;
        Coroutine waitCo;
        AsyncOperation waitOp;

        Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner; this.routine = routine; this.method = method;
        }

        // As in Unity, the routine runs at once up to its first yield.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, method);
            all.Add(c);
            c.Advance();
            return c;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in all) if (which(c)) c.done = true;
        }

        void Advance()
        {
            waitCo = null; waitOp = null; resumeTime = 0;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.LogException(e); more = false; }
            if (!more) { done = true; return; }
            resumeFrame = Time.frameCount + 1;
            // A yielded value this switch does not name, null included, resumes on the next frame.
            // A WaitForEndOfFrame, if yielded, therefore waits a whole frame here, while Unity
            // resumes it at the end of the same frame.
            switch (routine.Current)
            {
                case WaitForSeconds w: resumeTime = Time.timeExact + w.seconds; break;
                case Coroutine c: waitCo = c; break;
                case AsyncOperation op: waitOp = op; break;
                case IEnumerator nested: waitCo = Start(owner, nested, null); break;
            }
        }

        bool Ready => Time.frameCount >= resumeFrame && Time.timeExact >= resumeTime - 1e-5
            && (waitCo == null || waitCo.done) && (waitOp == null || waitOp.isDone);

        // Once a frame, after Update. A deactivated or destroyed owner ends its routines.
        internal static void StepAll()
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.Ready) c.Advance();
            }
            all.RemoveAll(c => c.done);
        }
    }
}
