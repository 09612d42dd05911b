namespace DRADELOR.Battle
{
    /// <summary>Keeps Stun off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForStun : AbnormalStateResistance
    {
        public AbnormalStateResistanceForStun(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.Stun)
        {
        }
    }
}
