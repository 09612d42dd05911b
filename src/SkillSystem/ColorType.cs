/*
 * Skill color kinds, numbered from 1: beam and beam saber.
 */
namespace DRADELOR.SkillSystem{
	public enum ColorType {
		Beam       = 1,
		BeamSaber  = 2,
	}
}
