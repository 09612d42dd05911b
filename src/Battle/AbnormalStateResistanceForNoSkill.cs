namespace DRADELOR.Battle
{
    /// <summary>Keeps NoSkill off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForNoSkill : AbnormalStateResistance
    {
        public AbnormalStateResistanceForNoSkill(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.NoSkill)
        {
        }
    }
}
