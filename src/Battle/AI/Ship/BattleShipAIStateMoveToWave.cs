/*
 * Moves the ship into the current wave. Entry resets the ship, sets its wave-entry speed, places
 * it at the start point when needed and raises OnBeginEnterWave. Each update steps toward the end
 * point until arrival sets IsEnd, and exit raises OnEndEnterWave.
 */
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using UniRx;

namespace DRADELOR.Battle.AI.Ship
{
	public class BattleShipAIStateMoveToWave : BattleShipAIState
	{
		public bool IsEnd { get; protected set; }

		private Vector3 destination;

		public BattleShipAIStateMoveToWave(AbstractBattleShipAIFSM fsm) : base(fsm)
		{
		}

		public override void OnStateEnter(State from, ITransition via)
		{
			base.OnStateEnter(from, via);

			IsEnd = false;

			fsm.Unit.ResetForMovingWave();

			var wave = BattleManager.Instance.CurrentWave.Value;
			var friend = fsm.Unit.IsFriend;


			fsm.Unit.Status.MoveSpeed = fsm.Unit.Status.WaveEnterSpeed;

			if ((friend && wave == 1) || (!friend))
			{
				// waveの始めの位置へ
				var position = StageManager.Instance.GetBattleShipEnterBeginPosition(wave, friend);
				// Friendly ships jump to the start point only on wave 1 and move on from where
				// they stand in later waves. Enemies always jump to it.
				fsm.Unit.DoMoveToImmediate(position);
			}

			destination = StageManager.Instance.GetBattleShipEnterEndPosition(wave, friend);

			fsm.Unit.OnBeginEnterWave.OnNext(fsm.Unit);
		}

		public override void OnStateUpdate()
		{
			base.OnStateUpdate();

			if (fsm.Unit.DoMoveBySpeed(destination))
			{
				IsEnd = true;
			}
		}

		public override void OnStateExit(State to, ITransition via)
		{
			base.OnStateExit(to, via);
			fsm.Unit.OnEndEnterWave.OnNext(fsm.Unit);
		}
	}
}
