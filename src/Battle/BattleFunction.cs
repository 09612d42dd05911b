/*
 * Battle-screen actions with fixed integer values, including five ordered special-skill slots (1
 * to 5) between the pause and ship-skill entries.
 */
namespace DRADELOR.Battle {

    public enum BattleFunction {
        OpenPausePopup        = 0,
        UseSpecialSkillOrder1 = 1,
        UseSpecialSkillOrder2 = 2,
        UseSpecialSkillOrder3 = 3,
        UseSpecialSkillOrder4 = 4,
        UseSpecialSkillOrder5 = 5,
        UseShipSpecialSkill   = 6,
        ChangePosition        = 7,
        UseFriend             = 8,
        ChangeAutoMode        = 9,
    }

}
