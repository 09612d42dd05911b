using System;
using System.Collections.Generic;

namespace DRADELOR.FSM {

    /// <summary>
    /// Runs one state at a time. UpdateState updates the current state, then takes the first
    /// transition of that state (in the order they were set) that names a next state.
    /// </summary>
    public class FiniteStateMachine : IDisposable {
        readonly List<State> states = new List<State>();
        State current;

        internal void Add(State state) {
            states.Add(state);
        }

        public void StartFSM(State start) {
            current = start;
            start.OnStateEnter(null, null);
        }

        /// <summary>Does nothing before StartFSM.</summary>
        public void UpdateState() {
            if (current == null) return;
            var from = current;
            from.OnStateUpdate();
            ITransition via;
            var next = from.NextState(out via);
            // A state entered during the update (a nested change) wins over this check.
            if (next == null || current != from) return;
            from.OnStateExit(next, via);
            from.DisposeTransitions();
            current = next;
            next.OnStateEnter(from, via);
        }

        public virtual void Dispose() {
            foreach (var state in states) state.Dispose();
            states.Clear();
            current = null;
        }
    }

}
