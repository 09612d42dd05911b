namespace DRADELOR.Battle
{
    /// <summary>Its target gains no SP from its attacks while it lasts.</summary>
    public class NoIncreaseSP : AbstractEffectiveState
    {
        public NoIncreaseSP(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.NoIncreaseSP; } }
        public override bool CanIncreaseSP { get { return false; } }
    }
}
