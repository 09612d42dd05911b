namespace DRADELOR.Battle
{
    /// <summary>Keeps NoIncreaseSP off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForNoIncreaseSP : AbnormalStateResistance
    {
        public AbnormalStateResistanceForNoIncreaseSP(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.NoIncreaseSP)
        {
        }
    }
}
