/*
 * The shop's initial tab setting: none, pilot or unit only, or pilot or unit selected.
 */
namespace DRADELOR.Shop{
	public enum InitialTabStatus{
		None = 0,
		PilotOnly = 1,
		UnitOnly = 2,
		PilotSelect = 3,
		UnitSelect = 4
	}
}
