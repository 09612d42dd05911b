/*
 * Idle state that raises IsEndWaiting once the ship's action interval, in seconds, has passed
 * since entry.
 */
using System;
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using System.Linq;
using UniRx;

namespace DRADELOR.Battle.AI.Ship
{
	public class BattleShipAIStateIdle : BattleShipAIState
	{
		public BattleShipAIStateIdle(AbstractBattleShipAIFSM fsm)
			: base(fsm)
		{
		}

		/// <summary>
		/// Reset on each entry. The timer sits in disposables, so leaving early cancels it.
		/// </summary>
		public bool IsEndWaiting { get; private set; }

		public override void OnStateEnter(State from, ITransition via)
		{
			base.OnStateEnter(from, via);

			IsEndWaiting = false;

			Observable.Timer(TimeSpan.FromSeconds(fsm.Unit.Status.ActionInterval))
				.Subscribe(_ =>
				{
					IsEndWaiting = true;
				})
				.AddTo(disposables);
		}
	}
}
