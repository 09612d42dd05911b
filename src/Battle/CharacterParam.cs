namespace DRADELOR.Battle
{
    /// <summary>A stat a buff changes; the numbers are those of PassiveSkillEffectType.Parameter*.</summary>
    public enum CharacterParam
    {
        MaxHP = 0,
        Speed = 1,
        AttackBullet = 2,
        AttackBeam = 3,
        DefenseBullet = 4,
        DefenseBeam = 5,
        Critical = 6,
        CriticalDamage = 7,
        Hit = 8,
        Dodge = 9,
    }
}
