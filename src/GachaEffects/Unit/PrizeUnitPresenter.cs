/*
 * Shows the won units one at a time. After Begin, each change of the scene animator's 1TimesOver
 * integer, polled every frame, fills the texture, name, skill area and reward icon for the next
 * unit and starts a timed reveal coroutine. The next button, also gated by Begin, closes the
 * popup. It then either advances the animator to the next unit or, once 1TimesOver has been 0,
 * plays the hide animation that sets IsFinishedAnimation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Master;
using DRADELOR.Tutorial;
using UniRx;
using UnityEngine;

namespace DRADELOR.GachaEffects.Unit
{
    public class PrizeUnitPresenter : MonoBehaviour
    {
        /// <summary>
        /// Emits once per unit, one second after its reveal coroutine has re-enabled the next
        /// button.
        /// </summary>
        public IObservable<UniRx.Unit> OnPrizeAnimationFinish
        {
            get
            {
                return onPrizeAnimationFinish.AsObservable();
            }
        }

        public IObservable<UniRx.Unit> OnNextButtonClicked
        {
            get
            {
                return nextBtn.OnClickAsObservable();
            }
        }

        public bool IsFinishedAnimation { get; private set; }

        [SerializeField]
        UIRawUnit unitTexture;

        [SerializeField]
        UILabel unitName;

        [SerializeField]
        Animator sceneAnimator;

        [SerializeField]
        UIButton nextBtn;

        [SerializeField]
        DRADELOR.UI.RewardIconParent rewardParent;

        [SerializeField]
        UnitSkillArea area;

        [SerializeField]
        Animator popupAnimator;

        Subject<UniRx.Unit> onPrizeAnimationFinish = new Subject<UniRx.Unit>();

        /// <summary>
        /// Index of the next unit to show; it stays -1 until the first 1TimesOver emission after
        /// Begin, which only sets it to 0.
        /// </summary>
        int count = -1;

        // ドラマティック演出のための特殊処理、わかりずらいよ
        ReactiveProperty<bool> beginStrem = new ReactiveProperty<bool>(false);

        // PenguinAnimatorのFSMからAnimationの状態を取れないので、持っておく必要
        IObservable<int> OneTimesOverStream;
        private bool IsLast { get; set; }

        /// <summary>
        /// Each entry pairs an MS with a pair: the first item sets the Already flag and picks the
        /// popup branch, and the second is the blueprint amount shown on the reward icon.
        /// </summary>
        IEnumerable<Tuple<MS, Tuple<bool, int>>> Units =
           Enumerable.Empty<Tuple<MS, Tuple<bool, int>>>();

        /// <summary>
        /// Holds the running reveal coroutine, which is stopped before the next unit starts so that
        /// reveals do not overlap.
        /// </summary>
        IEnumerator currentCoruntine = null;
        void Awake()
        {
            
            beginStrem.AddTo(this);
            onPrizeAnimationFinish.AddTo(this);
            popupAnimator.SetBool("Stacked", true);

            // Clicks count only after Begin; the handler disables the button until the next reveal
            // coroutine enables it again.
            nextBtn.OnClickAsObservable()
                .Where(_ => beginStrem.Value)
                .Subscribe(_ =>
                {
                    nextBtn.isEnabled = false;
                    sceneAnimator.SetBool("RareStarEnd" ,true);
                    popupAnimator.SetBool("IsOpen" ,false);
                    sceneAnimator.SetBool("TouchClose", true);
                    // IsLast becomes true once 1TimesOver has been 0 and is never reset, so from
                    // then on each click hides instead of advancing.
                    if(IsLast)
                    {
                        StartCoroutine("BeginHideAnimation");
                    }else
                    {
                        sceneAnimator.SetBool("NextUnit", true);
                    }
                       
                })
                .AddTo(this);

            OneTimesOverStream = Observable.EveryUpdate()
                .Select(_ => sceneAnimator.GetInteger("1TimesOver"));

            // CombineLatest also emits when Begin sets beginStrem to true, and that emission only
            // moves count from -1 to 0. Each later distinct 1TimesOver value shows Units[count]:
            // with three units, the second, third and fourth emissions show units 0, 1 and 2, and
            // later ones do nothing.
            OneTimesOverStream
                .DistinctUntilChanged()
                .CombineLatest(
                    beginStrem,
                    (num, flag) => new {num = num, flag = flag}
                     )
                .Where(a => a.flag == true)
                .Subscribe(change =>
                {
                    var num = change.num;

                    if (currentCoruntine != null)
                    {
                        StopCoroutine(currentCoruntine);
                    }

                    
                    if (count != -1)
                    {
                        var UnitsArray = Units.ToArray();
                        if (count < UnitsArray.Length)
                        {
                            var unit = UnitsArray[count];
                            unitTexture.alpha = 1.0f;
                            unitTexture.MSID.Value = unit.Item1.ms_id;
                            unitName.text = unit.Item1.name;
                            area.Init(unit.Item1.ms_id);
                            rewardParent.SetReward(new Model.ResourcePair(ResourceType.Blueprint ,unit.Item1.ms_id, unit.Item2.Item2 ), true);
                            count = count + 1;
                            currentCoruntine = BeginPriseAnimation(unit);
                            StartCoroutine(currentCoruntine);
                        }
                    }
                    else
                    {
                        count = 0;
                    }

                })
                .AddTo(this);

            // Fires whenever the polled value becomes 0, including a first polled value of 0, so
            // IsLast is only ever set to true.
            OneTimesOverStream
                .DistinctUntilChanged()
                .Where(num => num == 0)
                .Subscribe(num =>
                {
                    IsLast = ( num == 0 );
                })
                   .AddTo(this);
        }

        public void Init(IEnumerable<Tuple<MS, Tuple<bool, int>>> resultUnits)
        {
            Units = resultUnits;
        }

        /// <summary>
        /// Opens the gate for both the next button and the animator-driven reveal stream.
        /// </summary>
        public void Begin()
        {
            beginStrem.Value = true;
        }
        

        /// <summary>
        /// Sets the Already and RareStarValue animator parameters and waits just under a second. It
        /// then plays a sound chosen by rarity and runs one of two branches before enabling the
        /// next button.
        /// </summary>
        IEnumerator BeginPriseAnimation(Tuple<MS, Tuple<bool, int>> unit)
        {
            sceneAnimator.SetBool("Already", unit.Item2.Item1);
            var rarity = unit.Item1.rarity;
            sceneAnimator.SetInteger("RareStarValue",rarity);

            yield return new WaitForSeconds(0.99f);

            // Rarities 3 to 6 share one sound; any rarity outside 1 to 6 plays none.
            switch(rarity)
            {
                case 1:
                    SoundManager.Instance.PlaySE("20059");
                    break;
                case 2:
                    SoundManager.Instance.PlaySE("20060");
                    break;
                case 3:
                case 4:
                case 5:
                case 6:
                    SoundManager.Instance.PlaySE("20061");
                    break;
            }

            // When the first pair item is true, the popup opens a second after RareStar; otherwise
            // the texture's Win(0) plays first and RareStar is set a second later.
            if(unit.Item2.Item1)
            {
                sceneAnimator.SetBool("RareStar",true);

                yield return new WaitForSeconds(0.99f);

                popupAnimator.SetBool("IsOpen",true);
            }else
            {
                unitTexture.Win(0);
                yield return new WaitForSeconds(0.99f);
                sceneAnimator.SetBool("RareStar",true);
            }

            nextBtn.isEnabled = true;

            yield return new WaitForSeconds(1.0f);

            onPrizeAnimationFinish.OnNext(UniRx.Unit.Default);
        }

        IEnumerator BeginHideAnimation()
        {
            sceneAnimator.SetBool("End", true);
            yield return new WaitForSeconds(1.0f);

            IsFinishedAnimation = true;
        }
        // HACK: 強制的に終了させる
        public void ForceFinish()
        {
            StartCoroutine("BeginHideAnimation");
            popupAnimator.SetBool("IsOpen", false);
        }
    }


}
