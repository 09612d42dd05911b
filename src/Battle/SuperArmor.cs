namespace DRADELOR.Battle
{
    /// <summary>Its target cannot be knocked back while it lasts.</summary>
    public class SuperArmor : AbstractEffectiveState
    {
        public SuperArmor(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override bool CanKnockBack { get { return false; } }
    }
}
