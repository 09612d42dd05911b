namespace DRADELOR.Battle
{
    /// <summary>
    /// Keeps one ailment off its target while it lasts; putting it on also cures that ailment.
    /// </summary>
    public abstract class AbnormalStateResistance : AbstractEffectiveState
    {
        readonly AbnormalState resisted;

        protected AbnormalStateResistance(BattleCharacter user, BattleCharacter target, int seconds, AbnormalState resisted)
            : base(user, target, seconds)
        {
            this.resisted = resisted;
        }

        public override bool Resists(AbstractEffectiveState other)
        {
            return other.Kind == resisted;
        }
    }
}
