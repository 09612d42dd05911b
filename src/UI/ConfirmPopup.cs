/*
 * Create instantiates the prefab under UI Root/Camera and sets the Yes and No labels. Each setter
 * returns the popup so calls chain, as in Create().SetMessage(text).SetNegativeLabel(label).
 */
using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// A question with Yes and No buttons; whoever shows it decides what they do.
    /// </summary>
    public class ConfirmPopup : UIPopup {
        [SerializeField] UILabel messageLabel;
        [SerializeField] UIButton positiveButton;
        [SerializeField] UIButton negativeButton;

        public static ConfirmPopup Create() {
            var popup = UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Popups/ConfirmPopup"), GameObject.Find("UI Root/Camera").transform).GetComponent<ConfirmPopup>();
            return popup.SetPositiveLabel("Yes").SetNegativeLabel("No");
        }

        public ConfirmPopup SetMessage(string message) {
            messageLabel.text = message;
            return this;
        }

        public ConfirmPopup SetPositiveLabel(string label) {
            // The text comes from a UILabel on the button's own GameObject, not on a child, so the
            // prefab needs one there.
            positiveButton.GetComponent<UILabel>().text = label;
            return this;
        }

        public ConfirmPopup SetNegativeLabel(string label) {
            negativeButton.GetComponent<UILabel>().text = label;
            return this;
        }

        /// <summary>
        /// Clicking only emits here; closing the popup is left to subscribers.
        /// </summary>
        public IObservable<Unit> OnYes { get { return positiveButton.OnClickAsObservable(); } }

        public IObservable<Unit> OnNo { get { return negativeButton.OnClickAsObservable(); } }
    }
}
