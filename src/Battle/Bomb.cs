using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// Goes off when its time runs out: the target loses permillage/1000 of its max HP plus
    /// damage. Cured or resisted before then, it does nothing.
    /// </summary>
    public class Bomb : AbstractEffectiveState
    {
        readonly int permillage;
        readonly int damage;

        public Bomb(BattleCharacter user, BattleCharacter target, int seconds, int permillage, int damage) : base(user, target, seconds)
        {
            this.permillage = permillage;
            this.damage = damage;
        }

        public override AbnormalState? Kind { get { return AbnormalState.Bomb; } }

        protected override void OnEnd()
        {
            if (0 < Remaining || Target.Status.IsDead.Value) return;
            Target.Status.ApplyDamage(User, Mathf.RoundToInt((int)Target.Status.MaxHp.Value * permillage / 1000f) + damage);
            Debug.Log(Target.name + ": bomb went off");
        }
    }
}
