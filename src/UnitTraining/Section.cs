/*
 * Training sections: MS, Ship and Pilot as 1 to 3, MS pages 11 to 14, Ship pages 21 and 22.
 */
using UnityEngine;

namespace DRADELOR.UnitTraining { 
	public enum Section{
		MS       = 1,
		Ship     = 2,
		Pilot    = 3,
		MSStatus = 11,
		MSGradeUp= 12,
		MSPilot  = 13,
		MSSkill  = 14,
		ShipStatus = 21,
		ShipSkill = 22,
	}

}
