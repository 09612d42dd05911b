/*
 * Marks a target as unable to be healed: SpecialStateController.CanCured returns false while this
 * state lasts.
 */
namespace DRADELOR.Battle
{
    /// <summary>Its target cannot be healed while it lasts.</summary>
    public class NoCured : AbstractEffectiveState
    {
        public NoCured(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.NoCured; } }
        public override bool CanCured { get { return false; } }
    }
}
