using System.Linq;

namespace DRADELOR.Master {
    /// <summary>
    /// Per-level stat increase of one rarity, per mille of the level-1 value (50 = +5% a level).
    /// </summary>
    public class CharacterStatusIncrement : Character {
        public int rarity;

        public static CharacterStatusIncrement Get(int rarity) {
            return MasterData.Rows<CharacterStatusIncrement>().FirstOrDefault(r => r.rarity == rarity) ?? new CharacterStatusIncrement();
        }
    }
}
