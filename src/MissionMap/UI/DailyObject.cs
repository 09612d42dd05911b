/*
 * Shows one daily mission on the map and keeps its remaining time current.
 */
using System;
using DRADELOR.Model;
using UniRx;
using UnityEngine;

namespace DRADELOR.MissionMap.UI
{
    /// <summary>
    /// One daily mission on the map: its name and the time left, which counts down; at zero it reads
    /// closed and its button turns off.
    /// </summary>
    public class DailyObject : MonoBehaviour
    {
        [SerializeField] UILabel nameLabel;
        [SerializeField] UILabel remainingLabel;
        [SerializeField] UIButton button;
        [SerializeField] UIButton infoButton;

        /// <summary>
        /// The subscription for the current mission; it is disposed when another model is set, so
        /// the old mission stops writing to these labels.
        /// </summary>
        IDisposable countdown;

        public DailyMission Model { get; private set; }
        /// <summary>
        /// Each click carries this object, so one handler can serve many entries.
        /// </summary>
        public IObservable<DailyObject> OnClick { get { return button.OnClickAsObservable().Select(_ => this); } }
        public IObservable<DailyObject> OnClickInfo { get { return infoButton.OnClickAsObservable().Select(_ => this); } }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetModel(DailyMission model)
        {
            Model = model;
            // Throws if model is null.
            nameLabel.text = model.Name;
            if (countdown != null) countdown.Dispose();
            // RemainingTime supplies seconds, and each value rewrites the label and the button
            // state.
            countdown = model.RemainingTime.Subscribe(seconds => {
                remainingLabel.text = seconds > 0
                    ? string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60)
                    : Localization.Get("lbl_dailymission_closed");
                // The button is enabled only while time is left.
                button.isEnabled = seconds > 0;
            }).AddTo(this);
        }
    }
}
