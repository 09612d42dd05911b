/*
 * Whether ship icons show their level (1) or hide it (2).
 */
namespace DRADELOR.UI {
	public enum ShipIconPattern{
		showLevel     =1,
		hideLevel     =2
	}
}
