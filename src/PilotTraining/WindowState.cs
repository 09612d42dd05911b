/*
 * Pilot training window states: none, base selection, material selection or skill selection.
 */
namespace DRADELOR.PilotTraining {
	public enum WindowState{
		None,
		BaseSelect,
		MaterialSelect,
		SkillSelect
	}
}
