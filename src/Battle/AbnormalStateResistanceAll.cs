namespace DRADELOR.Battle
{
    /// <summary>Keeps every ailment off its target for the rest of the battle, and cures those it has.</summary>
    public class AbnormalStateResistanceAll : AbstractEffectiveState
    {
        public AbnormalStateResistanceAll(BattleCharacter user, BattleCharacter target) : base(user, target, 0)
        {
        }

        public override bool Resists(AbstractEffectiveState other)
        {
            return other.Kind != null;
        }
    }
}
