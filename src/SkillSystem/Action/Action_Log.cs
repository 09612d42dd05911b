/*
 * Skill action that writes whatever value its trigger passes to the console; it has nothing to
 * revert, always passes the component check and exports no CSV data.
 */
using UnityEngine;
using System;
using DRADELOR;
using DRADELOR.Battle;

namespace DRADELOR.SkillSystem.Action
{
	[AddComponentMenu("SkillSystem/Action/Action_Log")]
	public class Action_Log : ActionBase
	{
		protected override void OnTriggered(object value)
		{
			Debug.Log(value);
		}

		public override void Revert()
		{

		}

		public override string CheckSkillComponent()
		{
			return string.Empty;
		}
		
		public override void ExportCSV(ref string[] csvFile)
		{
		
		}
	}
}
