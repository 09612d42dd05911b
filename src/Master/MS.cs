using System.Linq;
using UnityEngine;

namespace DRADELOR.Master {
    /// <summary>
    /// A mobile suit (unit) row. Ids are below 3000000 (ships start there).
    /// </summary>
    public class MS : Character {
        public int ms_id, rarity, series_id, recovery_energy, unlock_plan_cnt;
        public string name, description, description2;
        public UnitType ms_type;
        public bool is_ma;
        public EnvironmentalSuitability suitable_space, suitable_land, suitable_water;

        public static MS Get(int ms_id) {
            return MasterData.Rows<MS>().FirstOrDefault(r => r.ms_id == ms_id);
        }

        /// <summary>Bullet plus beam attack at the top rarity, grade and level.</summary>
        public int GetAllMaxAttack() {
            var lv = MSRarity.Get(Constants.MSMaxRarity).max_lv;
            return Mathf.FloorToInt(Model.Unit.CalcAttackBulletBase(this, Constants.MSMaxRarity, Constants.MSMaxGrade, lv) + Model.Unit.CalcAttackBeamBase(this, Constants.MSMaxRarity, Constants.MSMaxGrade, lv));
        }

        /// <summary>Bullet plus beam defense at the top rarity, grade and level.</summary>
        public int GetAllMaxDefense() {
            var lv = MSRarity.Get(Constants.MSMaxRarity).max_lv;
            return Mathf.FloorToInt(Model.Unit.CalcDefenseBulletBase(this, Constants.MSMaxRarity, Constants.MSMaxGrade, lv) + Model.Unit.CalcDefenseBeamBase(this, Constants.MSMaxRarity, Constants.MSMaxGrade, lv));
        }
    }
}
