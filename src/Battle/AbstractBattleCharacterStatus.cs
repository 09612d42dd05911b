/*
 * Holds one battle character's live combat state: current HP, stats adjusted by stage, bonus and
 * buffs, and flags for death and active buffs or debuffs. Each stat is a reactive stream that
 * combines the character's own value with the buff list for that parameter, so adding or ending a
 * buff recalculates the stat at once. HP is kept in a private writable property and changed only
 * by heal, damage, buff and debug methods. A subclass supplies the special-skill action and the
 * order of normal skills. Dispose tears all the streams down, after which the object must not be
 * used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;
using DRADELOR.Model;
using DRADELOR.SkillSystem;

namespace DRADELOR.Battle
{
	public abstract class AbstractBattleCharacterStatus : IDisposable, IAutomaticSpecialSkillUsable
	{
		/// <summary>
		/// The only writable HP; the public HP, IsDead and heal and damage results all come from
		/// it.
		/// </summary>
		protected ReactiveProperty<ObscuredInt> hp;
		/// <summary>
		/// Has one collection for every CharacterParam value, filled in the constructor, so
		/// indexing by any parameter never misses.
		/// </summary>
		protected Dictionary<CharacterParam, ReactiveCollection<Buff>> buffs;

		/// <summary>
		/// Holds the subscriptions that remove buffs when they end, so those subscriptions stop on
		/// Dispose.
		/// </summary>
		CompositeDisposable disposables = new CompositeDisposable();

		public Character Status
		{
			get;
			private set;
		}

		public Dictionary<CharacterParam, ReadOnlyReactiveProperty<bool>> IsBuff
		{
			get;
			private set;
		}
		public Dictionary<CharacterParam, ReadOnlyReactiveProperty<bool>> IsDebuff
		{
			get;
			private set;
		}

		public int ID
		{
			get { return Status.ID; }
		}
		public bool IsFriend
		{
			get;
			private set;
		}
		public bool AutomaticSpecialSkillUsable
		{
			// Friends always qualify; an enemy qualifies only if its Status implements the
			// interface and reports true.
			get { return IsFriend || ((Status as IAutomaticSpecialSkillUsable)?.AutomaticSpecialSkillUsable ?? false); }
		}

		// 行動間隔を返す（小さいほど攻撃間隔が短くなる）
		public float ActionInterval
		{
			// 実行時に値が変わる可能性が有るのでプロパティで実装する
			get { return 1.5f / (1 + (int)Speed.Value / 350f); }
		}

		/// <summary>
		/// These three come from shared battle constants; MoveSpeed is the only movement value set
		/// per instance.
		/// </summary>
		public float WaveEnterSpeed
		{
			get { return BattleConstants.WaveEnterSpeed; }
		}
		public float VernierSpeed
		{
			get { return BattleConstants.VernierSpeed; }
		}
		public float DefaultSpeed
		{
			get { return BattleConstants.DefaultSpeed; }
		}
		public float KnockBackSpeed
		{
			get { return BattleConstants.KnockBackSpeed; }
		}
		public float MoveSpeed
		{
			get;
			set;
		}

		public SpecialStateController AbnormalState
		{
			get;
			private set;
		}

		public ReadOnlyReactiveProperty<bool> IsDead
		{
			get;
			private set;
		}

		// 現在HP
		public ReadOnlyReactiveProperty<ObscuredInt> HP
		{
			get;
			private set;
		}
		// 最大HP
		public ReadOnlyReactiveProperty<ObscuredInt> MaxHp
		{
			get;
			private set;
		}
		// 素早さ
		public ReadOnlyReactiveProperty<ObscuredInt> Speed
		{
			get;
			private set;
		}
		// 物理攻撃力
		public ReadOnlyReactiveProperty<ObscuredInt> AttackBullet
		{
			get;
			private set;
		}
		// 魔法攻撃力
		public ReadOnlyReactiveProperty<ObscuredInt> AttackBeam
		{
			get;
			private set;
		}
		// 物理防御力
		public ReadOnlyReactiveProperty<ObscuredInt> DefenseBullet
		{
			get;
			private set;
		}
		// 魔法防御力
		public ReadOnlyReactiveProperty<ObscuredInt> DefenesBeam
		{
			get;
			private set;
		}
		// 急所発生率
		public ReadOnlyReactiveProperty<ObscuredInt> Critical
		{
			get;
			private set;
		}
		// 急所ダメージ
		public ReadOnlyReactiveProperty<ObscuredInt> CriticalDamage
		{
			get;
			private set;
		}
		// 命中率
		public ReadOnlyReactiveProperty<ObscuredInt> Hit
		{
			get;
			private set;
		}
		// 回避率
		public ReadOnlyReactiveProperty<ObscuredInt> Dodge
		{
			get;
			private set;
		}


		protected AbstractBattleCharacterStatus(Character status, bool isFriend)
		{
			Status = status;
			IsFriend = isFriend;
			AbnormalState = new SpecialStateController();

			buffs = Enum.GetValues(typeof(CharacterParam)).Cast<CharacterParam>().ToDictionary(p => p, p => new ReactiveCollection<Buff>());
			// An Add buff of zero or more counts as a buff, and so does a Multiply buff of 1000 or
			// more, meaning x1.0 or higher. The flag stays false until the list's count first
			// changes.
			IsBuff = buffs.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.ObserveCountChanged().Select(_ => kvp.Value.Any(buff => buff.operation == BuffOperation.Add ? 0 <= buff.value : 1000 <= buff.value)).ToReadOnlyReactiveProperty(false));
			// This is the complement of IsBuff: a negative Add buff, or a Multiply buff below
			// 1000, marks a debuff.
			IsDebuff = buffs.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.ObserveCountChanged().Select(_ => kvp.Value.Any(buff => buff.operation == BuffOperation.Add ? buff.value < 0 : buff.value < 1000)).ToReadOnlyReactiveProperty(false));

			// Adapts CalculateBuffEffect to the ObscuredInt signature that CombineLatest needs,
			// relying on ObscuredInt's implicit int conversions.
			Func<ObscuredInt, ReactiveCollection<Buff>, ObscuredInt> calculateBuffEffect = (baseValue, buffList) => CalculateBuffEffect(baseValue, buffList);

			// Stage environment and bonus series are read once here, so the effected stats keep
			// these values for the object's life. BattleManager.Instance must exist before
			// construction.
			var stageEnvironmentType = BattleManager.Instance.StageType.GetStageEnvironmentType();
			var bonusSeriesID = BattleManager.Instance.BonusSeriesID;

			// The value emitted by the character's stat is ignored, and the effected getter is
			// called again instead. ObserveCountChanged(true) emits the current count at once, so
			// CombineLatest has a buff list and produces a value immediately.
			MaxHp = status.MaxHp.Select(value => (ObscuredInt)status.GetEffectedMaxHp(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.MaxHP].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.MaxHP]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			Speed = status.Speed.Select(value => (ObscuredInt)status.GetEffectedSpeed(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.Speed].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.Speed]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			AttackBullet = status.AttackBullet.Select(value => (ObscuredInt)status.GetEffectedAttackBullet(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.AttackBullet].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.AttackBullet]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			AttackBeam = status.AttackBeam.Select(value => (ObscuredInt)status.GetEffectedAttackBeam(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.AttackBeam].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.AttackBeam]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			DefenseBullet = status.DefenseBullet.Select(value => (ObscuredInt)status.GetEffectedDefenseBullet(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.DefenseBullet].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.DefenseBullet]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			DefenesBeam = status.DefenseBeam.Select(value => (ObscuredInt)status.GetEffectedDefenseBeam(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.DefenseBeam].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.DefenseBeam]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			Critical = status.Critical.Select(value => (ObscuredInt)status.GetEffectedCritical(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.Critical].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.Critical]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			CriticalDamage = status.CriticalDamage.Select(value => (ObscuredInt)status.GetEffectedCriticalDamage(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.CriticalDamage].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.CriticalDamage]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			Hit = status.Hit.Select(value => (ObscuredInt)status.GetEffectedHit(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.Hit].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.Hit]), calculateBuffEffect).ToReadOnlyReactiveProperty();
			Dodge = status.Dodge.Select(value => (ObscuredInt)status.GetEffectedDodge(stageEnvironmentType, bonusSeriesID)).CombineLatest(buffs[CharacterParam.Dodge].ObserveCountChanged(true).Select(_ => buffs[CharacterParam.Dodge]), calculateBuffEffect).ToReadOnlyReactiveProperty();

			// A new character starts at full HP, using the buffed maximum already computed.
			hp = new ReactiveProperty<ObscuredInt>(MaxHp.Value);
			HP = hp.ToReadOnlyReactiveProperty();
			IsDead = hp.Select(value => (int)value == 0).ToReadOnlyReactiveProperty(false);
		}


		// バトルキャラクター初期化
		public virtual void OnInstall(BattleCharacter character)
		{
		}

		public void OnUpdate()
		{
			AbnormalState.OnUpdate();
		}

		public bool ApplyHeal(BattleCharacter user, int value)
		{
			// Worked example: HP 80, max 100, heal 50 gives 100. It always reports success.
			hp.Value = Mathf.Clamp((int)HP.Value + value, 0, (int)MaxHp.Value);

			return true;
		}
		public virtual bool ApplyDamage(BattleCharacter attacker, int damage)
		{
			// Negative damage heals, up to the maximum. Example: HP 30 and 50 damage gives 0, so
			// this returns true.
			hp.Value = Mathf.Clamp((int)HP.Value - damage, 0, (int)MaxHp.Value);

			return IsDead.Value;
		}

		public void ApplyBuff(Buff buff)
		{
			buffs[buff.param].Add(buff);

			if (buff.param == CharacterParam.MaxHP)
			{
				// Adding to the MaxHP list has already pushed the new maximum through MaxHp, so
				// this refills HP to the buffed maximum.
				hp.Value = MaxHp.Value;
			}

			// The buff removes itself from its list when its Begin stream emits; a MaxHP buff's end
			// keeps current HP within the new maximum. The subscription lives in disposables, so it
			// ends on Dispose.
			buff.Begin().Subscribe(_ =>
			{
				buffs[buff.param].Remove(buff);
				if (buff.param == CharacterParam.MaxHP)
				{
					// Ending a MaxHP buff lowers the maximum; HP is cut down only if it now
					// exceeds that maximum.
					hp.Value = Mathf.Min((int)HP.Value, (int)MaxHp.Value);
				}
			}).AddTo(disposables);
		}

		public void ResetBuff()
		{
			foreach (var kvp in buffs)
			{
				// Nothing here removes items. The loop ends only because End makes the ApplyBuff
				// subscription remove the buff from its list.
				while(0 < kvp.Value.Count)
				{
					var buff = kvp.Value[kvp.Value.Count - 1];
					buff.End();
				}
			}
		}

		public void ResetBuffWithoutMaxHP()
		{
			foreach (var kvp in buffs)
			{
				// MaxHP buffs survive this reset, so the raised maximum and current HP stay as
				// they are.
				if (kvp.Key == CharacterParam.MaxHP){
					continue;
				}

				while(0 < kvp.Value.Count)
				{
					var buff = kvp.Value[kvp.Value.Count - 1];
					buff.End();
				}
			}
		}

		int CalculateBuffEffect(int baseValue, IEnumerable<Buff> buffList)
		{
			var add = buffList.Where(buff => buff.operation == BuffOperation.Add).Sum(buff => buff.value);
			// Multiply values are in thousandths, where 1000 means x1.0. Example: base 200, Add
			// +50 and Multiply 1500 gives 250 x 1.5 = 375. An empty list returns the base, and
			// negative results are floored at 0.
			var mul = buffList.Where(buff => buff.operation == BuffOperation.Multiply).Aggregate(1f, (result, buff) => result * (buff.value / 1000f));
			return Mathf.Max(0, Mathf.RoundToInt((baseValue + add) * mul));
		}

		public virtual bool CanUseSpecialSkill(bool ignoreCharge)
		{
			// Checks run cheapest first: the character must be alive, able to act and not blocked
			// by an abnormal state.
			if((int)hp.Value <= 0)
			{
				return false;
			}

			if(!AbnormalState.CanAction())
			{
				return false;
			}

			if(!AbnormalState.CanUseSpecialSkill())
			{
				return false;
			}

			// SingleOrDefault needs at most one skill of the special type; having none makes this
			// return false.
			var specialSkill = Status.CharacterSkillList.SingleOrDefault(s => s.SpecialType == SkillSpecialType.SpecialSkill);

			if(specialSkill == null)
			{
				return false;
			}

			return true;
		}
		public abstract bool UseSpecialSkill(bool ignoreCharge);

		/// <summary>
		/// Created lazily by GetNextSkill and set back to null by ResetSkillLoop, so the sequence
		/// then restarts from its beginning.
		/// </summary>
		IEnumerator<int> skillEnumerator;

		// 使用するスキルを順に返す 1 or 2 or 0
		public int GetNextSkill()
		{
			if(skillEnumerator == null)
			{
				skillEnumerator = GetSkillEnumerator();
			}

			// The MoveNext result is ignored, so subclass enumerators are expected never to
			// finish.
			skillEnumerator.MoveNext();

			return skillEnumerator.Current;
		}
		public void ResetSkillLoop()
		{
			skillEnumerator = null;
		}

		// サブクラスで実装する
		// 使用するスキルを順に返す 1 or 2 or 0
		protected virtual IEnumerator<int> GetSkillEnumerator()
		{
			while(true)
			{
				// With no override, every call to GetNextSkill returns 0.
				yield return 0;
			}
		}

		public void DebugDestroyImmediate()
		{
			// Only acts during a battle and on a living character; setting HP to 0 makes IsDead
			// true through its stream.
			if(BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle && !IsDead.Value)
			{
				hp.Value = 0;
			}
		}

		// バトルキャラクター破棄
		public virtual void Dispose()
		{
			// Derived read-only streams are disposed before the hp source they observe.
			IsDead.Dispose();
			HP.Dispose();
			MaxHp.Dispose();
			Speed.Dispose();
			AttackBullet.Dispose();
			AttackBeam.Dispose();
			DefenseBullet.Dispose();
			DefenesBeam.Dispose();
			Critical.Dispose();
			CriticalDamage.Dispose();
			Hit.Dispose();
			Dodge.Dispose();
			hp.Dispose();

			AbnormalState.Dispose();

			foreach(var kvp in buffs)
			{
				// Disposing each collection completes its count streams, which drive the stats and
				// flags built on them.
				kvp.Value.Dispose();
				kvp.Value.Clear();
			}
			buffs.Clear();

			// This stops the pending buff-removal subscriptions, so buffs still in effect no
			// longer end through this object.
			disposables.Dispose();

			foreach (var kvp in IsBuff)
			{
				kvp.Value.Dispose();
			}
			IsBuff.Clear();

			foreach (var kvp in IsDebuff)
			{
				kvp.Value.Dispose();
			}
			IsDebuff.Clear();
		}
	}
}
