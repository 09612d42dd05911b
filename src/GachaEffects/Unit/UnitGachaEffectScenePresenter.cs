/*
 * Runs the unit gacha effect as an FSM state. Init stores the pulled units, hands them to the
 * silhouette changer and the prize presenter, and wires the skip paths; state entry later reads
 * the stored units to set animator parameters, so Init must run first. The prize presenter begins
 * when the changer reports finished or when Skip turns true. A skip then cuts the effect short in
 * one of two ways, depending on whether one unit or several were pulled.
 */
using System;
using DRADELOR.FSM;
using DRADELOR.Master;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace DRADELOR.GachaEffects.Unit
{
	/// <summary>
	/// 本演出
	/// </summary>
	public class UnitGachaEffectScenePresenter : DRADELOR.FSM.StateMonoBehaviour
	{
		[SerializeField] Animator cameraAnimator;
		[SerializeField] UnitSilhouetteChanger changer;
		[SerializeField] PrizeUnitPresenter prizeUnitPresenter;
		[SerializeField] Animator unitMoveAnimator;
		[SerializeField] Animator effectUnitGachaAnimator;
		[SerializeField] GameObject cockpit;
		[SerializeField] UIButton skipButton;

		AnimatonType animatonType;

		/// <summary>
		/// Set by Init and read on state entry. Each Item1 supplies the rarity, and the whole tuple
		/// goes to the prize presenter.
		/// </summary>
		IEnumerable<Tuple<MS, Tuple<bool, int>>> items;

		public bool IsAnimationFinished
		{
			get
			{
				return this.prizeUnitPresenter.IsFinishedAnimation;
			}
		}

		/// <summary>
		/// Max throws on an empty sequence, so at least one unit is needed. One unit sets the
		/// one-pull flags with counts of 1; ten units set Move10Time and 1TimesOver to 10 and turn
		/// 10Time on.
		/// </summary>
		void SetAnimatorParametor(IEnumerable<Tuple<MS, Tuple<bool, int>>> resultUnits)
		{
			// 最大レアリティ
			int maxRare = resultUnits.Max(u => u.Item1.rarity);

			// 演出に関わるパラメーター
			this.effectUnitGachaAnimator.SetBool("Skip", false);

			var count = resultUnits.Count();
			if (count == 1)
			{
				this.unitMoveAnimator.SetBool("Move1Time", true);
				this.unitMoveAnimator.SetInteger("Move10Time", 1);
				this.effectUnitGachaAnimator.SetBool("1Time", true);
				this.effectUnitGachaAnimator.SetBool("10Time", false);
				this.effectUnitGachaAnimator.SetInteger("1TimesOver", 1);
			}
			else
			{
				this.unitMoveAnimator.SetBool("Move1Time", false);
				this.unitMoveAnimator.SetInteger("Move10Time", count);
				this.effectUnitGachaAnimator.SetBool("1Time", false);
				this.effectUnitGachaAnimator.SetBool("10Time", true);
				this.effectUnitGachaAnimator.SetInteger("1TimesOver", count);
			}
			this.animatonType = AnimatonType.Common;
		}

		private void SkipOneGacha()
		{
			this.cockpit.SetActive(false);
			this.effectUnitGachaAnimator.Play("LandingLast");
		}

		/// <summary>
		/// Freezes the effect animator at speed 0 instead of jumping to a state, and makes the
		/// prize presenter finish at once.
		/// </summary>
		private void SkipTenGacha()
		{
			this.effectUnitGachaAnimator.speed = 0.0f;
			this.prizeUnitPresenter.ForceFinish();
		}

		public void Init(IEnumerable<Tuple<MS, Tuple<bool, int>>> resultUnits, operator_effect? effect)
		{
			this.items = resultUnits;

			this.changer.Init(resultUnits.Select(a => a.Item1));

			this.prizeUnitPresenter.Init(resultUnits);
			this.changer.IsFinished.Where(flag => flag == true).Subscribe(flag => {
				this.prizeUnitPresenter.Begin();
				
				if (resultUnits.Count() == 1) // ガシャが１回だった時はスキップボタンを非表示
				{
					this.skipButton.gameObject.SetActive(false);
					this.skipButton.isEnabled = false;
				}
			}).AddTo(this);

			// Polled every frame, so a Skip set by the animator is caught as well as one set by
			// the button. DistinctUntilChanged lets only the false-to-true change act, and only
			// once.
			var skipFlags = Observable
			            .EveryUpdate()
			            .Select(_ => this.effectUnitGachaAnimator.GetBool("Skip"));
			skipFlags.DistinctUntilChanged().Subscribe (flag => {
				if(flag) {
					this.prizeUnitPresenter.Begin(); // パール入手演出は Begin()が呼び出されて時に再生が始まるので
					if (resultUnits.Count() == 1) // ガシャが１回だった時
					{
						this.SkipOneGacha();
					}
					else
					{
						this.SkipTenGacha();
					}
				}
			}).AddTo(this);

			skipButton.OnClickAsObservable().Subscribe(_=>{
				this.effectUnitGachaAnimator.SetBool("Skip", true);
				skipButton.isEnabled = false;
				skipButton.gameObject.SetActive(false);
				SoundManager.Instance.PlaySE("20019");
			}).AddTo(this);

			// チュートリアル中は表示しない
			skipButton.gameObject.SetActive(!DRADELOR.Tutorial.TutorialStatus.IsTutorialMode);

		}

		protected override void OnBehaviourStateEnter(DRADELOR.FSM.State from, ITransition via)
		{
			base.OnBehaviourStateEnter(from, via);
			this.cameraAnimator.enabled = true;

			SetAnimatorParametor(this.items);
			switch (this.animatonType) {
			case AnimatonType.None:
				this.effectUnitGachaAnimator.SetBool("Common", true);
				break;
			case AnimatonType.Common:
				this.effectUnitGachaAnimator.SetBool("Common", true);
				break;
			}
		}
	}

	class UnitWithColor
	{
		public readonly int unitId;
		public readonly Vector4 color;

		public UnitWithColor(int unitId, Vector4 color)
		{
			this.unitId = unitId;
			this.color = color;
		}
	}
}
