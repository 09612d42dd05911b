namespace DRADELOR.Battle
{
    /// <summary>A charmed target neither acts nor changes position while it lasts.</summary>
    public class Charm : AbstractEffectiveState
    {
        public Charm(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.Charm; } }
        public override bool CanAction { get { return false; } }
        public override bool CanMove { get { return false; } }
    }
}
