namespace DRADELOR.Battle
{
    /// <summary>Keeps Charm off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForCharm : AbnormalStateResistance
    {
        public AbnormalStateResistanceForCharm(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.Charm)
        {
        }
    }
}
