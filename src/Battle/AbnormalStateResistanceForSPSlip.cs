namespace DRADELOR.Battle
{
    /// <summary>Keeps SPSlip off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForSPSlip : AbnormalStateResistance
    {
        public AbnormalStateResistanceForSPSlip(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.SPSlip)
        {
        }
    }
}
