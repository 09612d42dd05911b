/*
 * Each state hook calls the matching callback given to the constructor and skips it when null, so
 * a state supplies only what it needs; the dead state of AbstractUnitAIFSM, for one, gives only an
 * enter callback.
 */
using System;

namespace DRADELOR.FSM {

    /// <summary>
    /// A state made of callbacks; any of them may be null.
    /// </summary>
    public class DelegateState : State {
        readonly Action<State, ITransition> onEnter;
        readonly Action onUpdate;
        readonly Action<State, ITransition> onExit;

        public DelegateState(FiniteStateMachine fsm, Action<State, ITransition> onEnter, Action onUpdate = null, Action<State, ITransition> onExit = null) : base(fsm) {
            this.onEnter = onEnter;
            this.onUpdate = onUpdate;
            this.onExit = onExit;
        }

        public override void OnStateEnter(State from, ITransition via) {
            if (onEnter != null) onEnter(from, via);
        }

        public override void OnStateUpdate() {
            if (onUpdate != null) onUpdate();
        }

        public override void OnStateExit(State to, ITransition via) {
            if (onExit != null) onExit(to, via);
        }
    }

}
