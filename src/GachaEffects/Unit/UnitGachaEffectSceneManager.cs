/*
 * Runs the unit gacha reveal scene from static inputs set before it loads: either a single
 * unlocked unit given by MsId, or the units in gachaResult. OnDataLoaded builds the ordered unit
 * list and operator text and loads the unit bundles under the loading bar. It then signals
 * initialisation, initialises the presenter and starts the state machine. NextState picks the exit
 * screen, and OnDestroy clears the statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.FSM;
using DRADELOR.GachaEffects;
using DRADELOR.Master;
using DRADELOR.Model;
using DRADELOR.DTO;
using DRADELOR.Gacha;
using DRADELOR.Tutorial;
using UniRx;
using UnityEngine;

namespace DRADELOR.GachaEffects.Unit
{
    public class UnitGachaEffectSceneManager : SceneManager
    {
        FiniteStateMachine fsm;
        [SerializeField]
        UnitGachaEffectScenePresenter unitGachaEffectScenePresenter;

        public static Gacha_Execute gachaResult;
        public static UIGachaType selectedGachaType;
        public static bool isSecondaryEvent;
        public static bool UnlockUnit;
        public static int? MsId;
        
        // Use this for initialization
        void Awake ()
        {
            NowLoading.Instance.Show();
            NowLoading.Instance.Progress = 0.0f;

            fsm = new FiniteStateMachine();       
        }

        /// <summary>
        /// Wraps the MS as not a blueprint with amount 0, which matches the pair shape that
        /// getBluePrintInfo returns.
        /// </summary>
        private Tuple<MS, Tuple<bool, int>> BuildUnit(int msId)
        {
            var blueprint = Tuple.Create(false, 0);
            var unit = MS.Get(msId);
            return Tuple.Create(unit, blueprint);
        }

        public override void OnDataLoaded()
        {
            NowLoading.Instance.Progress = 0.5f;

            // ガチャ結果配列
            IEnumerable<Tuple<MS, Tuple<bool, int>>> MasterUnits = null;

            // ガチャで引き当てたユニットのアセットバンドルパス
            string[] AssetPaths = null;

            // ガチャ演出用キャラパス（1つのみ）
            int operatorId = 0;
            string[] OperatorPaths = Enumerable.Empty<string>().ToArray();

            // ガチャ演出用テキスト
            var effect = default(operator_effect);

            // 新入社員ガチャの場合
            if (UnlockUnit)
            {
                // Requires MsId, since reading Value on an empty nullable throws
                // InvalidOperationException.
                MasterUnits = Enumerable.Repeat(BuildUnit(MsId.Value), 1);
                
                effect = new operator_effect(0,string.Empty,string.Empty);                   
                operatorId = 1;
                AssetPaths = new string[]{ Path.ToUnit(MsId.Value) };
                OperatorPaths = AssetPaths;

            }
            else
            {
                // ガチャ実行の場合
                var resultUnits = gachaResult
                    .gacha_result
                    .Select(result => new Tuple<MS, Tuple<bool, int>>(MS.Get(result.resource_id), getBluePrintInfo(result)));
                // ユニークに絞る
                var distinctMsIds = gachaResult.gacha_result.Select(result => result.resource_id).Distinct().ToArray().Shuffle();

                // ソートして、IsNewがtrueのものは末ぽじへ
                MasterUnits = distinctMsIds
                    .SelectMany(id =>
                        resultUnits.Where(d => d.Item1.ms_id == id).OrderBy(meta => meta.Item2.Item1 == true ? 1 : 0 ))
                    .ToArray();

                // Take results with ids 5, 9, 5 where only the second 5 has a blueprint item: the
                // list above becomes 9, 5, 5 or 5, 5, 9, following Shuffle's order, with the
                // blueprint 5 placed after the plain 5. ToArray fixes that order for Count() and
                // for the presenter.
                effect = new operator_effect(gachaResult.operator_id, gachaResult.operator_text, gachaResult.operator_name);
                // One path per result with duplicates included, so a repeated unit names the same
                // bundle more than once.
                AssetPaths = gachaResult.gacha_result.Select(r => Path.ToUnit(r.resource_id)).ToArray();
                operatorId = gachaResult.operator_id;
                OperatorPaths = AssetPaths.ToArray();
            }
            // アセットバンドルロード
            Assets
                .LoadAssetBundles(OperatorPaths.ToArray(), this)
                .Subscribe(progress =>
                {
                    NowLoading.Instance.Progress = progress;
                }, () =>
                {
                    NowLoading.Instance.Hide();
                    // NotifyOnSceneInitialized is called only after the bundles have loaded and
                    // before the presenter starts.
                    NotifyOnSceneInitialized();
                    unitGachaEffectScenePresenter.Init(MasterUnits, effect);
                    fsm.StartFSM(unitGachaEffectScenePresenter.AsState(fsm));
                })
                .AddTo(this);

            // The exit transition is registered at once, before loading completes, and is guarded
            // by the presenter's IsAnimationFinished.
            unitGachaEffectScenePresenter.AsState(fsm)
                .SetTransition(NextState(MasterUnits), () => unitGachaEffectScenePresenter.IsAnimationFinished);
        }

        private State NextState(IEnumerable<Tuple<MS, Tuple<bool, int>>> MasterUnits)
        {
            return new DelegateState(fsm, (from, via) =>
            {
                // The branches are checked in order: a set MsId, as in the unlock path, goes to
                // unit training, and tutorial mode returns to the unit gacha screen. Otherwise the
                // unit count picks the screen.
                if (MsId.HasValue)
                {
                    LevelManager.Instance.ChangeToUnitTrainingWithMSID(MsId.Value);
                    return;
                }

                if (TutorialStatus.IsTutorialMode)
                {
                    LevelManager.Instance.ChangeToGachaWithDefault(UIGachaType.UNIT_GACHA, false);
                    return;
                }

                //Masterデータ正しくないと動かない
                if (MasterUnits.Count() != 1)
                {
                    // Any count other than one, including zero, opens the result screen with the
                    // stored gacha type and event flag; exactly one unit returns to the gacha
                    // screen.
                    LevelManager.Instance.ChangeToGachaResult(gachaResult, selectedGachaType, isSecondaryEvent);
                }
                else
                {
                    LevelManager.Instance.ChangeToGachaWithDefault(selectedGachaType, isSecondaryEvent);
                }
            }, null, null);
        }

        private Tuple<bool,int> getBluePrintInfo(gacha_result result)
        {
            // A result whose items are [{amount 3}] gives (true, 3); null or empty items give
            // (false, -1).
            var isBlueprint = result.item != null && result.item.Any();
            var amount      = -1;
            if( isBlueprint ){amount = result.item.ElementAt(0).amount;}
            return new Tuple<bool, int>(isBlueprint, amount);
        }

        void Update()
        {
            fsm.UpdateState();
        }

        void OnDestroy()
        {
            Debug.Log("Destroy");
            // Resets every static input so that the next entry to the scene does not inherit this
            // run's values.
            UnlockUnit = false;
            isSecondaryEvent = false;
            MsId = null;
            gachaResult = default(Gacha_Execute);
            selectedGachaType = UIGachaType.NONE;
        }
    }
}
