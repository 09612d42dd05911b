using System.Collections.Generic;


namespace DRADELOR.Model{
    /// <summary>
    /// Fires on EventType when the condition value and count pass their operators, then applies
    /// Effects to the target.
    /// </summary>
    public interface IPassiveSkill{
        // スキル固有
        int 		 SkillID                 {get;} 
        string       Name                    {get;} // 任意実装
        string       Description             {get;} // 任意実装
        PassiveSkillEvent             EventType               {get;} 
        PassiveSkillGroup             ConditionGroup          {get;}
        /// <summary>
        /// The condition key, looked up within the condition group, yields the value compared
        /// against ConditionValue.
        /// </summary>
        PassiveSkillKey               ConditionKey            {get;} // the function return this skill. the function need 2 parameter. first is condition_group, second is condition_key. and the return value is condition_value
        int                  ConditionValue          {get;}
        PassiveSkillOperator          ConditionValueOperator  {get;} // Operator for condition_value
        int                  ConditionCount          {get;}
        /// <summary>
        /// Compares how many times the condition holds against ConditionCount.
        /// </summary>
        PassiveSkillOperator          ConditionCountOperator  {get;} // operator for condition_statment
        PassiveSkillGroup             TargetGroup             {get;}
        PassiveSkillKey               TargetKey               {get;}
        int                  TargetValue             {get;}
        PassiveSkillOperator          TargetValueOperator     {get;}
        IEnumerable<IPassiveSkillEffect> Effects{get;}
        /// <summary>
        /// When true the skill may fire again after its first trigger.
        /// </summary>
        bool        Repeat { get; }
        int IconID { get; }
    }
}
