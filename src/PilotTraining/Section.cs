/*
 * Pilot training sections, numbered from 1: pilot, pilot skill and pilot sale.
 */
namespace DRADELOR.PilotTraining {
	public enum Section {
		Pilot      = 1,
		PilotSkill = 2,
		PilotSell  = 3,
	}
}
