/*
 * Models a unit whose stats, skills and total power are derived from master tables by Recalc.
 * Recalc runs whenever the unit row or the unit's skill rows update. The row sets grade, exp and
 * pilot. Skill levels are kept in a dictionary that survives updates. Recalc rebuilds the skill
 * list first and then assigns a new eleven-value stat array. All stat properties and the total
 * power are projections of that array. The static Effected and CalcStats are shared with Ship.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DRADELOR.DTO;
using UniRx;
using UnityEngine;

namespace DRADELOR.Model
{
    /// <summary>
    /// A unit (MS). Its stats follow level, rarity and grade: the master's base stats times the
    /// grade's growth, plus the rarity's per-level increment. Skills are the master's skills of
    /// the MS, at the levels the user's skill rows give (1 without a row).
    /// </summary>
    public class Unit : Character
    {
        readonly ReactiveProperty<int> grade = new ReactiveProperty<int>();
        readonly ReactiveProperty<int> exp = new ReactiveProperty<int>();
        readonly ReactiveProperty<Pilot> pilot = new ReactiveProperty<Pilot>();
        /// <summary>
        /// Starts as eleven zeros so projections and total power exist before the first Recalc.
        /// Indices 0 to 9 follow CalcStats and 10 is recovery energy.
        /// </summary>
        readonly ReactiveProperty<int[]> stats = new ReactiveProperty<int[]>(new int[11]);
        /// <summary>
        /// Maps skill id to the user's level. Entries persist across updates, and a later row for
        /// the same skill overwrites the earlier one.
        /// </summary>
        readonly Dictionary<int, int> skillLv = new Dictionary<int, int>();
        /// <summary>
        /// Replaced as a whole by each Recalc, never edited in place.
        /// </summary>
        List<CharacterSkill> skills = new List<CharacterSkill>();

        public Unit(t_user_ms t_user_ms, IEnumerable<t_user_ms_skill> t_user_ms_skill_list = null) : base(t_user_ms)
        {
            Grade = grade.ToReadOnlyReactiveProperty();
            Exp = exp.ToReadOnlyReactiveProperty();
            Pilot = pilot.ToReadOnlyReactiveProperty();
            MaxHp = Stat(0); Speed = Stat(1); AttackBullet = Stat(2); AttackBeam = Stat(3); DefenseBullet = Stat(4); DefenseBeam = Stat(5);
            Critical = Stat(6); CriticalDamage = Stat(7); Hit = Stat(8); Dodge = Stat(9); RecoveryEnergy = Stat(10);
            // Recomputes only when stats gets a new array, reading the pilot and skills current at
            // that moment. A later change in the pilot's own values does not refire it.
            totalPower = stats.Select(s => CalcTotalPower(s)).ToReadOnlyReactiveProperty();
            // Runs before Update so the first Recalc already uses these levels. Rows for other MS
            // ids are skipped.
            if (t_user_ms_skill_list != null) foreach (var row in t_user_ms_skill_list.Where(r => r.ms_id == ID)) skillLv[row.skill_id] = row.lv;
            Update(t_user_ms);
        }

        /// <summary>
        /// Looked up per access. An unknown ID gives an empty master row, not null.
        /// </summary>
        Master.MS master { get { return Master.MS.Get(ID) ?? new Master.MS(); } }

        public ReadOnlyReactiveProperty<int> Grade { get; private set; }
        public ReadOnlyReactiveProperty<int> Exp { get; private set; }
        public IReadOnlyReactiveProperty<Pilot> Pilot { get; private set; }
        public bool IsMA { get { return master.is_ma; } }
        public IEnumerable<CharacterSkill> SkillList { get { return skills; } }

        public override string Name { get { return master.name; } }
        public override string Description { get { return master.description; } }
        public override string Description2 { get { return master.description2; } }
        public override int SeriesID { get { return master.series_id; } }
        /// <summary>
        /// Pilot.Value is set by Update before this can be read in practice. FindPilot's fallback
        /// keeps it non-null in the shown code.
        /// </summary>
        public override int PilotID { get { return Pilot.Value.PilotID; } }
        public override IEnumerable<IPassiveSkill> PassiveSkillList { get { return Master.PassiveSkill.GetsByMSID(ID); } }
        ReadOnlyReactiveProperty<int> totalPower;
        public override ReadOnlyReactiveProperty<int> TotalPower { get { return totalPower; } }
        public override EnvironmentalSuitability SuitableSpace { get { return master.suitable_space; } }
        public override EnvironmentalSuitability SuitableLand { get { return master.suitable_land; } }
        public override EnvironmentalSuitability SuitableWater { get { return master.suitable_water; } }
        public override IEnumerable<CharacterSkill> CharacterSkillList { get { return skills; } }

        /// <summary>The stats on a stage: times the suitability rate of its environment (no series bonus).</summary>
        public override int GetEffectedMaxHp(StageEnvironmentType environment, int[] series_id) { return Effected(this, MaxHp, environment); }
        public override int GetEffectedSpeed(StageEnvironmentType environment, int[] series_id) { return Effected(this, Speed, environment); }
        public override int GetEffectedAttackBullet(StageEnvironmentType environment, int[] series_id) { return Effected(this, AttackBullet, environment); }
        public override int GetEffectedAttackBeam(StageEnvironmentType environment, int[] series_id) { return Effected(this, AttackBeam, environment); }
        public override int GetEffectedDefenseBullet(StageEnvironmentType environment, int[] series_id) { return Effected(this, DefenseBullet, environment); }
        public override int GetEffectedDefenseBeam(StageEnvironmentType environment, int[] series_id) { return Effected(this, DefenseBeam, environment); }
        public override int GetEffectedCritical(StageEnvironmentType environment, int[] series_id) { return Effected(this, Critical, environment); }
        public override int GetEffectedCriticalDamage(StageEnvironmentType environment, int[] series_id) { return Effected(this, CriticalDamage, environment); }
        public override int GetEffectedHit(StageEnvironmentType environment, int[] series_id) { return Effected(this, Hit, environment); }
        public override int GetEffectedDodge(StageEnvironmentType environment, int[] series_id) { return Effected(this, Dodge, environment); }

        /// <summary>A stat of a unit or ship times its suitability rate for the environment, rounded.</summary>
        internal static int Effected(Character character, ReadOnlyReactiveProperty<ObscuredInt> stat, StageEnvironmentType environment)
        {
            // Multiplies and rounds to the nearest integer. For example, a stat of 333 at a rate
            // of 0.85 gives 283.05, which rounds to 283.
            return Mathf.RoundToInt((int)stat.Value * character.GetSuitableRate(environment));
        }

        /// <summary>A locked unit (level 0) whose blueprints are enough to unlock it.</summary>
        public override bool CanUnlock()
        {
            // Level 0 marks a locked unit.
            return Lv.Value == 0 && PlanCnt.Value >= master.unlock_plan_cnt;
        }

        public void Update(t_user_ms t_user_ms)
        {
            // The base update first, so Lv and Rarity are current when Recalc reads them.
            Update<t_user_ms>(t_user_ms);
            grade.Value = t_user_ms.grade;
            exp.Value = t_user_ms.exp;
            // Set before Recalc, because the stats assignment inside Recalc is what triggers the
            // total power, and that reads the pilot.
            pilot.Value = FindPilot(t_user_ms.user_pilot_id);
            Recalc();
        }

        /// <summary>Takes the skill levels of this unit's rows; rows of other units are ignored.</summary>
        public void Update(IEnumerable<t_user_ms_skill> t_user_ms_skill_list)
        {
            // A null list is not checked here; UnitList.Update returns before calling this with
            // null.
            foreach (var row in t_user_ms_skill_list.Where(r => r.ms_id == ID)) skillLv[row.skill_id] = row.lv;
            Recalc();
        }

        protected virtual Pilot FindPilot(long user_pilot_id)
        {
            // Searches the local user's pilots by user pilot id. With no match, it returns a pilot
            // built from a row that carries only that id.
            return LocalUser.Instance.UserPilotList.FirstOrDefault(p => p.UserPilotID == user_pilot_id)
                ?? new Pilot(new t_user_pilot { user_pilot_id = user_pilot_id });
        }

        void Recalc()
        {
            int lvValue = Lv.Value, rarityValue = Rarity.Value;
            // Takes every master skill of this MS. A skill without a user row is level 1, and a
            // missing effect row for (MS, skill, level) gives seven zero values.
            skills = Master.MSSkill.GetsByMSID(ID).Select(s =>
            {
                int slv;
                if (!skillLv.TryGetValue(s.skill_id, out slv)) slv = 1;
                var effect = Master.MSSkillEffect.Get(ID, s.skill_id, slv);
                return new CharacterSkill(s.skill_id, s.special_type, slv, effect != null ? effect.Values : new int[7]);
            }).ToList();
            var m = master;
            // Growth comes from the current grade, unlike Ship, which always uses grade 0. This
            // assignment comes after the skills so total power sees the new skill list.
            stats.Value = CalcStats(m, Master.CharacterStatusIncrement.Get(rarityValue), Master.CharacterGrowth.Get(grade.Value), lvValue)
                .Concat(new[] { m.recovery_energy }).ToArray();
        }

        ReadOnlyReactiveProperty<ObscuredInt> Stat(int index)
        {
            return stats.Select(s => (ObscuredInt)s[index]).ToReadOnlyReactiveProperty();
        }

        int CalcTotalPower(int[] s)
        {
            // The pilot is null when the initial zero array fires during construction, before
            // Update, and also if an override of FindPilot returns null.
            var p = pilot.Value;
            var basePower = p == null
                ? CalcBaseTotalPower(s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], s[8], s[9])
                : CalcBaseTotalPower(s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], s[8], s[9], p.Fire.Value, p.Fight.Value, p.Hit.Value, p.Dodge.Value, p.Special.Value);
            // The skill part gets the sum of skill levels and the sum of pilot skill ranks. For
            // example, skills at levels 3 and 1 give 4, and with no pilot the rank part is 0.
            return basePower + CalcSkillTotalPower(skills.Sum(k => k.Lv.Value), p == null ? 0 : p.SkillList.Sum(k => k.SkillRank.Value));
        }

        /// <summary>The ten base stats (HP ... dodge) of a master row, rounded.</summary>
        internal static int[] CalcStats(Master.Character m, Master.CharacterStatusIncrement inc, Master.CharacterGrowth g, int lv)
        {
            // The order is HP, speed, bullet and beam attack, bullet and beam defense, critical,
            // critical damage, hit and dodge. Each float is rounded with Mathf.RoundToInt.
            return new[] { CalcMaxHPBase(m, inc, g, lv), CalcSpeedBase(m, inc, g, lv), CalcAttackBulletBase(m, inc, g, lv),
                CalcAttackBeamBase(m, inc, g, lv), CalcDefenseBulletBase(m, inc, g, lv), CalcDefenseBeamBase(m, inc, g, lv),
                CalcCriticalBase(m, inc, g, lv), CalcCriticalDamageBase(m, inc, g, lv), CalcHitBase(m, inc, g, lv),
                CalcDodgeBase(m, inc, g, lv) }.Select(Mathf.RoundToInt).ToArray();
        }

        /// <summary>HP of an MS at a rarity, level and grade.</summary>
        public static float CalcMaxHPBase(Master.MS ms, int rarity, int lv, int grade)
        {
            // Unlike the overloads below, this one takes level before grade.
            return CalcMaxHPBase(ms, Master.CharacterStatusIncrement.Get(rarity), Master.CharacterGrowth.Get(grade), lv);
        }

        /// <summary>Bullet attack of an MS at a rarity, grade and level (note the order).</summary>
        public static float CalcAttackBulletBase(Master.MS ms, int rarity, int grade, int lv)
        {
            return CalcAttackBulletBase(ms, Master.CharacterStatusIncrement.Get(rarity), Master.CharacterGrowth.Get(grade), lv);
        }

        public static float CalcAttackBeamBase(Master.MS ms, int rarity, int grade, int lv)
        {
            return CalcAttackBeamBase(ms, Master.CharacterStatusIncrement.Get(rarity), Master.CharacterGrowth.Get(grade), lv);
        }

        public static float CalcDefenseBulletBase(Master.MS ms, int rarity, int grade, int lv)
        {
            return CalcDefenseBulletBase(ms, Master.CharacterStatusIncrement.Get(rarity), Master.CharacterGrowth.Get(grade), lv);
        }

        public static float CalcDefenseBeamBase(Master.MS ms, int rarity, int grade, int lv)
        {
            return CalcDefenseBeamBase(ms, Master.CharacterStatusIncrement.Get(rarity), Master.CharacterGrowth.Get(grade), lv);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The Grade and Exp views are disposed before their sources.
            Grade.Dispose();
            Exp.Dispose();
            grade.Dispose();
            exp.Dispose();
            pilot.Dispose();
            stats.Dispose();
        }
    }
}
