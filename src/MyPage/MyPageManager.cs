/*
 * Runs the hub scene. Awake creates the observable section, the present count and the state
 * machine, and shows the loading view. Once data is loaded, OnDataLoaded builds the main and
 * present-box states, wires the present label and the menu buttons, starts the machine on the main
 * state, then requests the page data. A successful reply updates the user, the present count and
 * the loading view and reports the scene initialized. Update advances the machine every frame, and
 * transitions are checked there. Instance points to the live manager from Awake until it is
 * destroyed.
 */
using System;
using System.Linq;
using DRADELOR.EventQuest;
using DRADELOR.FSM;
using DRADELOR.Model;
using DRADELOR.PresentBox;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.MyPage {
    /// <summary>
    /// The hub: the player's status, the present count, and buttons to the other scenes. Its
    /// state machine has the main page and the present box; the present box is entered when
    /// Section becomes Present and left when the player backs out of it.
    /// </summary>
    public class MyPageManager : SceneManager {
        /// <summary>
        /// Cleared in OnDestroy only while it still points to this manager.
        /// </summary>
        public static MyPageManager Instance { get; private set; }

        [SerializeField] PresentBoxPresenter presentBoxPresenter;
        [SerializeField] GameObject menu;
        [SerializeField] UILabel userLabel;
        [SerializeField] UILabel presentBoxCountLabel;

        public ReactiveProperty<Section> Section { get; private set; }
        public ReactiveProperty<int> PresentBoxCount { get; private set; }

        FiniteStateMachine fsm;
        AlertPopup lockedPopup;

        void Awake() {
            Instance = this;
            // Starts as Load; entering the main state switches it to Main.
            Section = new ReactiveProperty<Section>(MyPage.Section.Load).AddTo(this);
            PresentBoxCount = new ReactiveProperty<int>().AddTo(this);
            // AddTo ties disposal to this component's GameObject.
            fsm = new FiniteStateMachine().AddTo(this);
            NowLoading.Instance.Show();
            // Shown at 0% until the page reply sets it to 100%.
            NowLoading.Instance.Progress = 0f;
            SoundManager.Instance.PlayBGM("1001");
        }

        public override void OnDataLoaded() {
            // On enter it sets Section to Main, refreshes the user label and shows the menu; on
            // exit it hides the menu.
            var main = new DelegateState(fsm, (from, via) => {
                Section.Value = MyPage.Section.Main;
                ShowUser();
                menu.SetActive(true);
            }, null, (to, via) => menu.SetActive(false));
            var present = presentBoxPresenter.AsState(fsm);
            // Setting Section to Present leaves main, and the presenter's IsCancel returns.
            // Because entering main resets Section to Main, the first transition does not fire
            // again right away.
            main.SetTransition(present, () => Section.Value == MyPage.Section.Present);
            present.SetTransition(main, () => presentBoxPresenter.IsCancel);

            // Fires at once with the current 0, so the label reads "Presents 0" until the reply
            // arrives.
            PresentBoxCount.Subscribe(count => presentBoxCountLabel.text = "Presents " + count).AddTo(this);
            // Buttons are created in this order under the menu. UnlockType.NONE buttons always run
            // their action.
            AddButton("PresentBoxButton", "lbl_mypage_present", UnlockType.NONE, () => Section.Value = MyPage.Section.Present);
            AddButton("ShopButton", "lbl_common_shop", UnlockType.SHOP_TOP, () => LevelManager.Instance.ChangeToShop(ShopType.COIN));
            AddButton("ArenaShopButton", "lbl_mypage_arenashop", UnlockType.ARENA_TOP, () => LevelManager.Instance.ChangeToShop(ShopType.ARENA));
            AddButton("ExShopButton", "lbl_mypage_exshop", UnlockType.SHOP_TOP, () => LevelManager.Instance.ChangeToShop(ShopType.EX));
            AddButton("GachaButton", "lbl_mypage_gacha", UnlockType.NONE, () => LevelManager.Instance.ChangeToGachaWithDefault(Gacha.UIGachaType.UNIT_GACHA, false));
            AddButton("FriendButton", "lbl_mypage_friend", UnlockType.NONE, OpenFriendTop);
            AddButton("InviteButton", "lbl_mypage_invite", UnlockType.NONE, () => UIPopup.Push(Friend.FriendInvitation.Create()));
            AddButton("MissionMapButton", "lbl_mypage_mission", UnlockType.NONE, () => LevelManager.Instance.ChangeScene(Scene.MissionMap));
            AddButton("StoryButton", "lbl_dailymission_storymission", UnlockType.STORY_QUEST, () => LevelManager.Instance.ChangeScene(Scene.StoryMission));
            AddButton("EventButton", "lbl_unlock_em", UnlockType.EVENT_QUEST, ShowEventList);
            AddButton("ArenaButton", "lbl_unlock_arena", UnlockType.ARENA_TOP, () => LevelManager.Instance.ChangeScene(Scene.Arena));
            AddButton("UnitTrainingButton", "lbl_mypage_unittraining", UnlockType.NONE, () => {
                // Opens training for the first unit in the user's list. With no units, the click
                // does nothing.
                var unit = LocalUser.Instance.UserMSList.FirstOrDefault();
                if (unit != null) LevelManager.Instance.ChangeToUnitTrainingWithMSID(unit.ID);
            });

            // Started before the request so the main state and its menu are ready behind the
            // loading view.
            fsm.StartFSM(main);
            API.Mypage_Index().Subscribe(r => {
                LocalUser.Instance.Update(r.Response.t_user_status);
                ShowUser();
                PresentBoxCount.Value = r.Response.present_cnt;
                NowLoading.Instance.Progress = 1f;
                NowLoading.Instance.Hide();
                // Reached only on a successful reply.
                NotifyOnSceneInitialized();
            }, NowLoading.Instance.Hide).AddTo(this); // a reply refused with a popup ends without a value: the loading view goes too
        }

        void ShowUser() {
            var user = LocalUser.Instance;
            // Produces, for example, "Name  Lv 12  Coin 300  Diamond 5", with two spaces between
            // fields.
            userLabel.text = user.Name + "  Lv " + user.Lv.Value + "  Coin " + user.Coin.Total.Value + "  Diamond " + user.Diamond.Total.Value;
        }

        /// <summary>A menu button; a feature still locked shows why instead.</summary>
        void AddButton(string name, string labelKey, UnlockType unlock, Action onClick) {
            var go = new GameObject(name);
            // With false, the local transform is kept relative to the menu instead of the world
            // position.
            go.transform.SetParent(menu.transform, false);
            go.AddComponent<UILabel>().text = Localization.Get(labelKey);
            go.AddComponent<UIButton>().OnClickAsObservable().Subscribe(_ => {
                SoundManager.Instance.PlaySE("20001");
                // The lock is checked at click time, so a feature unlocked after the button was
                // built works without rebuilding it.
                if (unlock == UnlockType.NONE || unlock.IsAvailable().Value) onClick();
                else ShowLocked(unlock);
            }).AddTo(this);
        }

        void ShowLocked(UnlockType unlock) {
            // Created once and reused. Both its Yes and Close events pop it.
            if (lockedPopup == null) {
                lockedPopup = AlertPopup.Create();
                Observable.Merge(lockedPopup.OnYes, lockedPopup.OnClose).Subscribe(_ => UIPopup.Pop()).AddTo(this);
            }
            UIPopup.Push(lockedPopup.SetMessage(unlock.UnlockMessage()));
        }

        /// <summary>The friend top with the first friend of the friend list; with no friend yet, the invitation.</summary>
        void OpenFriendTop() {
            API.Friend_GetChannelFriendList(1).Subscribe(r => {
                // A null friend list counts as empty.
                var friends = r.Response.friend_list ?? new DTO.friend[0];
                if (friends.Length > 0) LevelManager.Instance.ChangeToFriendTop(new Model.Friend(friends[0]), Friend.Section.FriendTop);
                else UIPopup.Push(Friend.FriendInvitation.Create());
            }).AddTo(this);
        }

        void ShowEventList() {
            var popup = EventListPopup.Create();
            // Events are listed in ascending event id.
            popup.Init(Master.Event.All.OrderBy(e => e.event_id));
            UIPopup.Push(popup);
        }

        void Update() {
            // Each frame the machine updates its state, which is where the transition conditions
            // above get checked.
            fsm.UpdateState();
        }

        void OnDestroy() {
            if (Instance == this) Instance = null;
        }
    }
}
