/*
 * Looks up the level cap of a rarity in master data.
 */
using System.Linq;

namespace DRADELOR.Master {
    /// <summary>Level cap of one rarity.</summary>
    public class MSRarity {
        public int rarity, max_lv;

        public static MSRarity Get(int rarity) {
            // Never null: an unknown rarity yields a row with a level cap of 1.
            return MasterData.Rows<MSRarity>().FirstOrDefault(r => r.rarity == rarity) ?? new MSRarity { rarity = rarity, max_lv = 1 };
        }
    }
}
