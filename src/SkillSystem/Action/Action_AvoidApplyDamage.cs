/*
 * By a per-mille chance, gives the character on the triggering GameObject a state that avoids
 * damage a set number of times. The chance and count come from the skill model. A null value is
 * ignored, and other non-GameObject values are logged as a mismatched trigger. Export labels the
 * two CSV rows chosen by those Value fields.
 */
using System;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace DRADELOR.SkillSystem.Action
{
    [AddComponentMenu("SkillSystem/Action/Action_AvoidApplyDamage")]
    public class Action_AvoidApplyDamage : ActionBase
    {
        [SerializeField, Tooltip("発生確率 千分率")]
        Value permillage;
        [SerializeField, Tooltip("避ける回数")]
        Value count = Value.value_2;

        public override Type ValueType
        {
            get { return typeof(GameObject); }
        }

        protected override void OnTriggered(object value)
        {
            if(value == null)
            {
                return;
            }
            var target = value as GameObject;
            if(target == null)
            {
                Debug.LogError("このActionはこのTriggerに適していません");
                return;
            }
            var targetUnit = target.GetComponent<DRADELOR.Battle.BattleCharacter>();
            // A GameObject without a BattleCharacter is skipped silently.
            if(targetUnit != null)
            {
                Util.DoAtPermillage(permillage.GetValueFrom(skill.Model), () => {
                    // The count, not a duration, comes from skill.Model and is read only when the
                    // chance succeeds.
                    targetUnit.RequestAbnormalState<Battle.AvoidApplyDamage>(new Battle.AvoidApplyDamage(skill.User, targetUnit, count.GetValueFrom(skill.Model)));
                });
            }
        }

        public override void Revert() { }

        public override string CheckSkillComponent()
        {
            if(this.trigger == null)
            {
                return this.gameObject.name + ", Action_AvoidApplyDamage に トリガー が設定されてない\n";
            }

            return string.Empty;
        }

        public override void ExportCSV(ref string[] csvFile)
        {
            // The label is skipped only when the row equals it exactly. A row holding other text
            // gets the label appended, even if it already contains it.
            if(csvFile[(int)this.permillage + 1] != "AvoidApplyDamage (Permillage(*0.001))")
            {
                csvFile[(int)this.permillage + 1] += "AvoidApplyDamage (Permillage(*0.001))";
            }
            // Same exact-match check for the count row.
            if(csvFile[(int)this.count + 1] != "AvoidApplyDamage (Times(count))")
            {
                csvFile[(int)this.count + 1] += "AvoidApplyDamage (Times(count))";
            }
        }

    }

}
