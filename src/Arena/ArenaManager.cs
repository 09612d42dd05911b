using System.Linq;
using DRADELOR.Arena.UI;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Arena
{
	/// <summary>
	/// The arena scene: the title reward list, shown for the player's arena standing at the start
	/// and again from TitleRewardButton (its OK closes it); the rivals of Arena_Index, each of which
	/// starts an arena battle through Arena_BattleStart; Back to MyPage.
	/// </summary>
	public class ArenaManager : SceneManager
	{
		[SerializeField]
		private UIButton titleRewardButton;

		[SerializeField]
		private UIButton backButton;

		[SerializeField]
		private UIGrid rivals;

		public override void OnDataLoaded()
		{
			titleRewardButton.GetComponent<UILabel>().text = "Title rewards";
			titleRewardButton.OnClickAsObservable().Subscribe(_ => ShowTitleRewards()).AddTo(this);
			backButton.OnClickAsObservable().Subscribe(_ => LevelManager.Instance.ChangeToMyPage()).AddTo(this);
			API.Arena_Index().Subscribe(r => ShowRivals(r.Response.enemy_list)).AddTo(this);
			ShowTitleRewards();
		}

		/// <summary>One button a rival: name, rank and power.</summary>
		void ShowRivals(DTO.EnemyInfo[] enemies)
		{
			foreach (var rival in enemies.Select(enemy => new ArenaRivalInfo(enemy)))
			{
				var button = new GameObject("Rival").AddComponent<UIButton>();
				rivals.AddChild(button.transform);
				button.gameObject.AddComponent<UILabel>().text = string.Format("{0}  Rank {1}  Power {2}", rival.UserName, rival.Ranking, rival.TotalPower);
				button.OnClickAsObservable().SelectMany(_ => API.Arena_BattleStart(rival.UserID))
					.Subscribe(r => LevelManager.Instance.ChangeToArenaBattle(rival, r.Response.token)).AddTo(button);
			}
		}

		void ShowTitleRewards()
		{
			var popup = TitleRewardPopup.Create(LocalUser.Instance.UserArena);
			popup.OnYes.Subscribe(_ => { UIPopup.Pop(); Destroy(popup.gameObject); }).AddTo(popup);
			UIPopup.Push(popup);
		}
	}
}
