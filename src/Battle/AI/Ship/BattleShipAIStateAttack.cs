/*
 * Performs one attack. On entry it announces the attack, then either attacks at once or waits
 * while the battle manager asks for a stay. IsEnd is set when the skill stops controlling the
 * unit, when no skill runs, or when the unit can no longer act.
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
	public class BattleShipAIStateAttack : BattleShipAIState
	{
		public bool IsEnd { get; protected set; }

		private Skill skill;

		/// <summary>
		/// True while the attack is deferred; OnStateUpdate runs it once IsNeedStayBeforeAttack
		/// clears.
		/// </summary>
		private bool staying;

		public BattleShipAIStateAttack(AbstractBattleShipAIFSM fsm) : base(fsm)
		{
		}

		public override void OnStateEnter(State from, ITransition via)
		{
			base.OnStateEnter(from, via);

			IsEnd = false;

			staying = false;

			fsm.Unit.OnBeforeAttack.OnNext(fsm.Unit);

			if (BattleManager.Instance.IsNeedStayBeforeAttack)
			{
				staying = true;
			}
			else
			{
				DoAttack();
			}
		}

		void DoAttack()
		{
			var skill_id = fsm.Unit.Status.GetNextSkill();
			// A skill id of 0 means nothing to use, so the state ends at once.
			if (skill_id == 0)
			{
				IsEnd = true;
				return;
			}
			// Single throws unless the chosen id appears exactly once in the skill list.
			var skillRow = fsm.Unit.Status.Status.SkillList.Single(s => s.SkillID == skill_id);

			if (skillRow.SpecialType == SkillSpecialType.SpecialSkill)
			{
				//必殺技
				skill = fsm.Unit.DoSpecialSkill(skill_id, true);
			}
			else
			{
				fsm.Unit.RequestAttack(skill_id, out skill);
			}


			if (skill != null)
			{
				// Only the first release of control sets IsEnd. The subscription sits in
				// disposables, so it ends with the state.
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
			else
			{
				if (staying)
				{
					if (!BattleManager.Instance.IsNeedStayBeforeAttack)
					{
						DoAttack();

						staying = false;
					}
				}
			}
		}

		public override void OnStateExit(State to, ITransition via)
		{
			base.OnStateExit(to, via);

			// AIが死亡した時点でAIのFSMは停止することとなる。
			// しかし、AI停止中に攻撃ステートの処理も停止することになる為、
			// 攻撃ステートの終了がけ処理も停止してしまう。
			// 後始末が出来ないのでここに書いた。辛い。
			if (skill != null)
			{
				skill.ForceStop();
			}
		}
	}
}
