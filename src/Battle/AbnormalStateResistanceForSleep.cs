namespace DRADELOR.Battle
{
    /// <summary>Keeps Sleep off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForSleep : AbnormalStateResistance
    {
        public AbnormalStateResistanceForSleep(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.Sleep)
        {
        }
    }
}
