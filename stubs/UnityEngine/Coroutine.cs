// Stand-in for the game engine's coroutines and yield instructions, stepped once a frame by EngineLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly System.Func<bool> predicate;
        public WaitUntil(System.Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly System.Func<bool> predicate;
        public WaitWhile(System.Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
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
                case CustomYieldInstruction cy: return cy.keepWaiting;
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
                    case CustomYieldInstruction cy: if (cy.keepWaiting) { waitingOn = cy; return; } continue;
                    case IEnumerator e: stack.Push(e); continue;
                    default: return;
                }
            }
            Finish();
        }
        void Finish() { done = true; owner.coroutines.Remove(this); }
    }
}
