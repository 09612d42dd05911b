/*
 * Entering this state makes the ship carry out its death; GetInterupptibleState picks it before
 * anything else.
 */
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using UniRx;

namespace DRADELOR.Battle.AI.Ship
{
	public class BattleShipAIStateDead : BattleShipAIState
	{
		public BattleShipAIStateDead(AbstractBattleShipAIFSM fsm) : base(fsm)
		{
		}

		public override void OnStateEnter(State from, ITransition via)
		{
			base.OnStateEnter(from, via);

			fsm.Unit.DoDie();
		}
	}
}
