using System;
using System.Collections.Generic;

namespace DRADELOR.FSM {

    /// <summary>
    /// A state of one machine. Its transitions are checked in the order they were set; a selector
    /// that returns null, or this state when re-entry is not allowed, means stay.
    /// </summary>
    public abstract class State : IDisposable {
        readonly List<KeyValuePair<ITransition, bool>> transitions = new List<KeyValuePair<ITransition, bool>>();

        protected State(FiniteStateMachine fsm) {
            fsm.Add(this);
        }

        public virtual void OnStateEnter(State from, ITransition via) { }

        public virtual void OnStateUpdate() { }

        public virtual void OnStateExit(State to, ITransition via) { }

        /// <summary>Always goes to next.</summary>
        public State SetTransition(State next) {
            return SetTransition(() => next, true);
        }

        /// <summary>Goes to next when condition holds.</summary>
        public State SetTransition(State next, Func<bool> condition) {
            return SetTransition(() => condition() ? next : null, true);
        }

        /// <summary>Goes to the state the selector returns; reenter lets it enter this state again.</summary>
        public State SetTransition(Func<State> selector, bool reenter) {
            transitions.Add(new KeyValuePair<ITransition, bool>(new Transition(selector), reenter));
            return this;
        }

        public State SetTransition(Func<State> selector) {
            return SetTransition(selector, false);
        }

        internal State NextState(out ITransition via) {
            foreach (var t in transitions) {
                var next = t.Key.GetNextState();
                if (next != null && (next != this || t.Value)) {
                    via = t.Key;
                    return next;
                }
            }
            via = null;
            return null;
        }

        internal void DisposeTransitions() {
            foreach (var t in transitions) t.Key.Dispose();
        }

        public virtual void Dispose() {
            DisposeTransitions();
            transitions.Clear();
        }

        class Transition : ITransition {
            readonly Func<State> selector;

            public Transition(Func<State> selector) {
                this.selector = selector;
            }

            public State GetNextState() {
                return selector();
            }

            public void Dispose() { }
        }
    }

}
