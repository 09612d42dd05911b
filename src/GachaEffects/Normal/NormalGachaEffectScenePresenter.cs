/*
 * Runs a gacha reveal by turning button clicks into a step sequence and passing them to the
 * cockpit animation manager. Init must be called once before use; it wires every subscription, and
 * each one ends when this object is destroyed. The private step field drives the button logic,
 * while CurrentStep republishes most changes for observers. FINAL_ITEM is stored only in step.
 */
using UnityEngine;
using DRADELOR.FSM;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.UI;
using System.Collections;
using DRADELOR.Model;
using UniRx;

namespace DRADELOR.GachaEffects.Normal
{
	public class NormalGachaEffectScenePresenter : StateMonoBehaviour
	{
		
		[SerializeField]
		private CockpitAnimationManager
			cockpitAnimationManager;
		
		[SerializeField]
		private UIButton
			CockpitButton;
		
		[SerializeField]
		private UIButton
			NextItemButton;
		
		[SerializeField]
		private UIButton
			skipButton;
		
		[SerializeField]
		private RewardIconParent
			rewardItem;
		
		[SerializeField]
		private UILabel
			rewardName;
	
		public bool IsAnimationFinished { get; set; }

		/// <summary>
		/// -1 means no count has arrived yet. The first emission only sets it to 0, and each later
		/// one shows that reward and advances. For example, counts 2, 1, 0 show items 0 and 1.
		/// </summary>
		private int
			index = -1;

		public ReactiveProperty<STEP>
			CurrentStep;

		private STEP
			step;

	
		public void Init (IEnumerable< ResourcePair> ResourceList,operator_effect effect)
		{
			cockpitAnimationManager.Init (ResourceList);
		
			
			// Starts from step's current value, which is the enum default unless set earlier.
			CurrentStep = new ReactiveProperty<STEP> (step)
				.AddTo (this);
		
		
			var textureItem = OperatorEffectManager.GetOperatorTextureById (effect.operator_id);
			cockpitAnimationManager.SurplusItemCountStream.Subscribe (count => {
				if (index != -1) {
					var res = ResourceList.ElementAt (index);

					rewardName.text = !string.IsNullOrEmpty (res.name) ? res.name : "no name";

					
					rewardItem.SetReward (res, true);

				
					index++;
				} else
				
					index = 0;

			}).AddTo (this);

			// Once no items remain, the next NextItem click finishes the animation instead of
			// drawing again.
			cockpitAnimationManager.SurplusItemCountStream.Where (count => count == 0)
			.Subscribe (count => {
				step = STEP.FINAL_ITEM;
			}).AddTo (this);

		
			CockpitButton.OnClickAsObservable ().Subscribe (_ => {
				Debug.Log (step.ToString ());
			
				if (step == STEP.STANBY) {

					cockpitAnimationManager.BeginAnimation ();
				
					step = STEP.TOUCH_SCREEN;
					CurrentStep.Value = STEP.TOUCH_SCREEN;
					
				} else if (step == STEP.TOUCH_SCREEN) {
				
					cockpitAnimationManager.TouchTouchPanel ();
					step = STEP.ITEM;
					CurrentStep.Value = STEP.ITEM;
				
				}
				
			
			}).AddTo (this);

		
			// Clicks are dropped while the manager says it cannot advance.
			NextItemButton.OnClickAsObservable ()
					.Where (_ => cockpitAnimationManager.CanGoToNextStep ())
					.Subscribe (_ => {
				if (step == STEP.FINAL_ITEM) {
					cockpitAnimationManager.FinishAnimation ();
					
					step = STEP.END;

					CurrentStep.Value = STEP.END;

				} else {
					
					cockpitAnimationManager.DrawNext ();
				}
				
			
			}).AddTo (this);


			skipButton.OnClickAsObservable ()
					.Subscribe (_ => {
				// With several rewards, skip ends at once. With one or none, it forces the
				// animation to the item step.
				if (ResourceList.Count () > 1) {
					step = STEP.END;
					CurrentStep.Value = STEP.END;
					return;

				}
				
				cockpitAnimationManager.ForceSkipToItemStep ();
				CurrentStep.Value = STEP.ITEM;
				step = STEP.ITEM;
			}).AddTo (this);

			// Counts results from the scene manager's stored gacha result rather than from
			// ResourceList.
			CurrentStep.Where (v => v == STEP.ITEM && NormalGachaEffectSceneManager.gachaResult.gacha_result.Count () == 1)
					.Subscribe (_ => {
				skipButton.isEnabled = false;
				skipButton.gameObject.SetActive (false);
			}).AddTo (this);
		}
	
		protected override void Awake ()
		{
			base.Awake ();
			IsAnimationFinished = false;

		}
	
		protected override void OnBehaviourStateEnter (State from, ITransition via)
		{
			base.OnBehaviourStateEnter (from, via);
		
		}
	
	}
}
