/*
 * Unit list filters starting at All as 0, then Front, Back and the role kinds.
 */
namespace DRADELOR.UI {
	public enum FilterType {
		All = 0,
		Front,
		Back,
		Attack,
		Defensce,
		Support,
		Recover,
		Interference,
		Omnipotent,
	}
}
