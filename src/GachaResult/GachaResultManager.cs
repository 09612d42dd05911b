/*
 * Manages the gacha result scene. Awake shows the loading screen and creates the FSM. OnDataLoaded
 * wires and starts the presenter state, hides loading, and draws the static gacha_result and
 * gacha_bounus. Update steps the FSM each frame. The static fields must be filled before
 * OnDataLoaded and are reset in OnDestroy.
 */
using DRADELOR.FSM;
using DRADELOR.Model;
using System.Linq;
using UnityEngine;

namespace DRADELOR.GachaResult
{
	public class GachaResultManager : SceneManager
	{
		public static Gacha.UIGachaType gachaType;
		public static bool isSecondaryEvent;

		FiniteStateMachine fsm;

		[SerializeField] GachaResultPresenter gachaResultPresenter;

		public static DTO.gacha_result[] gacha_result { get; set; }

		public static ResourcePair[] gacha_bounus { get; set; }

		public static int effect_id { get; set; }

		void Awake()
		{
			NowLoading.Instance.Show();
			NowLoading.Instance.Progress = 0;
			this.fsm = new FiniteStateMachine();
		}

		public override void OnDataLoaded()
		{
			NowLoading.Instance.Progress = 0.5f;

			// シーン遷移処理
			this.gachaResultPresenter.AsState(this.fsm)
				.SetTransition(new DelegateState(this.fsm, (from, via) =>
				{
					// Runs once the presenter reports IsClosed, which happens after its Next
					// button is clicked, and leaves for the gacha scene.
					LevelManager.Instance.ChangeToGachaWithDefault(gachaType, isSecondaryEvent);
				}), () => this.gachaResultPresenter.IsClosed);

			this.fsm.StartFSM(this.gachaResultPresenter.AsState(this.fsm));

			NowLoading.Instance.Progress = 1.0f;
			NowLoading.Instance.Hide();

			this.NotifyOnSceneInitialized();

			var gachaResults = gacha_result.Select(a => new Model.GachaResult(a)).ToArray();

			gachaResultPresenter.DrawResult(gachaResults, gacha_bounus);
		}

		void Update()
		{
			this.fsm.UpdateState();
		}

		void OnDestroy()
		{
			gachaType = Gacha.UIGachaType.NONE;
    
			gacha_result = Enumerable.Empty<DTO.gacha_result>().ToArray();
			gacha_bounus = Enumerable.Empty<ResourcePair>().ToArray();

			isSecondaryEvent = false;

			effect_id = 0;
        }
	}
}
