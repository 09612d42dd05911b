using DRADELOR.Arena.UI;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Arena
{
	/// <summary>
	/// The arena scene; of it the slice has the title reward list, shown for the player's arena
	/// standing at the start and again from TitleRewardButton. Its OK closes it.
	/// </summary>
	public class ArenaManager : SceneManager
	{
		[SerializeField]
		private UIButton titleRewardButton;

		public override void OnDataLoaded()
		{
			titleRewardButton.GetComponent<UILabel>().text = "Title rewards";
			titleRewardButton.OnClickAsObservable().Subscribe(_ => ShowTitleRewards()).AddTo(this);
			ShowTitleRewards();
		}

		void ShowTitleRewards()
		{
			var popup = TitleRewardPopup.Create(LocalUser.Instance.UserArena);
			popup.OnYes.Subscribe(_ => { UIPopup.Pop(); Destroy(popup.gameObject); }).AddTo(popup);
			UIPopup.Push(popup);
		}
	}
}
