using System.Linq;

namespace DRADELOR.Master {
    /// <summary>The seven values of an MS skill at one skill level.</summary>
    public class MSSkillEffect {
        public int ms_id, skill_id, lv, value_1, value_2, value_3, value_4, value_5, value_6, value_7;

        public int[] Values { get { return new[] { value_1, value_2, value_3, value_4, value_5, value_6, value_7 }; } }

        /// <summary>The row of the level, or the highest row below it.</summary>
        public static MSSkillEffect Get(int ms_id, int skill_id, int lv) {
            return MasterData.Rows<MSSkillEffect>().Where(r => r.ms_id == ms_id && r.skill_id == skill_id && r.lv <= lv)
                .OrderByDescending(r => r.lv).FirstOrDefault();
        }
    }
}
