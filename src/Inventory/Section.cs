/*
 * Inventory screen sections, numbered from 1: items, parts and plans.
 */
namespace DRADELOR.Inventory {
	public enum Section {
		ItemList = 1,
		PartsList = 2,
		PlanList = 3,
	}
}
