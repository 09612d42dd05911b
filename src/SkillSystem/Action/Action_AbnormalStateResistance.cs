/*
 * By a per-mille chance, gives the character on the triggering GameObject a resistance state
 * against the chosen abnormal state. The chance and duration are read from the skill model through
 * Value fields. A null value is ignored quietly, and a value that is not a GameObject is logged as
 * a mismatched trigger. For export, the action appends labels to CSV rows chosen by those Value
 * fields.
 */
using System;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace DRADELOR.SkillSystem.Action
{
    [AddComponentMenu("SkillSystem/Action/Action_AbnormalStateResistance")]
    public class Action_AbnormalStateResistance : ActionBase
    {
        [Tooltip("抵抗対象の状態異常")]
        [SerializeField]
        AbnormalState targetAbnormalState;
        [SerializeField, Tooltip("発生確率 千分率")]
        Value permillage;
        [SerializeField, Tooltip("持続時間")]
        Value seconds = Value.value_2;

        public override Type ValueType
        {
            get { return typeof(GameObject); }
        }

        protected override void OnTriggered(object value)
        {
            // A null value is skipped without logging, unlike a value of the wrong type below.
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
                // The chance and duration are both resolved from skill.Model at trigger time, not
                // at init, so model changes between triggers take effect.
                Util.DoAtPermillage(permillage.GetValueFrom(skill.Model), () => {
                    targetUnit.RequestAbnormalState<Battle.AbstractEffectiveState>(targetAbnormalState.GetResistanceState(skill.User, targetUnit, seconds.GetValueFrom(skill.Model)));
                });
            }
        }

        public override void Revert() { }

        public override string CheckSkillComponent()
        {
            if(this.trigger == null)
            {
                return this.gameObject.name + ", Action_AbnormalStateResistance に トリガー が設定されてない\n";
            }

            return string.Empty;
        }

        public override void ExportCSV(ref string[] csvFile)
        {
            // The row index is the Value's integer plus one, so row 0 is never written here.
            // Labels are appended, so repeated exports add text again.
            csvFile[(int)this.permillage + 1] += string.Format("Resistance for {0} (Permillage(*0.001))", targetAbnormalState);
            csvFile[(int)this.seconds + 1] += string.Format("Resistance for {0} (Time(sec))", targetAbnormalState);
        }

    }

}
