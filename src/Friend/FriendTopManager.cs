/*
 * Runs the friend-top scene for one selected friend, switching between a friend-top presenter and
 * a friend-battle presenter through a finite state machine. SectionReactiveProperty gives
 * ReactiveProperty<Section> a concrete [Serializable] type. Awake stores Instance, starts
 * CurrentSection from the static initialSection, shows the loading screen and creates the machine.
 * OnDataLoaded leaves for MyPage when no friend is selected; otherwise it registers both states,
 * with transitions picked from CurrentSection, and starts the machine on the friend-top state.
 * OnDestroy resets the static values and may push a character-detail history entry for the
 * selected friend.
 */
using UnityEngine;
using DRADELOR.Model;
using DRADELOR.Tutorial;
using DRADELOR.MyPage;
using DRADELOR.FSM;
using UniRx;
using System;

namespace DRADELOR.Friend
{
    [Serializable]
    public class SectionReactiveProperty : ReactiveProperty<Section>
    {
        public SectionReactiveProperty()
        {
        }

        public SectionReactiveProperty(Section initValue) : base(initValue)
        {
        }
    }

    public class FriendTopManager : SceneManager
    {
        /// <summary>
        /// Static so a caller can set it before the scene loads; OnDestroy resets it, so a choice
        /// holds for one visit only.
        /// </summary>
        private static Section initialSection = Section.FriendTop;

        public static FriendTopManager Instance { get; private set; }

        private FiniteStateMachine fsm;

        [SerializeField] private FriendTopPresenter friendTopPresenter;
        [SerializeField] private FriendBattleConfirmPresenter friendBattlePresenter;

        public SectionReactiveProperty CurrentSection { get; private set; }

        public static void SetInitialSection(Section section)
        {
            initialSection = section;
        }

        /// <summary>
        /// Static and set from outside the scene; this scene disposes it and clears it on destroy.
        /// </summary>
        public static Model.Friend SelectedFriend;

        void Awake()
        {
            Instance = this;

            CurrentSection = new SectionReactiveProperty(initialSection);

            NowLoading.Instance.Show();
            NowLoading.Instance.Progress = 0f;

            SoundManager.Instance.PlayBGM("1001");

            fsm = new FiniteStateMachine().AddTo(this);
        }

        void Update()
        {
            fsm.UpdateState();
        }

        public override void OnDataLoaded()
        {
            // Without a selected friend, control goes to MyPage and the state machine below is
            // not set up.
            if (SelectedFriend == null)
            {
                LevelManager.Instance.ChangeToMyPage();
                return;
            }

            // Cancelling the top presenter leaves for the previous scene, or MyPage if there is
            // none; any other exit goes to the state for CurrentSection.
            friendTopPresenter.AsState(fsm)
                .SetTransition(new DelegateState(fsm, (State _, ITransition __) =>
                {
                    LevelManager.Instance.BackToPreviousSceneOrDefault(Scene.MyPage);
                }), () => friendTopPresenter.IsCancel)
                .SetTransition(GetNextSection);

            friendBattlePresenter.AsState(fsm)
                .SetTransition(GetNextSection);

            fsm.StartFSM(friendTopPresenter.AsState(fsm));

            NowLoading.Instance.Progress = 1f;
            NowLoading.Instance.Hide();

            NotifyOnSceneInitialized();
        }

        private State GetNextSection()
        {
            switch (CurrentSection.Value)
            {
                case Section.FriendTop:
                    return friendTopPresenter.AsState(fsm);
                case Section.FriendBattle:
                    return friendBattlePresenter.AsState(fsm);

                // Sections other than FriendTop and FriendBattle yield null.
                default:
                    return null;
            }
        }

        void OnDestroy()
        {
            initialSection = Section.FriendTop;
            Instance = null;

            if(friendBattlePresenter.IsCharacterPopupTransition)
            {
                // SelectedFriend is read here before the block below disposes it and sets it to
                // null.
                var friendUserID = SelectedFriend.UserID;
                var characterMeta = SpecialTransitionMetaFactory.BuildCharacterDetailMetaInformation(friendUserID, Scene.FriendTop);
                TransitionHistoryManager.Instance.Push(Scene.FriendTop, characterMeta);
            }

            if (SelectedFriend != null)
            {
                SelectedFriend.Dispose();
                SelectedFriend = null;
            }
        }
    }
}
