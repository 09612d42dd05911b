using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.SkillSystem.Trigger
{
    /// <summary>
    /// A skill part that says when the actions hanging on it happen: OnTrigger gives each value
    /// (usually a target) they act on, while the skill plays.
    /// </summary>
    public abstract class TriggerBase : MonoBehaviour, ISkillComponent
    {
        readonly Subject<object> onTrigger = new Subject<object>();

        protected Skill skill { get; private set; }
        public IObservable<object> OnTrigger { get { return onTrigger; } }

        public virtual void OnSkillInit(Skill skill)
        {
            this.skill = skill;
        }

        public virtual void OnSkillBegin() { }

        public virtual void OnSkillEnd() { }

        public virtual string CheckSkillComponent()
        {
            return string.Empty;
        }

        protected void Fire(object value)
        {
            onTrigger.OnNext(value);
        }

        void OnDestroy()
        {
            onTrigger.Dispose();
        }
    }
}
