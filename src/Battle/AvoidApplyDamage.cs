/*
 * Blocks damage while count is above zero and ends itself once the blocks use the count up.
 */
namespace DRADELOR.Battle
{
    /// <summary>Its target avoids the next count hits, then the state ends.</summary>
    public class AvoidApplyDamage : AbstractEffectiveState
    {
        int count;

        public AvoidApplyDamage(BattleCharacter user, BattleCharacter target, int count) : base(user, target, 0)
        {
            this.count = count;
            // A count of zero or less ends the state at once; with count 2, two blocked hits bring
            // it to 0 and end it.
            if (count <= 0) End();
        }

        public override bool CanApplyDamage { get { return count <= 0; } }

        public override void OnDamageBlocked()
        {
            if (--count <= 0) End();
        }

        public override string ToString()
        {
            return "AvoidApplyDamage x" + count;
        }
    }
}
