namespace DRADELOR.Battle
{
    /// <summary>Its target does not act until the time runs out or it takes damage.</summary>
    public class Sleep : AbstractEffectiveState
    {
        public Sleep(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.Sleep; } }
        public override bool CanAction { get { return false; } }

        public override void OnDamaged()
        {
            End();
        }
    }
}
