/*
 * Scene controller for the shop. Awake creates the state machine, shows the loading screen at zero
 * progress and starts the music. Once data is loaded, OnDataLoaded hides the header's stamina
 * status, signals that the scene is initialized, closes the loading screen, initializes unlocking
 * and starts the presenter's state, which Update advances every frame.
 */
using UnityEngine;
using DRADELOR.FSM;
using System;
using UniRx;

using DRADELOR.Unlock;


namespace DRADELOR.Shop
{
    public class ShopManager : SceneManager
    {
        [SerializeField]
        private ShopPresenter shopPresenter;

        FiniteStateMachine fsm;

        [SerializeField]
        ShopUnlockManager unlock;

        [SerializeField]
        private HeaderCurrencyPresenter headerCurrencyPresenter;

        void Awake()
        {
            fsm = new FiniteStateMachine();
            NowLoading.Instance.Show();
            NowLoading.Instance.Progress = 0f;

            SoundManager.Instance.PlayBGM("1004");
        }

        public override void OnDataLoaded()
        {
            headerCurrencyPresenter.SetStaminaRecoverStatusVisiblity(false);
            NotifyOnSceneInitialized();

            NowLoading.Instance.Progress = 1;
            NowLoading.Instance.Hide();

            unlock.Init();

            fsm.StartFSM(shopPresenter.AsState(fsm));
        }

        void Update()
        {
            fsm.UpdateState();
        }
    }
}
