/*
 * Counts elapsed time and takes SP once per whole interval; targets that are not BattleUnits still
 * use up their intervals but lose nothing.
 */
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>Every interval seconds while it lasts, a unit target loses amount SP.</summary>
    public class SPSlip : AbstractEffectiveState
    {
        readonly float interval;
        readonly int amount;
        float elapsed;

        public SPSlip(BattleCharacter user, BattleCharacter target, int seconds, int interval, int amount) : base(user, target, seconds)
        {
            this.interval = Mathf.Max(1, interval);
            this.amount = amount;
        }

        public override AbnormalState? Kind { get { return AbnormalState.SPSlip; } }

        public override void OnUpdate(float deltaTime)
        {
            var unit = Target as BattleUnit;
            // Example: interval 3, amount 10 and a 7-second update take 20 SP, which AddSp stops
            // at 0, and keep 1 second.
            for (elapsed += deltaTime; interval <= elapsed; elapsed -= interval)
                if (unit != null) unit.Status.AddSp(-amount);
            base.OnUpdate(deltaTime);
        }
    }
}
