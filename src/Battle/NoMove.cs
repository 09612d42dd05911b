/*
 * Holds its target in place: SpecialStateController.CanMove, which gates BattleUnit's walk back to
 * its slot, returns false while this lasts.
 */
namespace DRADELOR.Battle
{
    /// <summary>Its target cannot change position while it lasts.</summary>
    public class NoMove : AbstractEffectiveState
    {
        public NoMove(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.NoMove; } }
        public override bool CanMove { get { return false; } }
    }
}
