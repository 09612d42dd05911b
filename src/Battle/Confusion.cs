namespace DRADELOR.Battle
{
    /// <summary>A confused target does not act while it lasts.</summary>
    public class Confusion : AbstractEffectiveState
    {
        public Confusion(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.Confusion; } }
        public override bool CanAction { get { return false; } }
    }
}
