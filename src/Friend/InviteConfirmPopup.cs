using System;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Friend {
    /// <summary>
    /// Asks whether to invite the chosen friend; the invite button closes it before the invitation
    /// goes out, the close button is left to the caller.
    /// </summary>
    public class InviteConfirmPopup : UIPopup {
        [SerializeField] UIButton inviteButton;
        [SerializeField] UIButton closeButton;

        public static InviteConfirmPopup Create() {
            return UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Friend/InviteConfirmPopup"), GameObject.Find("UI Root/Camera").transform).GetComponent<InviteConfirmPopup>();
        }

        void Awake() {
            inviteButton.OnClickAsObservable().Subscribe(_ => Pop()).AddTo(this);
        }

        public IObservable<Unit> OnInviteClicked { get { return inviteButton.OnClickAsObservable(); } }

        public IObservable<Unit> OnCloseClicked { get { return closeButton.OnClickAsObservable(); } }
    }
}
