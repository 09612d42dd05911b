/*
 * Models one owned pilot. Its level is a reactive value, and each stat is derived from it. A pilot
 * whose master row is missing uses a blank master, so all its stats are 0. Skills are merged by
 * skill id and never removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>
    /// A pilot the user owns. Its stats are the master's level-1 stats plus 5% of them a level.
    /// A unit without a pilot of ours gets a blank one (PilotID 0, stats 0).
    /// </summary>
    public class Pilot
    {
        readonly ReactiveProperty<int> lv = new ReactiveProperty<int>();
        /// <summary>
        /// Filled only through Update with skill rows, so a new pilot has no skills.
        /// </summary>
        readonly List<PilotSkill> skills = new List<PilotSkill>();

        public Pilot(DTO.t_user_pilot t_user_pilot)
        {
            UserPilotID = t_user_pilot.user_pilot_id;
            PilotID = t_user_pilot.pilot_id;
            Lv = lv.ToReadOnlyReactiveProperty();
            // A missing master row gives a default one, so every base stat is 0.
            var master = Master.Pilot.Get(PilotID) ?? new Master.Pilot();
            Hit = Stat(master.hit);
            Dodge = Stat(master.dodge);
            Fight = Stat(master.fight);
            Fire = Stat(master.fire);
            Special = Stat(master.special);
            // Setting the level last pushes it through the stat projections subscribed above.
            Update(t_user_pilot);
        }

        public long UserPilotID { get; private set; }
        public int PilotID { get; private set; }
        public ReadOnlyReactiveProperty<int> Lv { get; private set; }
        public ReadOnlyReactiveProperty<int> Hit { get; private set; }
        public ReadOnlyReactiveProperty<int> Dodge { get; private set; }
        public ReadOnlyReactiveProperty<int> Fight { get; private set; }
        public ReadOnlyReactiveProperty<int> Fire { get; private set; }
        public ReadOnlyReactiveProperty<int> Special { get; private set; }
        public IEnumerable<PilotSkill> SkillList { get { return skills; } }

        ReadOnlyReactiveProperty<int> Stat(int baseValue)
        {
            // The bonus is base*(lv-1)/20 in integer arithmetic, multiplied before dividing; level
            // 0 or 1 gives the base. For example base 100 at level 11 gives 100 + 1000/20 = 150,
            // and base 30 at level 2 gives 30 + 30/20 = 31.
            return lv.Select(l => baseValue + baseValue * Math.Max(l - 1, 0) / 20).ToReadOnlyReactiveProperty();
        }

        public void Update(DTO.t_user_pilot t_user_pilot)
        {
            lv.Value = t_user_pilot.level;
        }

        /// <summary>Updates or adds skills by skill id.</summary>
        public void Update(IEnumerable<DTO.t_user_pilot_skill> t_user_pilot_skill_list)
        {
            // A null list throws here, and PilotList checks for null before calling.
            foreach (var row in t_user_pilot_skill_list)
            {
                var skill = skills.FirstOrDefault(s => s.SkillID == row.skill_id);
                // A new skill id adds a skill, a known one is updated in place, and none is ever
                // removed.
                if (skill == null) skills.Add(new PilotSkill(row));
                else skill.Update(row);
            }
        }
    }
}
