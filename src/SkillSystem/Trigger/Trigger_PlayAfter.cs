using System.Linq;
using UnityEngine;

namespace DRADELOR.SkillSystem.Trigger
{
    /// <summary>
    /// Fires delay seconds (of the skill's clock) after the skill begins, once for each target of
    /// its selector still on the field, or once with the user when it has no selector.
    /// </summary>
    [AddComponentMenu("SkillSystem/Trigger/Trigger_PlayAfter")]
    public class Trigger_PlayAfter : TriggerBase
    {
        [SerializeField, Tooltip("発動までの時間")]
        float delay;
        [SerializeField, Tooltip("対象")]
        TargetSelector targets;

        float elapsed;
        bool waiting;

        public override void OnSkillBegin()
        {
            elapsed = 0f;
            waiting = true;
        }

        public override void OnSkillEnd()
        {
            waiting = false;
        }

        void Update()
        {
            if (!waiting) return;
            elapsed += skill.Time.deltaTime;
            if (elapsed < delay) return;
            waiting = false;
            if (targets == null)
            {
                Fire(skill.UserGameObject);
                return;
            }
            foreach (var target in targets.Where(t => t != null && t.activeInHierarchy).ToList())
            {
                Fire(target);
            }
        }

        public override string CheckSkillComponent()
        {
            return delay < 0f ? gameObject.name + ", Trigger_PlayAfter の 時間 が負になっている\n" : string.Empty;
        }

        public void ExportCSV(ref string[] csvFile)
        {
            // Row 8 holds the timings of the skill's hits.
            csvFile[8] += string.Format("{0}s ", delay);
        }
    }
}
