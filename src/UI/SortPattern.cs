using UnityEngine;

namespace DRADELOR.UI{
	/// <summary>
	/// Sort targets: units, pilots and ships, then unit and ship unlock lists as 4 and 5.
	/// </summary>
	public enum SortPattern{
		Unit      = 1,
		Pilot     = 2,
		Ship      = 3,
        UnitUnlock,
        ShipUnlock
	}
}
