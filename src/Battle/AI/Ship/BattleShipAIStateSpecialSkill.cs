/*
 * Runs the ship's special skill after the FSM switches here following a request. IsEnd is set when
 * the skill releases the unit, when no skill starts, or when the unit can no longer act.
 */
using System;
using UnityEngine;
using DRADELOR.FSM;
using DRADELOR.Model;
using DRADELOR.SkillSystem;
using System.Linq;
using UniRx;

namespace DRADELOR.Battle.AI.Ship
{
	public class BattleShipAIStateSpecialSkill : BattleShipAIState
	{
		public bool IsEnd { get; private set; }

		private DRADELOR.SkillSystem.Skill skill;

		public BattleShipAIStateSpecialSkill(AbstractBattleShipAIFSM fsm) : base(fsm)
		{
		}

		public override void OnStateEnter(State from, ITransition via)
		{
			base.OnStateEnter(from, via);

			IsEnd = false;

			// Single throws unless the ship has exactly one special skill in its list.
			var skillRow = fsm.Unit.Status.Status.SkillList.Single(s => s.SpecialType == SkillSpecialType.SpecialSkill);
			skill = fsm.Unit.DoSpecialSkill(skillRow.SkillID, false);

			if (skill != null)
			{
				skill.IsControllingUnit
					.Where(isControlled => isControlled == false)
					.Take(1)
					.Subscribe(_ =>
					{
						IsEnd = true;
					})
					.AddTo(disposables);
			}
			else
			{
				IsEnd = true;
			}
		}

		public override void OnStateUpdate()
		{
			base.OnStateUpdate();

			if (!fsm.Unit.Status.AbnormalState.CanAction())
			{
				IsEnd = true;
			}
		}

		public override void OnStateExit(State to, ITransition via)
		{
			base.OnStateExit(to, via);

			// AIが死亡した時点でAIのFSMは停止することとなる。
			// しかし、AI停止中に必殺技ステートの処理も停止することになる為、
			// 必殺技ステートの終了がけ処理も停止してしまう。
			// 後始末が出来ないのでここに書いた。辛い。
			if (skill != null && BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle)
			{
				// Unlike the attack state, the skill is force-stopped only while the battle is
				// still InBattle. Leaving after a win or loss does not stop it.
				skill.ForceStop();
			}
		}
	}
}
