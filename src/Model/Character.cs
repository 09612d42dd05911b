/*
 * Abstract base for a unit or ship character. It keeps level, max level, rarity and plan count as
 * reactive values fed by Update, and leaves name, skills, suitability and the combat stats to
 * derived types. Static Calc*Base helpers turn master data, growth values and a level into base
 * stats, and CalcBaseTotalPower and CalcSkillTotalPower fold stats and skill levels into a power
 * score. GetEffected* methods are virtual hooks that return the plain stat values here. Dispose
 * calls every reactive property, so derived types must assign TotalPower and all protected-set
 * stats before it runs.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DRADELOR.DTO;
using UniRx;
using UnityEngine;

namespace DRADELOR.Model
{
    public abstract class Character : IDisposable
    {
        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract string Description2 { get; }

        public abstract int SeriesID { get; }

        public abstract int PilotID { get; }

        public abstract IEnumerable<IPassiveSkill> PassiveSkillList { get; }

        public abstract ReadOnlyReactiveProperty<int> TotalPower { get; }

        public abstract EnvironmentalSuitability SuitableSpace { get; }

        public abstract EnvironmentalSuitability SuitableLand { get; }

        public abstract EnvironmentalSuitability SuitableWater { get; }

        public abstract IEnumerable<CharacterSkill> CharacterSkillList { get;}

        public abstract bool CanUnlock();

        /// <summary>
        /// Writable backing values; derived types and Update set them, while outside readers only
        /// see the read-only views built in the constructor.
        /// </summary>
        protected ReactiveProperty<ObscuredInt> lv = new ReactiveProperty<ObscuredInt>();
        protected ReactiveProperty<int> maxLv = new ReactiveProperty<int>();
        protected ReactiveProperty<ObscuredInt> rarity = new ReactiveProperty<ObscuredInt>();
        protected ReactiveProperty<int> planCnt = new ReactiveProperty<int>(); 

        /// <summary>
        /// Only the ID is taken from the character here; lv, maxLv, rarity and planCnt stay at
        /// defaults until Update runs. Each read-only view follows its backing property, so later
        /// writes reach subscribers.
        /// </summary>
        protected Character(ICharacter character)
        {
            ID = character.ID;
            Lv = lv.ToReadOnlyReactiveProperty();
            MaxLv = maxLv.ToReadOnlyReactiveProperty();
            Rarity = rarity.ToReadOnlyReactiveProperty();
            PlanCnt = planCnt.ToReadOnlyReactiveProperty();
        }

        public int ID { get; private set; }

        /// <summary>
        /// Each of these three pilot properties looks the pilot up in master data again on every
        /// read, using the derived type's PilotID.
        /// </summary>
        public string PilotName { get { return Master.Pilot.Get(PilotID).name; } }

        public int PilotSex { get { return Master.Pilot.Get(PilotID).sex; } }

        public int PilotSeriesID { get { return Master.Pilot.Get(PilotID).series_id; } }

        public ReadOnlyReactiveProperty<ObscuredInt> Lv { get; private set; }

        public ReadOnlyReactiveProperty<int> MaxLv { get; private set; }

        public ReadOnlyReactiveProperty<ObscuredInt> Rarity { get; private set; }

        public ReadOnlyReactiveProperty<int> PlanCnt { get; private set; }

        public ReadOnlyReactiveProperty<ObscuredInt> MaxHp { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> Speed { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> AttackBullet { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> AttackBeam { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> DefenseBullet { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> DefenseBeam { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> Critical { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> CriticalDamage { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> Hit { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> Dodge { get; protected set; }

        public ReadOnlyReactiveProperty<ObscuredInt> RecoveryEnergy { get; protected set; }

        /// <summary>
        /// Pushes the server values into the backing properties; a ReactiveProperty notifies
        /// subscribers only when its value actually changes.
        /// </summary>
        public void Update<T>(T character) where T : ICharacter
        {
            lv.Value = character.lv;
            maxLv.Value = character.max_lv;
            rarity.Value = character.rarity;
            planCnt.Value = character.plan_cnt;
        }

        /// <summary>
        /// Maps the stage environment to a suitability multiplier; Default and any unlisted value
        /// give 1, leaving the stat unchanged.
        /// </summary>
        public float GetSuitableRate(StageEnvironmentType environment)
        {
            switch (environment)
            {
                case StageEnvironmentType.Ground:
                    return SuitableLand.GetRate();
                case StageEnvironmentType.Space:
                    return SuitableSpace.GetRate();
                case StageEnvironmentType.Underwater:
                    return SuitableWater.GetRate();
                case StageEnvironmentType.Default:
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Unlike GetSuitableRate, this falls back to land suitability for Default and unlisted
        /// environments rather than to a neutral value.
        /// </summary>
        protected EnvironmentalSuitability GetSuitability(StageEnvironmentType environment)
        {
            switch (environment)
            {
                case StageEnvironmentType.Ground:
                    return SuitableLand;
                case StageEnvironmentType.Space:
                    return SuitableSpace;
                case StageEnvironmentType.Underwater:
                    return SuitableWater;
                case StageEnvironmentType.Default:
                default:
                    return SuitableLand;
            }
        }

        /// <summary>
        /// These base versions ignore environment and series_id and return the current stat;
        /// derived types override them to apply modifiers. RecoveryEnergy has no such hook.
        /// </summary>
        public virtual int GetEffectedTotalPower(StageEnvironmentType environment, int[] series_id)
        {
            return TotalPower.Value;
        }

        public virtual int GetEffectedMaxHp(StageEnvironmentType environment, int[] series_id)
        {
            return MaxHp.Value;
        }

        public virtual int GetEffectedSpeed(StageEnvironmentType environment, int[] series_id)
        {
            return Speed.Value;
        }

        public virtual int GetEffectedAttackBullet(StageEnvironmentType environment, int[] series_id)
        {
            return AttackBullet.Value;
        }

        public virtual int GetEffectedAttackBeam(StageEnvironmentType environment, int[] series_id)
        {
            return AttackBeam.Value;
        }

        public virtual int GetEffectedDefenseBullet(StageEnvironmentType environment, int[] series_id)
        {
            return DefenseBullet.Value;
        }

        public virtual int GetEffectedDefenseBeam(StageEnvironmentType environment, int[] series_id)
        {
            return DefenseBeam.Value;
        }

        public virtual int GetEffectedCritical(StageEnvironmentType environment, int[] series_id)
        {
            return Critical.Value;
        }

        public virtual int GetEffectedCriticalDamage(StageEnvironmentType environment, int[] series_id)
        {
            return CriticalDamage.Value;
        }

        public virtual int GetEffectedHit(StageEnvironmentType environment, int[] series_id)
        {
            return Hit.Value;
        }

        public virtual int GetEffectedDodge(StageEnvironmentType environment, int[] series_id)
        {
            return Dodge.Value;
        }

        /// <summary>
        /// Every Calc*Base helper has the same shape. g is a growth value scaled by 0.001, and the
        /// level 1 value is stat*g. Each level above 1 adds stat*g times the per-level increment
        /// scaled by 0.001. HP combines the offense and defense growths through Util.Average.
        /// </summary>
        protected static float CalcMaxHPBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = Util.Average(new[] { growth.offense, growth.defense })*0.001f;
            return character.hp*g + character.hp*g*(lv - 1)*(statusIncrement.hp*0.001f);
        }

        /// <summary>
        /// Example: speed 100, growth.speed 1000, statusIncrement.speed 50 and lv 11 give g = 1.0,
        /// then 100 + 100*1.0*10*0.05 = 150.
        /// </summary>
        protected static float CalcSpeedBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.speed*0.001f;
            return character.speed* g + character.speed*g*(lv - 1)*(statusIncrement.speed*0.001f);
        }

        protected static float CalcAttackBulletBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.offense*0.001f;
            return character.attack_bullet * g + character.attack_bullet * g * (lv - 1) *(statusIncrement.attack_bullet*0.001f);
        }

        protected static float CalcAttackBeamBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.offense*0.001f;
            return character.attack_beam * g + character.attack_beam * g * (lv - 1)*(statusIncrement.attack_beam*0.001f);
        }

        protected static float CalcDefenseBulletBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.defense*0.001f;
            return character.defense_bullet * g + character.defense_bullet * g*(lv - 1)*(statusIncrement.defense_bullet*0.001f);
        }

        protected static float CalcDefenseBeamBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.defense*0.001f;
            return character.defense_beam * g + character.defense_beam * g*(lv - 1)*(statusIncrement.defense_beam*0.001f);
        }

        /// <summary>
        /// Critical combines offense and speed growth. The other stats use a single growth: offense
        /// for attack and critical damage, defense for defense and dodge, speed for speed and hit.
        /// </summary>
        protected static float CalcCriticalBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = Util.Average(new[] { growth.offense, growth.speed })*0.001f;
            return character.critical * g + character.critical * g*(lv - 1)*(statusIncrement.critical*0.001f);
        }

        protected static float CalcCriticalDamageBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.offense*0.001f;
            return character.critical_damage* g + character.critical_damage*g*(lv - 1)*(statusIncrement.critical_damage*0.001f);
        }

        protected static float CalcHitBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.speed*0.001f;
            return character.hit * g + character.hit * g*(lv - 1)*(statusIncrement.hit*0.001f);
        }

        protected static float CalcDodgeBase(Master.Character character, Master.CharacterStatusIncrement statusIncrement,
            Master.CharacterGrowth growth, int lv)
        {
            var g = growth.defense*0.001f;
            return character.dodge * g + character.dodge * g*(lv - 1)*(statusIncrement.dodge*0.001f);
        }

        /// <summary>
        /// Sums stats with fixed weights. maxHp counts a twentieth, speed a fifth, critical damage
        /// and pilotSpecial a half, critical ten times, and hit and dodge twice. Attacks, defenses
        /// and the other pilot values count at face value. Each weighted part is rounded by
        /// Mathf.RoundToInt before adding, so exact halves go to the even integer. Example: maxHp
        /// 2010 gives 100.5, which rounds to 100.
        /// </summary>
        public static int CalcBaseTotalPower(int maxHp, int speed, int attackBullet, int attackBeam, 
            int defenseBullet, int defenseBeam, int critical, int criticalDamage, 
            int hit, int dodge, int pilotFire = 0, int pilotFight = 0, int pilotHit = 0, int pilotDodge = 0, int pilotSpecial = 0)
        {
            return Mathf.RoundToInt(maxHp/20f) 
                + Mathf.RoundToInt(speed/5f) 
                + attackBullet + attackBeam 
                + defenseBullet + defenseBeam 
                + Mathf.RoundToInt(criticalDamage/2f)
                + Mathf.RoundToInt(critical/0.1f)
                + Mathf.RoundToInt(hit/0.5f) + Mathf.RoundToInt(dodge/0.5f)
                + pilotFire + pilotFight + pilotHit + pilotDodge + Mathf.RoundToInt(pilotSpecial/2f);
        }

        /// <summary>
        /// Each unit or pilot skill level is worth 10 power; sums of 3 and 2 give 50.
        /// </summary>
        public static int CalcSkillTotalPower(int unitSkillLvSum, int pilotSkillLvSum)
        {
            return unitSkillLvSum*10 + pilotSkillLvSum*10;
        }

        /// <summary>
        /// IDs at or above 3000000 count as ships; the static overload applies the same test to any
        /// ID.
        /// </summary>
        public bool IsShip()
        {
            return ID >= 3000000;
        }

        public static bool IsShip(int id)
        {
            return id >= 3000000;
        }

        /// <summary>
        /// Read-only views are disposed before their backing properties. The method is virtual so
        /// derived types can release their own resources as well.
        /// </summary>
        public virtual void Dispose()
        {
            TotalPower.Dispose();
            Lv.Dispose();
            MaxLv.Dispose();
            Rarity.Dispose();
            PlanCnt.Dispose();
            MaxHp.Dispose();
            Speed.Dispose();
            AttackBullet.Dispose();
            AttackBeam.Dispose();
            DefenseBullet.Dispose();
            DefenseBeam.Dispose();
            Critical.Dispose();
            CriticalDamage.Dispose();
            Hit.Dispose();
            Dodge.Dispose();
            RecoveryEnergy.Dispose();
            lv.Dispose();
            maxLv.Dispose();
            rarity.Dispose();
            planCnt.Dispose();
        }
    }
}
