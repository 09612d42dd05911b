/*
 * Each update deals one tick per whole interval in elapsed and keeps the rest for later; ticks
 * stop once the target is dead.
 */
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// Every interval seconds while it lasts, its target loses permillage/1000 of its max HP
    /// (at least 1).
    /// </summary>
    public class HPSlip : AbstractEffectiveState
    {
        readonly float interval;
        readonly int permillage;
        float elapsed;

        public HPSlip(BattleCharacter user, BattleCharacter target, int seconds, int interval, int permillage) : base(user, target, seconds)
        {
            this.interval = Mathf.Max(1, interval);
            this.permillage = permillage;
        }

        public override AbnormalState? Kind { get { return AbnormalState.HPSlip; } }

        public override void OnUpdate(float deltaTime)
        {
            // Example: interval 2 and a 5-second update give two ticks and keep 1 second; MaxHp
            // 3000 at 50 permillage costs 150 a tick, and MaxHp 10 at 30 rounds 0.3 to 0, raised
            // to 1.
            for (elapsed += deltaTime; interval <= elapsed && !Target.Status.IsDead.Value; elapsed -= interval)
                Target.Status.ApplyDamage(User, Mathf.Max(1, Mathf.RoundToInt((int)Target.Status.MaxHp.Value * permillage / 1000f)));
            base.OnUpdate(deltaTime);
        }
    }
}
