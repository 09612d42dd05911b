/*
 * Runs the normal gacha reveal scene: it shows the loading screen and loads the operator texture
 * bundle for the static gachaResult. It then hands the prizes and operator text to the presenter
 * and starts its state machine. Once the presenter reports STEP.END, a delayed coroutine leaves
 * for the result or gacha screen. gachaResult must be set before OnDataLoaded runs, since it is
 * read without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.FSM;
using DRADELOR.GachaEffects.Normal;
using DRADELOR.Model;
using DRADELOR.DTO;
using DRADELOR.Gacha;
using UniRx;
using UnityEngine;

namespace DRADELOR.GachaEffects.Normal
{
    public class NormalGachaEffectSceneManager : SceneManager
    {
        [SerializeField]
        private NormalGachaEffectScenePresenter normalGachaEffectScenePresenter;
        private FiniteStateMachine fsm;
        public static Gacha_Execute gachaResult { get;set;}
        
        // Use this for initialization
        void Awake ()
        {
            NowLoading.Instance.Show();
            NowLoading.Instance.Progress = 0.0f;
            // AddTo ties the state machine to this component's lifetime, and Update ticks it once
            // per frame.
            fsm = new FiniteStateMachine().AddTo(this);

            this.NotifyOnSceneInitialized();

        }
        public override void OnDataLoaded()
        {
            var path = Path.ToGachaOperatorTexture(gachaResult.operator_id);
            NowLoading.Instance.Progress = 0.5f;
            // One resource pair per entry of gacha_result, kept in that order.
            var prizes = gachaResult.gacha_result.Select(a => a.ResourcePair).ToArray();
            var effect = new operator_effect(gachaResult.operator_id,gachaResult.operator_text,gachaResult.operator_name);
            Assets
                .LoadAssetBundles(new string[]{path}, this)
                .Subscribe(progress =>
                {
                    NowLoading.Instance.Progress = progress;
                },() => 
                {
                    NowLoading.Instance.Hide();
                    normalGachaEffectScenePresenter.Init(prizes, effect);
                    // Init subscribes to CurrentStep before the FSM starts, so an END step reached
                    // once the machine runs is not missed.
                    Init();
                    fsm.StartFSM(normalGachaEffectScenePresenter.AsState(fsm));
                })
                .AddTo(this);
        }

        private IEnumerator FinishAnimation()
        {
            // 演出が終わった後に遷移させるとWARNING出るので、ちょっと待つ
            yield return new WaitForSeconds(1.0f);
            // More than one result goes to the result list screen; a single result returns
            // straight to the normal gacha screen.
            if(gachaResult.gacha_result.Count() > 1)
            {
                LevelManager.Instance.ChangeToGachaResult(gachaResult, UIGachaType.NORMAL_GACHA, false);
            }else
            {
                LevelManager.Instance.ChangeToGachaWithDefault(UIGachaType.NORMAL_GACHA,false);
            }
            
        }

        private void Init()
        {
            normalGachaEffectScenePresenter
                .CurrentStep
                .Subscribe(step =>
                {
                    if (step == STEP.END)
                    {
                        // The coroutine is started by name, so the string must match the method
                        // name.
                        StartCoroutine("FinishAnimation");
                    }
                })
                .AddTo(this);
        }

        void Update()
        {
            fsm.UpdateState();
        }

        void OnDestroy()
        {
            Debug.Log("Destroy");
        }
    }

}
