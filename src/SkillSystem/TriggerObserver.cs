/*
 * Forwards a trigger's events to the subclass's OnTriggered while a skill runs. OnSkillInit stores
 * the skill and subscribes to the trigger, and OnSkillEnd disposes that subscription. Reset picks
 * a trigger in the editor, CheckSkillComponent reports a missing one, and ExportCSV delegates only
 * for play-after triggers.
 */
using System;
using System.Linq;
using DRADELOR.SkillSystem.Trigger;
using UnityEngine;
using UniRx;

namespace DRADELOR.SkillSystem {
  public abstract class TriggerObserver : MonoBehaviour, ISkillComponent {
    [SerializeField] private TriggerBase trigger;
    protected Skill skill { get; private set; }
    private IDisposable disposable;

    public virtual Type ValueType {
      get {
        return typeof (object);
      }
    }

    public virtual void OnSkillInit(Skill skill) {
      this.skill = skill;
      // Drops the subscription from a previous run so repeated plays do not deliver each event
      // twice.
      if (disposable != null) {
        disposable.Dispose();
      }
      // The subscription itself starts at the end of the next frame, so events raised before then
      // are not delivered.
      disposable = trigger.OnTrigger
        .DelayFrameSubscription(1, FrameCountType.EndOfFrame)
        .Subscribe(value => {
          OnTriggered(value);
        })
        .AddTo(this);
    }

    protected abstract void OnTriggered(object value);

    public virtual void OnSkillBegin() {}

    public virtual void OnSkillEnd() {
      if (disposable != null) {
        disposable.Dispose();
      }
    }

    protected virtual void Reset() {
      // Takes the last TriggerBase on the same object, or null if there is none.
      trigger = GetComponents<TriggerBase>().LastOrDefault ();
    }

    /// <summary>
    /// Returns an empty string when valid. The message ends in a newline so several checks can be
    /// concatenated.
    /// </summary>
    public virtual string CheckSkillComponent() {
      if (trigger == null) {
        return gameObject.name + " に トリガー が設定されていません\n";
      } else {
        return string.Empty;
      }
    }

    public void ExportCSV(ref string[] csvFile) {
      Trigger_PlayAfter playAfter = trigger as Trigger_PlayAfter;
      if (playAfter != null) {
        playAfter.ExportCSV (ref csvFile);
      }
    }
  }
}
