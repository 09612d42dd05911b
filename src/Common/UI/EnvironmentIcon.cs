/*
 * Highlights the sprite for one stage environment. Init sets the matching sprite to white and the
 * other two to the shared grayout color. Values other than Ground, Space and Underwater leave all
 * three colors as they were.
 */
using UnityEngine;

namespace DRADELOR.Common.UI
{
	public class EnvironmentIcon : MonoBehaviour
	{
		[SerializeField]
		private UISprite ground;
		[SerializeField]
		private UISprite water;
		[SerializeField]
		private UISprite space;

		public void Init(StageEnvironmentType environment)
		{
			switch (environment)
			{
				case StageEnvironmentType.Ground:// 地上
					space.color = Constants.GrayoutColor;
					water.color = Constants.GrayoutColor;
					ground.color = Color.white;
					break;
				case StageEnvironmentType.Space:// 宇宙
					space.color = Color.white;
					water.color = Constants.GrayoutColor;
					ground.color = Constants.GrayoutColor;
					break;
				case StageEnvironmentType.Underwater:// 水中
					space.color = Constants.GrayoutColor;
					water.color = Color.white;
					ground.color = Constants.GrayoutColor;
					break;
			}
		}
	}
}
