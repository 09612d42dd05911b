/*
 * Lays out gacha results and reports when the player is done. DrawResult sorts the items and
 * builds one or two rows through the factory. The Next button sets IsClosed, which the manager's
 * FSM polls in order to leave the scene. IsClosed is cleared again on each state entry.
 */
using DRADELOR.FSM;
using UnityEngine;
using UniRx;
using DRADELOR.Model;
using System.Linq;
using DRADELOR.UI;

using DRADELOR.Master;
using System;
using DRADELOR.Common.UI;
using DRADELOR.GachaResult.UI;

namespace DRADELOR.GachaResult
{
	public class GachaResultPresenter : DRADELOR.FSM.StateMonoBehaviour
	{
		[SerializeField] UIButton NextButton;

		#region 1~5件表示 & 6件以上表示用

		[SerializeField] GameObject TopResultContainer;
		[SerializeField] GameObject CenterResultContainer;
		[SerializeField] GameObject BottomResultContainer;

		#endregion

		public bool IsClosed { get; private set; }

		public IObservable<UniRx.Unit> NextButtonClickAsObservable;

		public void DrawResult(Model.GachaResult[] gachaResults, ResourcePair[] bounus)
		{
			// ResourcePairっぽいやつを取得
			var items = gachaResults.Select(r => {
				// A blueprint result is shown by its first blueprint pair; any other result is
				// shown by its own resource pair.
				return r.IsBlueprint ? r.BluePrints.ElementAt(0) :  r.ResourcePair;
			});

			if (items.All(r => r.resource_type == ResourceType.Blueprint || r.resource_type == ResourceType.Unit))
			{
				// Sorts only when every item is a unit or a blueprint: highest rarity first, then
				// ascending ms_id. items stays a deferred query, so each Count, Take and Skip
				// below runs it again.
				items = items
					.OrderByDescending(r => MS.Get(r.resource_id).rarity)
					.ThenBy(r => MS.Get(r.resource_id).ms_id);
			}

			var count = items.Count();
			if (count == 11)
			{
				var resultLine = GachaResultItemFactory.Instance.CreateGachaResultLine(count);
				resultLine.Init(items, this.CenterResultContainer.transform);
			}
			else
			{
				// Six to ten items are split over two rows with the odd one on top: 7 gives 3 + 1
				// = 4 above and 3 below, and 10 gives 5 and 5. Up to five items go in one centre
				// row.
				var numberOfMiddle = 0;
				if (count > 5)
				{
					if (items.Count() % 2 == 1) numberOfMiddle++;
					numberOfMiddle += count / 2;
				}
				else
				{
					numberOfMiddle = items.Count();
				}
                
				var firstLine = GachaResultItemFactory.Instance.CreateGachaResultLine(numberOfMiddle);
				if (items.Count() < 6)
				{
					firstLine.Init(items.Take(numberOfMiddle), this.CenterResultContainer.gameObject.transform);
				}
				else
				{
					Debug.LogFormat("上段の表示は{0}件", items.Take(numberOfMiddle).Count());
					firstLine.Init(items.Take(numberOfMiddle), this.TopResultContainer.gameObject.transform);

					var secondLine = GachaResultItemFactory.Instance.CreateGachaResultLine(items.Skip(numberOfMiddle).Count());

					Debug.LogFormat("下段の表示は{0}件", items.Skip(numberOfMiddle).Count());
					secondLine.Init(items.Skip(numberOfMiddle), this.BottomResultContainer.gameObject.transform);
				}


			}


		}

		protected override void Awake()
		{
			base.Awake();

			this.NextButtonClickAsObservable = this.NextButton.OnClickAsObservable();
			this.IsClosed = false;


			this.NextButtonClickAsObservable.Subscribe(_ =>
			       {
				       this.IsClosed = true;
			       }).AddTo(this);
		}

		protected override void OnBehaviourStateEnter(State from, ITransition via)
		{
			this.IsClosed = false;
			base.OnBehaviourStateEnter(from, via);
		}
	}
}
