using System.Linq;

namespace DRADELOR.Master {
    /// <summary>A battleship row. Ids start at 3000000; pilot_id is the ship's captain.</summary>
    public class Ship : Character {
        public int ship_id, rarity, series_id, pilot_id, recovery_energy, unlock_plan_cnt;
        public string name, description, description2;
        public EnvironmentalSuitability suitable_space, suitable_land, suitable_water;

        public static Ship Get(int ship_id) {
            return MasterData.Rows<Ship>().FirstOrDefault(r => r.ship_id == ship_id);
        }
    }
}
