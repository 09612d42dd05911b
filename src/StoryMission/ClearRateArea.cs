using System.Linq;
using DRADELOR.Master;
using UnityEngine;

namespace DRADELOR.StoryMission {
    /// <summary>How much of a series the player has cleared: its cleared story stages (normal and hard) in percent.</summary>
    public class ClearRateArea : MonoBehaviour {
        [SerializeField] UILabel rateLabel;

        public void Init(Series series) {
            var stages = Quest.All.Where(q => q.series_id == series.series_id &&
                (q.quest_mode == QuestMissionMode.NORMAL_STORY || q.quest_mode == QuestMissionMode.HARD_STORY)).ToList();
            rateLabel.text = (stages.Count == 0 ? 0 : stages.Count(q => Quest.IsCleared(q.quest_id)) * 100 / stages.Count) + "%";
        }
    }
}
