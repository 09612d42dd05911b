using System;
using DRADELOR.Model;
using UniRx;
using UnityEngine;

namespace DRADELOR.Friend {
    /// <summary>
    /// One messaging-app friend in the invitation list: the name and an invite button, which is
    /// off once the friend has been invited.
    /// </summary>
    public class InviteFriendIcon : MonoBehaviour {
        [SerializeField] UILabel nameLabel;
        [SerializeField] UIButton inviteButton;

        LineFriend friend;
        IDisposable invitedSubscription;

        /// <summary>The friend shown when the invite button is clicked.</summary>
        public IObservable<LineFriend> OnClicked {
            get { return inviteButton.OnClickAsObservable().Where(_ => friend != null).Select(_ => friend); }
        }

        public void SetFriend(LineFriend friend) {
            this.friend = friend;
            nameLabel.text = friend.Name;
            if (invitedSubscription != null) invitedSubscription.Dispose();
            invitedSubscription = friend.IsInvited.Subscribe(invited => inviteButton.isEnabled = !invited);
        }

        void OnDestroy() {
            if (invitedSubscription != null) invitedSubscription.Dispose();
        }
    }
}
