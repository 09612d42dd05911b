namespace DRADELOR.Battle
{
    /// <summary>Keeps Confusion off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForConfusion : AbnormalStateResistance
    {
        public AbnormalStateResistanceForConfusion(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.Confusion)
        {
        }
    }
}
