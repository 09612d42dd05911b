// Stand-in for the game engine's coroutines and yield instructions, stepped once a frame by EngineLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool Runs(IEnumerator routine) => stack.Contains(routine);

        bool Waiting()
        {
            switch (waitingOn)
            {
                case null: return false;
                case float _: return Time.time < resumeAt;
                case Coroutine c: return !c.done;
                default: return false;
            }
        }

        /// <summary>Runs the routine until its next yield; called when started and once a frame.</summary>
        internal void Step()
        {
            if (done || Waiting()) return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                if (!owner || !owner.gameObject.activeInHierarchy) { Finish(); return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); Finish(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: resumeAt = Time.time + w.seconds; waitingOn = resumeAt; return;
                    case Coroutine c: waitingOn = c; return;
                    case IEnumerator e: stack.Push(e); continue;
                    // Any other yield, such as WaitForEndOfFrame or an AsyncOperation, resumes at
                    // the next frame's step; Unity resumes the first later in the same frame and
                    // waits for the second to finish.
                    default: return;
                }
            }
            Finish();
        }
        void Finish() { done = true; owner.coroutines.Remove(this); }
    }
}
