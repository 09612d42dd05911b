using System.Collections.Generic;
using System.Linq;
using DRADELOR.SkillSystem;

namespace DRADELOR.Master {
    /// <summary>
    /// A skill of an MS. description is an NCalc text template (see MSSkillDescriptionGenerator)
    /// filled with the values of MSSkillEffect at a skill level.
    /// </summary>
    public class MSSkill {
        public int ms_id, skill_id, max_lv;
        public string name, description, prefab_name;
        public SkillSpecialType special_type;

        public static IEnumerable<MSSkill> GetsByMSID(int ms_id) {
            return MasterData.Rows<MSSkill>().Where(r => r.ms_id == ms_id);
        }

        public static MSSkill Get(int ms_id, int skill_id) {
            return GetsByMSID(ms_id).FirstOrDefault(r => r.skill_id == skill_id);
        }

        public int GetMaxLv() {
            return max_lv;
        }

        public string GetDescription(int lv) {
            var effect = MSSkillEffect.Get(ms_id, skill_id, lv);
            return Model.MSSkillDescriptionGenerator.Evaluate(description, ms_id, effect != null ? effect.Values : new int[7]);
        }
    }
}
