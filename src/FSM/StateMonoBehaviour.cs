using System.Collections.Generic;
using UnityEngine;

namespace DRADELOR.FSM {

    /// <summary>
    /// A screen that is a state: its object is shown while the state is current and hidden
    /// otherwise. AsState gives one state per machine, so transitions set on one call apply to the
    /// state another call starts.
    /// </summary>
    public abstract class StateMonoBehaviour : MonoBehaviour {
        readonly Dictionary<FiniteStateMachine, State> states = new Dictionary<FiniteStateMachine, State>();

        /// <summary>True during the first entry, until OnBehaviourStateEnter returns.</summary>
        protected bool isFirstActivation { get; private set; } = true;

        /// <summary>Hidden until its state is entered.</summary>
        protected virtual void Awake() {
            gameObject.SetActive(false);
        }

        public State AsState(FiniteStateMachine fsm) {
            State state;
            if (!states.TryGetValue(fsm, out state)) states[fsm] = state = new BehaviourState(fsm, this);
            return state;
        }

        protected virtual void OnBehaviourStateEnter(State from, ITransition via) { }

        protected virtual void OnBehaviourStateExit(State to, ITransition via) { }

        class BehaviourState : State {
            readonly StateMonoBehaviour owner;

            public BehaviourState(FiniteStateMachine fsm, StateMonoBehaviour owner) : base(fsm) {
                this.owner = owner;
            }

            public override void OnStateEnter(State from, ITransition via) {
                owner.gameObject.SetActive(true);
                owner.OnBehaviourStateEnter(from, via);
                owner.isFirstActivation = false;
            }

            public override void OnStateExit(State to, ITransition via) {
                owner.OnBehaviourStateExit(to, via);
                if (owner) owner.gameObject.SetActive(false);
            }
        }
    }

}
