/*
 * Holds a passive skill master row and exposes it through IPassiveSkill, whose properties return
 * the fields unchanged. The trigger, the condition and the target are each described by a group, a
 * key, and values paired with their own operator fields, and the effects are nested Effect rows
 * exposed through IPassiveSkillEffect. GetsByMSID returns all the rows for one MS, in master row
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Model;

namespace DRADELOR.Master {
    /// <summary>
    /// A passive skill of an MS: on event_type, when the condition holds, its effects go to the
    /// target group (see PassiveSkillManager); once a battle unless repeat.
    /// </summary>
    public class PassiveSkill : IPassiveSkill {
        /// <summary>
        /// The fields are filled from master data, and the interface properties below only read
        /// them.
        /// </summary>
        public int skill_id, ms_id, condition_value, condition_count, target_value, icon_id;
        public string name, description;
        public PassiveSkillEvent event_type;
        public PassiveSkillGroup condition_group, target_group;
        public PassiveSkillKey condition_key, target_key;
        /// <summary>
        /// Each of the three values has its own operator: one for the condition value, one for the
        /// condition count and one for the target value.
        /// </summary>
        public PassiveSkillOperator condition_value_operator, condition_count_operator, target_value_operator;
        /// <summary>
        /// Backs Repeat.
        /// </summary>
        public bool repeat;
        /// <summary>
        /// May be null in data; Effects never is.
        /// </summary>
        public Effect[] effects;

        public static IEnumerable<PassiveSkill> GetsByMSID(int ms_id) {
            // An MS without passive skills gets an empty sequence.
            return MasterData.Rows<PassiveSkill>().Where(r => r.ms_id == ms_id);
        }

        public int SkillID { get { return skill_id; } }
        public string Name { get { return name; } }
        public string Description { get { return description; } }
        public PassiveSkillEvent EventType { get { return event_type; } }
        public PassiveSkillGroup ConditionGroup { get { return condition_group; } }
        public PassiveSkillKey ConditionKey { get { return condition_key; } }
        public int ConditionValue { get { return condition_value; } }
        public PassiveSkillOperator ConditionValueOperator { get { return condition_value_operator; } }
        public int ConditionCount { get { return condition_count; } }
        public PassiveSkillOperator ConditionCountOperator { get { return condition_count_operator; } }
        public PassiveSkillGroup TargetGroup { get { return target_group; } }
        public PassiveSkillKey TargetKey { get { return target_key; } }
        public int TargetValue { get { return target_value; } }
        public PassiveSkillOperator TargetValueOperator { get { return target_value_operator; } }
        /// <summary>
        /// A null effects array is returned as an empty one, so callers can enumerate without a
        /// null check.
        /// </summary>
        public IEnumerable<IPassiveSkillEffect> Effects { get { return effects ?? new Effect[0]; } }
        public bool Repeat { get { return repeat; } }
        public int IconID { get { return icon_id; } }

        /// <summary>One effect: value_1 is its chance in 1000, the others depend on effect_type.</summary>
        public class Effect : IPassiveSkillEffect {
            /// <summary>
            /// The meaning of the values is set by this type.
            /// </summary>
            public PassiveSkillEffectType effect_type;
            /// <summary>
            /// Backs Value1 to Value4 unchanged.
            /// </summary>
            public int value_1, value_2, value_3, value_4;

            public PassiveSkillEffectType EffectType { get { return effect_type; } }
            public int Value1 { get { return value_1; } }
            public int Value2 { get { return value_2; } }
            public int Value3 { get { return value_3; } }
            public int Value4 { get { return value_4; } }
        }
    }
}
