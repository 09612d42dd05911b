using DRADELOR.FSM;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Friend {
    /// <summary>
    /// The friend top section: the selected friend's name and level, a battle button that moves
    /// to the battle section, an invite button that opens the friend invitation, and back.
    /// </summary>
    public class FriendTopPresenter : StateMonoBehaviour {
        [SerializeField] UILabel friendLabel;
        [SerializeField] UIButton battleButton;
        [SerializeField] UIButton inviteButton;
        [SerializeField] UIButton backButton;

        FriendInvitation invitation;

        /// <summary>Set when the player backs out; the manager then leaves the scene.</summary>
        public bool IsCancel { get; private set; }

        protected override void OnBehaviourStateEnter(State from, ITransition via) {
            base.OnBehaviourStateEnter(from, via);
            IsCancel = false;
            var manager = FriendTopManager.Instance;
            var friend = FriendTopManager.SelectedFriend;
            if (friend != null) friendLabel.text = friend.Name + "  Lv " + friend.Lv;
            if (!isFirstActivation) return;
            battleButton.OnClickAsObservable().Subscribe(_ => manager.CurrentSection.Value = Section.FriendBattle).AddTo(this);
            inviteButton.OnClickAsObservable().Subscribe(_ => {
                if (invitation == null) invitation = FriendInvitation.Create();
                UIPopup.Push(invitation);
            }).AddTo(this);
            backButton.OnClickAsObservable().Subscribe(_ => IsCancel = true).AddTo(this);
        }
    }
}
