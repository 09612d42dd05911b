/*
 * One row of the present list. Create instantiates the cell prefab and runs Init, which fills the
 * icon, name, type label and a deadline warning, then keeps the present so callers can tell which
 * one the row shows. OnClicked exposes the row's button. Unlike the popups, the cell is not
 * parented here.
 */
using System;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.PresentBox {
    public class PresentBoxCell : MonoBehaviour {
        [SerializeField]
        private UILabel PresentTypeLabel;

        [SerializeField]
        private UILabel PresentNameLabel;

        [SerializeField]
        private UILabel WarningLabel;

        [SerializeField]
        private RewardIconParent icon;

        [SerializeField]
        private UIButton btn;

        /// <summary>
        /// Assigned only at the end of Init, so it stays null until Init has finished.
        /// </summary>
        public Present present { get; private set; }

        public IObservable<UniRx.Unit> OnClicked { get { return btn.OnClickAsObservable(); } }
        public static PresentBoxCell Create(Present present) {
            GameObject go = UnityEngine.Object.Instantiate(Assets.Load<GameObject>("Prefabs/UI/PresentBox/PresentBoxCell"));
            var cell = go.GetComponent<PresentBoxCell>();
            cell.Init(present);
            return cell;
        }

        public void Init(Present present) {
            DateTime currentTime = TimeEx.NowDateTime();

            icon.SetReward(present.ResourcePair, true);

            // Item Name
            PresentNameLabel.text = present.ResourcePair.name;

            // Present Type
            PresentTypeLabel.text = present.PresentType.ToLabelText();

            // Expiration countdown
            if (present.ReceiveDeadline < currentTime) {
                // The deadline has already passed, so the expired text replaces any countdown.
                this.WarningLabel.text = Localization.Get("lbl_presentbox_kigenout");
            } else {
                TimeSpan timeToExpire = present.ReceiveDeadline - currentTime;

                // With less than a full day left, hours and minutes are shown, so 5 h 30 min left
                // gives Hours 5 and Minutes 30.
                if (timeToExpire.TotalDays < 1) {
                    string remainingTime;

                    // Hours is 0 only when under an hour remains, so 45 minutes left uses the
                    // minutes-only text.
                    if (timeToExpire.Hours < 1) {
                        remainingTime = string.Format(Localization.Get("lbl_minute"), timeToExpire.Minutes);
                    } else {
                        remainingTime = string.Format(Localization.Get("lbl_gasha_hour_min"), timeToExpire.Hours, timeToExpire.Minutes);
                    }

                    this.WarningLabel.text = string.Format(Localization.Get("lbl_mission_zan2"), remainingTime);

                } else {
                    // Whole days are rounded down, so 2.9 days left shows 2.
                    this.WarningLabel.text = string.Format(Localization.Get("lbl_presentbox_zan"), (int) Math.Floor(timeToExpire.TotalDays));
                }
            }

            this.present = present;
        }
    }
}
