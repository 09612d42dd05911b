/*
 * Names the seven skill value slots, value_1 to value_7, numbered 0 to 6.
 */
namespace DRADELOR.SkillSystem {
    public enum Value {
        value_1,
        value_2,
        value_3,
        value_4,
        value_5,
        value_6,
        value_7,
    }
}
