/*
 * Popup that confirms a single received present. Create instantiates its prefab and parents it
 * under the UI camera. Init fills the title, amount and reward icon from the present, and
 * OnYesClicked exposes the button's clicks for the caller to close it.
 */
using System;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.PresentBox {
    public class BasicConfirmationPopup : UIPopup {
        [SerializeField]
        private UIButton button;

        [SerializeField]
        private UILabel titleLabel;

        [SerializeField]
        private UILabel messageLabel;

        [SerializeField]
        private UILabel amountLabel;

        [SerializeField]
        private RewardIconParent icon;

        public static BasicConfirmationPopup Create() {
            GameObject go = UnityEngine.Object.Instantiate(Assets.Load<GameObject>("Prefabs/UI/PresentBox/BasicConfirmationPopup"));
            var popup = go.GetComponent<BasicConfirmationPopup>();
            // Passing false keeps the prefab's local transform instead of preserving its world
            // placement; the scale is then reset to one.
            go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            go.transform.localScale = Vector3.one;
            return popup;
        }

        public IObservable<UniRx.Unit> OnYesClicked { get { return button.OnClickAsObservable(); } }
        public void Init(Present present) {
            // Friend presents get a fixed localized title; all others show the resource name.
            titleLabel.text = present.PresentType == PresentType.Friend
                ? Localization.Get("lbl_friend_friendpresent")
                : present.ResourcePair.name;
            // The amount is written as x plus the number, so 5 becomes "x5".
            amountLabel.text = string.Format("x{0}", present.ResourcePair.amount);
            icon.SetReward(present.ResourcePair, false);
        }
    }
}
