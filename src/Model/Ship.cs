/*
 * Models a battleship whose ten base stats are computed from its master row, its rarity increment
 * and the grade-0 growth row at its current level, plus the master's recovery energy as an
 * eleventh value. Update refreshes the inherited fields and then rebuilds that eleven-value array
 * in one step. Every stat property and the total power are projections of the array, so they all
 * change together. Skills come from the master's ship skills once, at construction, each at level
 * 1. Stage stats reuse Unit.Effected.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DRADELOR.DTO;
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>
    /// A battleship. Stats follow level and rarity as a unit's do, at grade 0; its pilot is the
    /// master's captain and its skills are the master's ship skills.
    /// </summary>
    public class Ship : Character
    {
        /// <summary>
        /// Starts as eleven zeros so the stat projections and total power have a value before the
        /// first Update.
        /// </summary>
        readonly ReactiveProperty<int[]> stats = new ReactiveProperty<int[]>(new int[11]);
        readonly ReadOnlyReactiveProperty<int> totalPower;

        public Ship(t_user_ship t_user_ship) : base(t_user_ship)
        {
            // Indices follow the order of Unit.CalcStats, with index 10 the appended recovery
            // energy.
            MaxHp = Stat(0); Speed = Stat(1); AttackBullet = Stat(2); AttackBeam = Stat(3); DefenseBullet = Stat(4); DefenseBeam = Stat(5);
            Critical = Stat(6); CriticalDamage = Stat(7); Hit = Stat(8); Dodge = Stat(9); RecoveryEnergy = Stat(10);
            // Built once from the ID and materialised with ToList. Update never rebuilds it, and
            // every skill has level 1.
            SkillList = Master.ShipSkill.GetsByShipID(ID).Select(s => new CharacterSkill(s.skill_id, s.special_type, 1, s.Values)).ToList();
            // Recomputed each time stats gets a new array. Only indices 0 to 9 count, the skill
            // part uses the skill count, and the pilot part is 0, so recovery energy never affects
            // power.
            totalPower = stats.Select(s => CalcBaseTotalPower(s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], s[8], s[9]) + CalcSkillTotalPower(SkillList.Count(), 0))
                .ToReadOnlyReactiveProperty();
            // Runs last, because it reads the level and rarity that the base constructor stores.
            Update(t_user_ship);
        }

        /// <summary>
        /// Looked up on every access. An unknown ID yields an empty master row instead of null.
        /// </summary>
        Master.Ship master { get { return Master.Ship.Get(ID) ?? new Master.Ship(); } }

        public IEnumerable<CharacterSkill> SkillList { get; private set; }

        public override string Name { get { return master.name; } }
        public override string Description { get { return master.description; } }
        public override string Description2 { get { return master.description2; } }
        public override int SeriesID { get { return master.series_id; } }
        public override int PilotID { get { return master.pilot_id; } }
        /// <summary>
        /// Ships never have passive skills.
        /// </summary>
        public override IEnumerable<IPassiveSkill> PassiveSkillList { get { return Enumerable.Empty<IPassiveSkill>(); } }
        public override ReadOnlyReactiveProperty<int> TotalPower { get { return totalPower; } }
        public override EnvironmentalSuitability SuitableSpace { get { return master.suitable_space; } }
        public override EnvironmentalSuitability SuitableLand { get { return master.suitable_land; } }
        public override EnvironmentalSuitability SuitableWater { get { return master.suitable_water; } }
        public override IEnumerable<CharacterSkill> CharacterSkillList { get { return SkillList; } }

        /// <summary>The stats on a stage: times the suitability rate of its environment (no series bonus).</summary>
        public override int GetEffectedMaxHp(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, MaxHp, environment); }
        public override int GetEffectedSpeed(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, Speed, environment); }
        public override int GetEffectedAttackBullet(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, AttackBullet, environment); }
        public override int GetEffectedAttackBeam(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, AttackBeam, environment); }
        public override int GetEffectedDefenseBullet(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, DefenseBullet, environment); }
        public override int GetEffectedDefenseBeam(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, DefenseBeam, environment); }
        public override int GetEffectedCritical(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, Critical, environment); }
        public override int GetEffectedCriticalDamage(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, CriticalDamage, environment); }
        public override int GetEffectedHit(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, Hit, environment); }
        public override int GetEffectedDodge(StageEnvironmentType environment, int[] series_id) { return Unit.Effected(this, Dodge, environment); }

        /// <summary>A locked ship (level 0) whose blueprints are enough to unlock it.</summary>
        public override bool CanUnlock()
        {
            // Level 0 marks a locked ship.
            return Lv.Value == 0 && PlanCnt.Value >= master.unlock_plan_cnt;
        }

        public void Update(t_user_ship t_user_ship)
        {
            // The base update goes first so Lv and Rarity hold the new row's values before the
            // stats are computed.
            Update<t_user_ship>(t_user_ship);
            var m = master;
            // Growth is always the grade-0 row. Assigning a new array, rather than editing the old
            // one, is what makes the projections fire.
            stats.Value = Unit.CalcStats(m, Master.CharacterStatusIncrement.Get(Rarity.Value), Master.CharacterGrowth.Get(0), Lv.Value)
                .Concat(new[] { m.recovery_energy }).ToArray();
        }

        ReadOnlyReactiveProperty<ObscuredInt> Stat(int index)
        {
            // Each call adds its own subscription to stats, and the cast to ObscuredInt happens
            // per value.
            return stats.Select(s => (ObscuredInt)s[index]).ToReadOnlyReactiveProperty();
        }

        public static float CalcAttackBulletBase(Master.Ship ship, int rarity, int lv)
        {
            // Calls the overload that takes master rows, with the grade fixed at 0 as in Update.
            return CalcAttackBulletBase(ship, Master.CharacterStatusIncrement.Get(rarity), Master.CharacterGrowth.Get(0), lv);
        }

        public static float CalcAttackBeamBase(Master.Ship ship, int rarity, int lv)
        {
            return CalcAttackBeamBase(ship, Master.CharacterStatusIncrement.Get(rarity), Master.CharacterGrowth.Get(0), lv);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The stats source is disposed after the base.
            stats.Dispose();
        }
    }
}
