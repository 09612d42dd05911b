/*
 * Empty state that closes a move or special skill and leads back to entry.
 */
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using UniRx;

namespace DRADELOR.Battle.AI.Ship
{
	public class BattleShipAIStateExit : BattleShipAIState
	{
		public BattleShipAIStateExit(AbstractBattleShipAIFSM fsm) : base(fsm)
		{
		}
	}
}
