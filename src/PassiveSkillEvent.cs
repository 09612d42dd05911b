/*
 * Enumerates the attack and dodge events named for passive skills.
 */
namespace DRADELOR {
    public enum PassiveSkillEvent {
        OnAttack,
        OnAttacked,
        OnDodged,
        OnDodge,
    }
}
