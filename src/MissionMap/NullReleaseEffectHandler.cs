/*
 * Release-effect handler whose start and finish callbacks do nothing.
 */
namespace DRADELOR.MissionMap
{
	public class NullReleaseEffectHandler : ReleaseEffectHandler
	{

		public void AnimationStarted()
		{

		}

		public void AnimationFinished()
		{

		}
	}
}
