using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// A timed state on a battle character (an ailment, a resistance, an armour). It runs for its
    /// seconds of battle time (0 or less: until something ends it) and says, through the Can* rules,
    /// what its target may not do while it lasts. SpecialStateController holds and advances them.
    /// </summary>
    public abstract class AbstractEffectiveState
    {
        protected AbstractEffectiveState(BattleCharacter user, BattleCharacter target, float seconds)
        {
            User = user;
            Target = target;
            Remaining = seconds;
            Timed = 0 < seconds;
        }

        public BattleCharacter User { get; private set; }
        public BattleCharacter Target { get; private set; }
        public float Remaining { get; protected set; }
        public bool IsEnd { get; protected set; }
        protected bool Timed { get; private set; }

        /// <summary>The ailment this state is, or null for states that are not ailments.</summary>
        public virtual AbnormalState? Kind { get { return null; } }

        public virtual bool CanAction { get { return true; } }
        public virtual bool CanUseSpecialSkill { get { return true; } }
        public virtual bool CanApplyDamage { get { return true; } }
        public virtual bool CanIncreaseSP { get { return true; } }
        public virtual bool CanMove { get { return true; } }
        public virtual bool CanCured { get { return true; } }
        public virtual bool CanKnockBack { get { return true; } }

        /// <summary>True when this state keeps the other from being put on its target.</summary>
        public virtual bool Resists(AbstractEffectiveState other) { return false; }

        /// <summary>Called once a frame with the frame's battle time.</summary>
        public virtual void OnUpdate(float deltaTime)
        {
            if (!Timed) return;
            Remaining -= deltaTime;
            if (Remaining <= 0f) End();
        }

        public virtual void OnDamaged() { }

        /// <summary>Called when this state has just kept a hit off its target.</summary>
        public virtual void OnDamageBlocked() { }

        public void End()
        {
            if (IsEnd) return;
            IsEnd = true;
            OnEnd();
        }

        protected virtual void OnEnd() { }

        public override string ToString()
        {
            return GetType().Name + (Timed ? " " + Mathf.CeilToInt(Remaining) + "s" : "");
        }
    }
}
