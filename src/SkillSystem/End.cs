/*
 * OnSkillInit must run first because Update reads the skill's clock. OnSkillBegin restarts the
 * count, OnSkillEnd stops it, and OnEnd fires once when time is reached.
 */
using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.SkillSystem
{
    /// <summary>An end condition of a skill: met time seconds (of the skill's clock) after it begins.</summary>
    [Serializable, AddComponentMenu("SkillSystem/End")]
    public class End : MonoBehaviour, ISkillComponent
    {
        [SerializeField, Tooltip("終了までの時間")]
        float time;

        readonly Subject<UniRx.Unit> onEnd = new Subject<UniRx.Unit>();
        Skill skill;
        float elapsed;
        bool running;

        public IObservable<UniRx.Unit> OnEnd { get { return onEnd; } }

        public void OnSkillInit(Skill skill)
        {
            this.skill = skill;
            running = false;
        }

        public void OnSkillBegin()
        {
            elapsed = 0f;
            running = true;
        }

        public void OnSkillEnd()
        {
            running = false;
        }

        void Update()
        {
            if (!running) return;
            elapsed += skill.Time.deltaTime;
            // With time 0 it fires on the first Update after OnSkillBegin. Otherwise it fires on
            // the first frame whose total reaches time.
            if (elapsed < time) return;
            // Cleared first, so OnEnd fires once per OnSkillBegin.
            running = false;
            onEnd.OnNext(UniRx.Unit.Default);
        }

        public string CheckSkillComponent()
        {
            // Reports a negative time together with the object's name; an empty string means the
            // check passed.
            return time < 0f ? gameObject.name + ", End の 時間 が負になっている\n" : string.Empty;
        }
    }
}
