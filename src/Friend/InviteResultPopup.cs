using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Friend {
    /// <summary>
    /// Says the invitation was sent; the close button closes it.
    /// </summary>
    public class InviteResultPopup : UIPopup {
        [SerializeField] UIButton closeButton;

        public static InviteResultPopup Create() {
            return UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Friend/InviteResultPopup"), GameObject.Find("UI Root/Camera").transform).GetComponent<InviteResultPopup>();
        }

        void Awake() {
            closeButton.OnClickAsObservable().Subscribe(_ => Pop()).AddTo(this);
        }
    }
}
