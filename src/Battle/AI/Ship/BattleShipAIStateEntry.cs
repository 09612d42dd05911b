/*
 * Empty starting state whose only configured transition leads to idle.
 */
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using UniRx;

namespace DRADELOR.Battle.AI.Ship
{
	public class BattleShipAIStateEntry : BattleShipAIState
	{
		public BattleShipAIStateEntry(AbstractBattleShipAIFSM fsm) : base(fsm)
		{
		}
	}
}
