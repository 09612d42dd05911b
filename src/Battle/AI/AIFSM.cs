/*
 * Base for AI state machines bound to one battle character and started through StartFSM.
 */
using UnityEngine;
using DRADELOR.FSM;
using UniRx;

namespace DRADELOR.Battle.AI
{
	public abstract class AIFSM : FiniteStateMachine
	{
		public BattleCharacter Unit { get; private set; }

		public abstract void StartFSM();

		protected AIFSM(BattleCharacter unit)
		{
			this.Unit = unit;
		}
	}
}
