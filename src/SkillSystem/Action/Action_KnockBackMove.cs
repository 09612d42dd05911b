/*
 * Skill action that knocks back whatever object its trigger passes in. A BattleUnit receives a
 * knockback request from the skill's user, and an object without a BattleCharacter plays a damage
 * animation instead. A null value is ignored, and a non-GameObject value logs an error.
 */
using UnityEngine;
using System;
using DRADELOR;
using DRADELOR.Battle;

namespace DRADELOR.SkillSystem.Action
{
	[AddComponentMenu("SkillSystem/Action/Action_KnockBackMove")]
	public class Action_KnockBackMove : ActionBase
	{
		/// <summary>
		/// Starts as Large and is not reassigned in this class, so the Small branch runs only if
		/// the value is changed elsewhere.
		/// </summary>
		KnockbackType type = KnockbackType.Large;

		public override Type ValueType
		{
			get
			{
				return typeof(GameObject);
			}
		}

		protected override void OnTriggered(object value)
		{
			if (value == null)
			{
				return;
			}
			
			GameObject go = value as GameObject;
			if (go == null)
			{
				Debug.LogError("このActionはこのTriggerに適していません");
				return;
			}
			
			var battleChara = go.GetComponent<BattleCharacter>();
			if (battleChara != null)
			{
				// A BattleCharacter that is not a BattleUnit gets no knockback and no animation.
				if (battleChara is BattleUnit)
				{	// 即押し出しをリクエスト、押し出し成功するかどうかはBattleUnit頼み
					var result = (battleChara as BattleUnit).RequestKnockBack(new KnockbackRequest(skill.User, type));
					Debug.Log("押しだし: " + result.ToString());
				}
			}
			else
			{	// ダメージアニメーションさせる
				Animator anim = go.GetComponent<Animator>();
				switch (type)
				{
					case KnockbackType.Small:
						// Cross-fades only when neither damage flag is set, so an ongoing damage
						// animation is not restarted.
						if (!anim.GetBool("damL") && !anim.GetBool("damS"))
						{
							anim.CrossFade("damS", 0.0f);
						}
						break;
						
					case KnockbackType.Large:
						// Clears both pending damage triggers first, so a queued damS cannot fire
						// after damL.
						anim.ResetTrigger("damL");
						anim.ResetTrigger("damS");
						anim.SetTrigger("damL");
						break;

					default:
						break;
				}
			}
		}

		public override void Revert()
		{

		}
		
		public override string CheckSkillComponent()
		{
			if (trigger == null)
			{
				// A non-empty string marks this component as misconfigured, and the empty string
				// means it passed the check.
				return gameObject.name + ", Action_KnockBackMove に トリガー が設定されてない\n";
			}
			else return string.Empty;
		}
		
		public override void ExportCSV(ref string[] csvFile)
		{
			// Appends to the column at index 9, so the array must hold at least ten entries.
			csvFile[9] += "KnockBack";
		}		
	}	
}
