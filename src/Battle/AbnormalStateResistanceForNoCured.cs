namespace DRADELOR.Battle
{
    /// <summary>Keeps NoCured off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForNoCured : AbnormalStateResistance
    {
        public AbnormalStateResistanceForNoCured(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.NoCured)
        {
        }
    }
}
