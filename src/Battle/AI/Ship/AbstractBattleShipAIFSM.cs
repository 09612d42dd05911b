/*
 * Wires the states shared by ship AIs and their transitions. Entry leads to idle. Idle, moveToWave
 * and specialSkill carry a transition that uses GetInterupptibleState to pick an interrupting
 * state. When moveToWave or specialSkill ends it goes to exit, which leads back to entry. The
 * flags entered and specialSkillRequested keep their values across states, and every subscription
 * is released in Dispose.
 */
using System;
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using UniRx;

namespace DRADELOR.Battle.AI.Ship
{
	public abstract class AbstractBattleShipAIFSM : AIFSM
	{
		protected CompositeDisposable disposables = new CompositeDisposable();

		protected BattleShipAIStateEntry entry;
		protected BattleShipAIStateMoveToWave moveToWave;
		protected BattleShipAIStateIdle idle;
		protected BattleShipAIStateDead dead;
		protected BattleShipAIStateSpecialSkill specialSkill;
		/// <summary>
		/// Win and lose use the idle state type, but as separate instances from idle.
		/// </summary>
		protected BattleShipAIStateIdle win;
		protected BattleShipAIStateIdle lose;
		protected BattleShipAIStateExit exit;

		protected bool entered; // waveに突入したか
		protected bool specialSkillRequested; // 必殺技を発動要求が来たか

		public AbstractBattleShipAIFSM(BattleShip ship)
			: base(ship)
		{
			ship.OnRequestSpecialAttack
				.Subscribe(_ =>
				{
					specialSkillRequested = true;
				})
				.AddTo(disposables);

			entry = new BattleShipAIStateEntry(this);
			moveToWave = new BattleShipAIStateMoveToWave(this);
			idle = new BattleShipAIStateIdle(this);
			dead = new BattleShipAIStateDead(this);

			win = new BattleShipAIStateIdle(this);
			lose = new BattleShipAIStateIdle(this);
			specialSkill = new BattleShipAIStateSpecialSkill(this);

			exit = new BattleShipAIStateExit(this);

			entry.SetTransition(idle);

			idle.SetTransition(GetInterupptibleState, false);

			moveToWave
				.SetTransition(GetInterupptibleState, false)
				.SetTransition(exit, () => moveToWave.IsEnd);

			specialSkill
				.SetTransition(GetInterupptibleState, false)
				.SetTransition(exit, () => specialSkill.IsEnd);

			exit.SetTransition(entry);

			BattleManager.Instance.CurrentState
				.Where(state => state == BattleManager.BattleState.ChangeToNextWave)
				.Subscribe(_ =>
				{
					// Clearing entered on a wave change lets GetInterupptibleState send the ship
					// through moveToWave again for the next wave.
					entered = false;
				})
				.AddTo(disposables);

		}

		public new BattleShip Unit { get { return (BattleShip) base.Unit; } }

		public override void StartFSM()
		{
			base.StartFSM(entry);
		}

		/// <summary>
		/// Checks in priority order: death, then battle result, then wave entry, then special
		/// skill. Null means no interruption. A dead friendly ship during Win gets dead, not win.
		/// </summary>
		protected BattleShipAIState GetInterupptibleState()
		{
			//死亡
			if (Unit.Status.IsDead.Value)
			{
				return dead;
			}

			//勝敗表示
			if ((Unit.Status.IsFriend && BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.Win)
				|| (!Unit.Status.IsFriend && BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.Lose))
			{
				// Friendly ships show win on Win and lose on Lose; enemies get the reverse, so an
				// enemy during Lose shows win.
				return win;
			}
			if ((Unit.Status.IsFriend && BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.Lose)
				|| (!Unit.Status.IsFriend && BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.Win))
			{
				return lose;
			}

			//waveへ
			if (!entered && BattleManager.BattleState.ReadyWave <= BattleManager.Instance.CurrentState.Value)
			{
				// Any state ordered at or after ReadyWave counts here, and the entered flag makes
				// this fire once per wave.
				entered = true;
				return moveToWave;
			}

			//バトル開始
			if (BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle)
			{
				BattleShipAIState state = null;

				if (specialSkillRequested)
				{
					state = specialSkill;
				}

				// The request is cleared on every InBattle check, so one request yields one
				// special skill. A request made outside InBattle stays pending until InBattle.
				specialSkillRequested = false;

				return state;
			}

			return null;
		}

		public override void Dispose()
		{
			base.Dispose();
			disposables.Dispose();
		}
	}
}
