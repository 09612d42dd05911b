using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.EventQuest {
    /// <summary>
    /// One quest group of the event: its name in the group's colours; a tap gives the group. A cell
    /// stays hidden until it is given a group.
    /// </summary>
    public class EventCell : MonoBehaviour {
        [SerializeField] UILabel nameLabel;
        [SerializeField] UIButton button;

        Master.EventQuest master;

        public IObservable<Master.EventQuest> OnClickAsObservable {
            get { return button.OnClickAsObservable().Select(_ => master); }
        }

        void Awake() {
            if (master == null) gameObject.SetActive(false);
        }

        public void Init(Master.EventQuest eventQuest) {
            master = eventQuest;
            nameLabel.text = eventQuest.Name;
            nameLabel.color = eventQuest.TextColor;
            nameLabel.effectColor = eventQuest.TextOutlineColor;
        }
    }
}
