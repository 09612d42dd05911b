using System.Linq;

namespace DRADELOR.Master {
    /// <summary>A pilot row: level-1 stats, which grow 5% of themselves each level.</summary>
    public class Pilot {
        public int pilot_id, sex, series_id, hit, dodge, fight, fire, special;
        public string name;

        public static Pilot Get(int pilot_id) {
            return MasterData.Rows<Pilot>().FirstOrDefault(r => r.pilot_id == pilot_id);
        }
    }
}
