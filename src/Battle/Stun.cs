namespace DRADELOR.Battle
{
    /// <summary>Stops its target from acting while it lasts.</summary>
    public class Stun : AbstractEffectiveState
    {
        public Stun(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.Stun; } }
        public override bool CanAction { get { return false; } }
    }
}
