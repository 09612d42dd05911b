using DRADELOR.FSM;
using UniRx;
using UnityEngine;

namespace DRADELOR.Friend {
    /// <summary>
    /// The battle section: asks whether to battle the selected friend; back returns to the
    /// friend top section.
    /// </summary>
    public class FriendBattleConfirmPresenter : StateMonoBehaviour {
        [SerializeField] UILabel messageLabel;
        [SerializeField] UIButton backButton;

        /// <summary>True when the scene is left for a unit's detail screen, to come back here; no button here leaves that way.</summary>
        public bool IsCharacterPopupTransition { get; private set; }

        protected override void OnBehaviourStateEnter(State from, ITransition via) {
            base.OnBehaviourStateEnter(from, via);
            var friend = FriendTopManager.SelectedFriend;
            if (friend != null) messageLabel.text = string.Format(Localization.Get("lbl_friend_battle_confirm"), friend.Name);
            if (!isFirstActivation) return;
            backButton.OnClickAsObservable().Subscribe(_ => FriendTopManager.Instance.CurrentSection.Value = Section.FriendTop).AddTo(this);
        }
    }
}
