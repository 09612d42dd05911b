namespace DRADELOR.Battle
{
    /// <summary>Keeps HPSlip off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForHPSlip : AbnormalStateResistance
    {
        public AbnormalStateResistanceForHPSlip(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.HPSlip)
        {
        }
    }
}
