/*
 * Drives an enemy fleet-battle ship through idle, attack and exit states, and on start swaps its
 * skill lists using the actions in the ship's action set. First and Loop actions set the opening
 * lists at once. HP, Time and Destructed actions each subscribe to one event, fire once, and hand
 * the action to SetAction, where a higher priority wins. All subscriptions are added to
 * disposables.
 */
using System;
using System.Linq;

using UnityEngine;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;

using DRADELOR.FSM;
using DRADELOR.Model;
using DRADELOR.Master;

namespace DRADELOR.Battle.AI.Ship.Mission
{
	/// <summary>
	/// 艦隊戦（キャラクターモードのボスとかではない）艦AI
	/// </summary>
	public class EnemyBattleShipAIFSM : AbstractBattleShipAIFSM
	{
		private readonly BattleShipAIStateAttack attack;

		QuestEnemyShipAction currentAction = null;

		public EnemyBattleShipAIFSM(BattleShip ship) : base(ship)
		{
			this.attack = new BattleShipAIStateAttack(this);

			this.idle.SetTransition(this.attack, () => this.idle.IsEndWaiting);
			// Attack can fall into the state from GetInterupptibleState, and hands over to exit
			// once IsEnd is true.
			this.attack.SetTransition(GetInterupptibleState, false).SetTransition(this.exit, () => this.attack.IsEnd);
		}

		EnemyShip enemyShip => this.Unit.Status.Status as EnemyShip;

		NPCBattleShipStatus enemyStatus => this.Unit.Status as NPCBattleShipStatus;

		public override void StartFSM()
		{
			base.StartFSM();

			// An ActionSetID of 0 means no action set, so the ship keeps its own skill lists.
			if (enemyShip.ActionSetID != 0)
			{
				var actionsLookup = QuestEnemyShipAction.GetsBySetID(enemyShip.ActionSetID);

				// SingleOrDefault throws if a set holds more than one First action, or more than
				// one Loop action.
				var first = actionsLookup.SingleOrDefault(action => action.condition_type == EnemyActionConditionType.First);
				var loop = actionsLookup.SingleOrDefault(action => action.condition_type == EnemyActionConditionType.Loop);

				// When only one of the two is set, the ship's own list fills the other slot.
				if (first != null && loop != null)
				{
					this.enemyStatus.OverrideSkillList(first.attack_skill_list, loop.attack_skill_list);
				}
				else if (first != null)
				{
					this.enemyStatus.OverrideSkillList(first.attack_skill_list, enemyShip.AttackSkillListLoop);
				}
				else if (loop != null)
				{
					this.enemyStatus.OverrideSkillList(enemyShip.AttackSkillListFirst, loop.attack_skill_list);
				}

				foreach (var action in actionsLookup)
				{
					switch (action.condition_type)
					{
						case EnemyActionConditionType.HP:
							bool isHpBelowThreshold(ObscuredInt hp)
							{
								// The value is read as per mille of max HP: with MaxHp 5000 and
								// value 300, this fires once HP reaches 1500 or below.
								return (int)hp <= Mathf.RoundToInt((int)this.Unit.Status.MaxHp.Value * (action.value / 1000f));
							}

							void onHpReached(ObscuredInt hp)
							{
								SetAction(action);
							}

							this.Unit.Status.HP.Where(isHpBelowThreshold).Take(1).Subscribe(onHpReached).AddTo(disposables);
						break;
						
						case EnemyActionConditionType.Time:
							void onTimeReached(UniRx.Unit _)
							{
								SetAction(action);
							}

							// The value is a number of seconds after the current wave's timer
							// starts.
							BattleManager.Instance.CurrentBattleWave.Value.Timer.SecondsAfterOnStartAsObservable(action.value).Take(1).Subscribe(onTimeReached).AddTo(disposables);
						break;

						case EnemyActionConditionType.Destructed:
							bool isTarget(BattleCharacter unit)
							{
								return unit.Status.ID == action.value;
							}

							void onTargetDestructed(bool isDead)
							{
								SetAction(action);
							}
							
							// The value is a unit ID, and the first friend with that ID to die
							// triggers the action.
							BattleUtil.GetFriends(this.Unit).Where(isTarget).Select(target => target.Status.IsDead.Where(a => a)).Merge().Take(1).Subscribe(onTargetDestructed).AddTo(disposables);
						break;
					}
				}
			}
		}

		void SetAction(QuestEnemyShipAction action)
		{
			// Only a strictly higher priority replaces the current action, so a later trigger with
			// equal priority leaves the skills unchanged.
			if(this.currentAction == null || this.currentAction.priority < action.priority)
			{
				this.currentAction = action;
				this.enemyStatus.OverrideSkillList(action.attack_skill_list);
			}
		}
	}
}
