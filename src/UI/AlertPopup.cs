using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// A message with one button (OK) and a close button; whoever shows it decides what they do.
    /// </summary>
    public class AlertPopup : UIPopup {
        [SerializeField] UILabel messageLabel;
        [SerializeField] UIButton positiveButton;
        [SerializeField] UIButton closeButton;

        public static AlertPopup Create() {
            var popup = UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Popups/AlertPopup"), GameObject.Find("UI Root/Camera").transform).GetComponent<AlertPopup>();
            return popup.SetPositiveLabel("OK");
        }

        /// <summary>Says the event is over; either button closes it.</summary>
        public static AlertPopup BuildExpirationAlertPopup() {
            var popup = Create().SetMessage(Localization.Get("lbl_event_expired"));
            Observable.Merge(popup.OnYes, popup.OnClose).Subscribe(_ => Pop()).AddTo(popup);
            return popup;
        }

        public AlertPopup SetMessage(string message) {
            messageLabel.text = message;
            return this;
        }

        public AlertPopup SetPositiveLabel(string label) {
            positiveButton.GetComponent<UILabel>().text = label;
            return this;
        }

        public IObservable<Unit> OnYes { get { return positiveButton.OnClickAsObservable(); } }

        public IObservable<Unit> OnClose { get { return closeButton.OnClickAsObservable(); } }
    }
}
