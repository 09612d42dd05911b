/*
 * Fills a skill area from MS.Get(unitId): its ms_type goes to the type display and its description
 * to the label.
 */
using UnityEngine;
using DRADELOR.Common.UI;
using DRADELOR.Master;

namespace DRADELOR.GachaEffects
{
	public class UnitSkillArea : MonoBehaviour
	{
		[SerializeField] CharacterTypes unitType;
		[SerializeField] UILabel unitDescription;

		public void Init(int unitId)
		{
			var unit = MS.Get(unitId);
			unitType.Init(unit.ms_type);
			unitDescription.text = unit.description;
		}
	}
}
