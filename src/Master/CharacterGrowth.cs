using System.Linq;

namespace DRADELOR.Master {
    /// <summary>
    /// Stat multipliers of one grade, per mille (1000 = x1.0). Ships use grade 0.
    /// </summary>
    public class CharacterGrowth {
        public int grade, offense, defense, speed;

        public static CharacterGrowth Get(int grade) {
            return MasterData.Rows<CharacterGrowth>().FirstOrDefault(r => r.grade == grade) ?? new CharacterGrowth { offense = 1000, defense = 1000, speed = 1000 };
        }
    }
}
