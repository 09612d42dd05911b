namespace DRADELOR.Battle
{
    /// <summary>Keeps NoMove off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForNoMove : AbnormalStateResistance
    {
        public AbnormalStateResistanceForNoMove(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.NoMove)
        {
        }
    }
}
