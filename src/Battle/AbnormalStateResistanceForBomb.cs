namespace DRADELOR.Battle
{
    /// <summary>Keeps Bomb off its target for the given seconds.</summary>
    public class AbnormalStateResistanceForBomb : AbnormalStateResistance
    {
        public AbnormalStateResistanceForBomb(BattleCharacter user, BattleCharacter target, int seconds)
            : base(user, target, seconds, AbnormalState.Bomb)
        {
        }
    }
}
