/*
 * Copies a unit's current level, max level, experience, grade, rarity, plan count and pilot id
 * into a new transfer record tagged with the local user's id; the unit's pilot must be set.
 */
using DRADELOR.Model;
using DRADELOR.DTO;


namespace DRADELOR {
    public static class CharacterExtensions {
        public static t_user_ms GetDTO (this Unit unit) {
            return new t_user_ms {
                lv = unit.Lv.Value,
                max_lv = unit.MaxLv.Value,
                exp = unit.Exp.Value,
                grade = unit.Grade.Value,
                ms_id = unit.ID,
                user_pilot_id = unit.Pilot.Value.UserPilotID,
                plan_cnt = unit.PlanCnt.Value,
                rarity = unit.Rarity.Value,
                user_id = LocalUser.Instance.UserID
            };
        }
    }
}
