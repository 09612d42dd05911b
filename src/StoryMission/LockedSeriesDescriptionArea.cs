using DRADELOR.Master;
using UnityEngine;

namespace DRADELOR.StoryMission {
    /// <summary>A series still locked: its name and the normal mission whose clear opens it.</summary>
    public class LockedSeriesDescriptionArea : MonoBehaviour, IDescriptionArea {
        [SerializeField] UILabel seriesNameLabel;
        [SerializeField] UILabel conditionLabel;

        public void Show(Series series) {
            seriesNameLabel.text = series.name;
            var quest = Quest.Get(series.open_quest_id);
            conditionLabel.text = string.Format(Localization.Get("lbl_storymission_unlock_condition"), quest != null ? quest.name : "");
        }
    }
}
