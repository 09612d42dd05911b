/*
 * Three comparisons, equal, larger and smaller, named for passive skills.
 */
namespace DRADELOR {
    public enum PassiveSkillOperator {
        Equals,
        Larger,
        Smaller,
    }
}
