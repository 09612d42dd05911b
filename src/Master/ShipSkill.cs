using System.Collections.Generic;
using System.Linq;
using DRADELOR.SkillSystem;

namespace DRADELOR.Master {
    /// <summary>A skill of a ship; ship skills have no level, so the values sit on the row.</summary>
    public class ShipSkill {
        public int ship_id, skill_id, value_1, value_2, value_3, value_4, value_5, value_6, value_7;
        public string name, description, prefab_name;
        public SkillSpecialType special_type;

        public int[] Values { get { return new[] { value_1, value_2, value_3, value_4, value_5, value_6, value_7 }; } }

        public static IEnumerable<ShipSkill> GetsByShipID(int ship_id) {
            return MasterData.Rows<ShipSkill>().Where(r => r.ship_id == ship_id);
        }
    }
}
