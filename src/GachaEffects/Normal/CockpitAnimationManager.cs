/*
 * Drives the gacha cockpit and item slider Animators through named parameters; Init must run
 * first, because it seeds the item count and starts copying the slider's availability flag every
 * frame.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections;
using DRADELOR.Model;
using System.Collections.Generic;
using UniRx;
using DRADELOR;

namespace DRADELOR.GachaEffects.Normal
{
    public class CockpitAnimationManager : MonoBehaviour
    {
        [SerializeField] Animator CockpitAnimator;
        [SerializeField] Animator ItemSliderAnimator;

        public IObservable<int> SurplusItemCountStream;

        bool IsAvailabe;

        public void Init(IEnumerable<ResourcePair> Items)
        {
            CockpitAnimator.SetInteger("1TimesOver", Items.Count());

            // Polls the integer every frame and emits only when it changes; nothing polls until
            // someone subscribes, and the stream is null before Init.
            SurplusItemCountStream = Observable
                .EveryUpdate()
                .Select(_ => CockpitAnimator.GetInteger("1TimesOver"))
                .DistinctUntilChanged();

            // IsAvailabe trails the animator by up to one frame and is false before the first
            // update after Init.
            Observable
                .EveryUpdate()
                .Select(_ => ItemSliderAnimator.GetBool("NextOrEndIsAvailable"))
                .Subscribe(flag => IsAvailabe = flag)
                .AddTo(this);
        }

        public void DrawNext()
        {
            if(IsAvailabe)
            {
                ItemSliderAnimator.SetBool("NextItem", true);
            }
        }

        public bool CanGoToNextStep()
        {
            // True while NextItem is false, so after DrawNext it stays false until something
            // clears that flag.
            return !ItemSliderAnimator.GetBool("NextItem");
        }

        public void BeginAnimation()
        {
            CockpitAnimator.SetBool("GasyaStart", true);
            CockpitAnimator.SetBool("Close", true);
        }

        public void TouchTouchPanel()
        {
            CockpitAnimator.SetBool("TouchPanel", true);
        }

        public void FinishAnimation()
        {
            if(IsAvailabe)
            {
                CockpitAnimator.SetBool("End", true);
            }
        }

        [SerializeField] GameObject itemIcon;
        public void ForceSkipToItemStep()
        {
            itemIcon.SetActive(true);
            CockpitAnimator.SetBool("Close", true);
            // Jumps straight to the LightFadeOut state instead of waiting for transitions, with
            // the item icon already visible.
            CockpitAnimator.Play("LightFadeOut");
        }
    }
}
