/*
 * Builds a popup showing the arena title rewards and the local user's progress toward the next
 * title. Create instantiates the prefab under the UI camera and calls Init. Init fills the reward
 * grid once from master data and sets the name and title labels. It then subscribes to the arena's
 * title points so the progress slider and the remaining-points label follow later changes. Those
 * subscriptions are tied to the popup through AddTo.
 */
using System;
using DRADELOR.Master;
using DRADELOR.Model;
using NGUI.Meiosis;
using UnityEngine;
using System.Linq;
using UniRx;

namespace DRADELOR.Arena.UI
{
	public class TitleRewardPopup : DRADELOR.UI.UIPopup
	{
		/// <summary>
		/// Init runs before the popup is returned, so a caller subscribing to OnYes gets an already
		/// populated popup.
		/// </summary>
		public static TitleRewardPopup Create(DRADELOR.Model.Arena arena)
		{
			var prefab = Assets.Load<GameObject>("Prefabs/UI/Arena/TitleRewardPopup");
			var go = GameObject.Instantiate(prefab);
			go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
			var popup = go.GetComponent<TitleRewardPopup>();
			popup.Init(arena);
			return popup;
		}

		[SerializeField]
		private UILabel lblUserName;

		[SerializeField]
		private UILabel lblTitleName;

		[SerializeField]
		private UILabel lblNeedTitlePoint;

		[SerializeField]
		private UISlider sliderToNextTitle;

		[SerializeField]
		private UIButton btnYes;

		public IObservable<UniRx.Unit> OnYes { get { return btnYes.OnClickAsObservable(); } }

		[SerializeField]
		private UIGrid grid;

		[SerializeField]
		private UIScrollView scrollView;

		private void Init(DRADELOR.Model.Arena arena)
		{

			// Pairs every title with its rewards, turning a null lookup into an empty array. It
			// drops titles needing zero points and titles without rewards, then orders the rest by
			// required points, lowest first.
			var reward =                          
				from entry in DRADELOR.Master.ArenaTitle.GetAll().ToDictionary(title => title, title => DRADELOR.Master.ArenaTitleReward.GetsByTitleID(title.title_id) ?? new ResourcePair[0])
				where entry.Key.title_pt_need != 0
				where entry.Value.Any()
				orderby entry.Key.title_pt_need
				select entry;

			var rewards = reward.ToArray();

			var t = grid.transform;
			var current = arena.TitlePoint.Value;
			for (int i = 0; i < rewards.Length; ++i)
			{
				var pair = rewards[i];
				var plate = RewardPlate.Create(t);
				// A plate is marked reached when the points at Init meet its requirement; with 300
				// points a 300-point title counts as reached. Plates are not re-rendered when
				// points change later.
				plate.Render(pair.Key, pair.Value, pair.Key.title_pt_need <= current);
			}

			// The grid is laid out after every plate is added, and the scroll view is then
			// returned to its start.
			grid.repositionNow = true;
			scrollView.ResetPosition();

			// Characters the label's font cannot draw are replaced with '*'.
			lblUserName.text = lblUserName.trueTypeFont.ReplaceUndefinedCharacter(DRADELOR.Model.LocalUser.Instance.Name, '*');
			lblTitleName.text = DRADELOR.Master.ArenaTitle.GetByPt(arena.TitlePoint.Value).name;

			arena.TitlePoint
				.Select(pt =>
				{
					var next = DRADELOR.Master.ArenaTitle.GetNextByPt(pt);
					if (next == null)
					{
						//次のがないので100%
						return 1.0f;
					}
					else
					{
						var now = DRADELOR.Master.ArenaTitle.GetByPt(pt);
						var need = next.title_pt_need - now.title_pt_need;
						var have = pt - now.title_pt_need;
						// Gives the fraction covered of the current tier. With the current title
						// at 100, the next at 300 and 200 points: (200 - 100) / (300 - 100) = 0.5.
						return (float) have / need;
					}

				})
				.Subscribe(progress => { sliderToNextTitle.value = progress; })
				.AddTo(this);

			arena.TitlePoint
				.Select(pt =>
				{
					var next = DRADELOR.Master.ArenaTitle.GetNextByPt(pt);
					if (next == null)
					{
						// With no higher title the label reads "0 pt".
						return 0;
					}
					else
					{
						// With the next title at 300 and 250 points, the label reads "50 pt".
						return next.title_pt_need - pt; 
					}
				})
				.SubscribeToText(lblNeedTitlePoint, need => string.Format("{0} pt", need))
				.AddTo(this);
		}
	}
}
