/*
 * Base for skill actions that react to a trigger component. OnSkillInit stores the skill and
 * subscribes to the trigger. Every value the trigger emits runs OnTriggered, and the first value
 * also stacks this action on the skill once. OnSkillEnd disposes that subscription, so triggers
 * stop reaching the action until OnSkillInit runs again with a fresh disposable set.
 */
using System;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace DRADELOR.SkillSystem.Action
{
    public abstract class ActionBase : MonoBehaviour, ISkillComponent
    {
        [SerializeField]
        protected Trigger.TriggerBase trigger;
        protected CompositeDisposable disposables { get; private set; }
        protected Skill skill { get; private set; }

        public virtual Type ValueType
        {
            get { return typeof(object); }
        }

        protected abstract void OnTriggered(object value);
        public abstract void Revert();
        public abstract string CheckSkillComponent();
        public abstract void ExportCSV(ref string[] csvFile);

        public virtual void OnSkillInit(Skill skill) 
        {
            this.skill = skill;
            this.disposables = new CompositeDisposable().AddTo(this);
            // The flag lives only for this init, so a later OnSkillInit resets it and the action
            // can be stacked again.
            var stacked = false;

            // If the trigger is unset, subscribing throws NullReferenceException; it is logged
            // here, and the action then never fires.
            try
            {
                this.trigger.OnTrigger
                    .Subscribe(value => {
                        this.OnTriggered(value);
                        if (!stacked)
                        {
                            stacked = true;
                            this.skill.StackTriggeredAction(this);
                        }
                    }).AddTo(this.disposables);
            }
            catch (Exception e)
            {
                Debug.LogError(e, this);
            }
        }
        public void OnSkillBegin() { }
        public void OnSkillEnd() 
        {
            this.disposables.Dispose();
        }

        protected virtual void Reset()
        {
            // When the component is reset, it picks the last TriggerBase on the same object.
            this.trigger = GetComponents<Trigger.TriggerBase>().LastOrDefault();
        }

    }
}
