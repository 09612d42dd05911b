/*
 * Base for ship AI states. Each entry creates a fresh disposables set and exit disposes it, so
 * subscriptions a state makes last only while it is active.
 */
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using UniRx;
using System.Linq;

namespace DRADELOR.Battle.AI.Ship
{
	public abstract class BattleShipAIState : State
	{
		protected CompositeDisposable disposables;

		public BattleShipAIState(AbstractBattleShipAIFSM fsm)
			: base(fsm)
		{
			this.fsm = fsm;
		}
		protected AbstractBattleShipAIFSM fsm { get; private set; }


		public override void OnStateEnter(State from, ITransition via)
		{
			disposables = new CompositeDisposable();
		}

		public override void OnStateUpdate()
		{
		}

		public override void OnStateExit(State to, ITransition via)
		{
			disposables.Dispose();
		}

		public override void Dispose()
		{
			base.Dispose();
			// Null until the state is first entered.
			if (disposables != null)
			{
				disposables.Dispose();
			}
		}
	}
}
