/*
 * Holds the area background sprite of a stage icon, shown or hidden as a whole. Init picks the
 * sprite by stage environment, and any other environment value leaves the current sprite name
 * unchanged.
 */
using UnityEngine;
using System;
using DRADELOR.UI;
using UnityEngine.SceneManagement;
using UniRx;

namespace DRADELOR.MissionMap
{
	[Serializable]
	public class Environment
	{	
		[SerializeField]
		private UISprite sprite;

		public void Show()
		{
			sprite.gameObject.SetActive(true);
		}
		
		public void Hide()
		{
			sprite.gameObject.SetActive(false);
		}

		public void Init(StageEnvironmentType environment)
		{
			switch (environment)
			{
			case StageEnvironmentType.Ground:
				sprite.spriteName = "AreaGround";
				break;
			case StageEnvironmentType.Space:
				sprite.spriteName = "AreaSpace";
				break;
			case StageEnvironmentType.Underwater:
				sprite.spriteName = "AreaUnderWater";
				break;
			}
		}
	}
}
