/*
 * Animation objects on the mission map; the only entry is a beam explosion.
 */
namespace DRADELOR.MissionMap{
	public enum AnimationObjectType{
		BeamExplosion,
	}
}
