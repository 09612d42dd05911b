/*
 * Enumerates target groups for passive skills: self, friends, own ship, enemies, enemy ship,
 * targets or all, alone or combined.
 */
namespace DRADELOR {
    public enum PassiveSkillGroup {
        None,
        Self,
        Self_Friends,
        Self_Friends_Ship,
        Self_Ship,
        Friends,
        Friends_Ship,
        Ship,
        Enemies,
        Enemies_EnemyShip,
        EnemyShip,
        Targets,
        All,
    }
}
