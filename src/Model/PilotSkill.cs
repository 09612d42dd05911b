/*
 * Holds one pilot skill: an id fixed when it is built and an observable rank that Update
 * overwrites from a later row for the same skill.
 */
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>A pilot's skill and its rank (crowns).</summary>
    public class PilotSkill
    {
        readonly ReactiveProperty<int> skillRank = new ReactiveProperty<int>();

        public PilotSkill(DTO.t_user_pilot_skill t_user_pilot_skill)
        {
            SkillID = t_user_pilot_skill.skill_id;
            // Exposes the private property through a read-only interface, so observers see each
            // rank change but cannot set it.
            SkillRank = skillRank;
            Update(t_user_pilot_skill);
        }

        public int SkillID { get; private set; }
        public IReadOnlyReactiveProperty<int> SkillRank { get; private set; }

        public void Update(DTO.t_user_pilot_skill t_user_pilot_skill)
        {
            skillRank.Value = t_user_pilot_skill.skill_rank;
        }
    }
}
