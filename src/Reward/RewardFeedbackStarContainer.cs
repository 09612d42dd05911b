using System.Linq;
using DRADELOR.Model;
using UnityEngine;

namespace DRADELOR.Reward {
    /// <summary>The stars of a quest: as many as the player's best score on it (none before a clear).</summary>
    public class RewardFeedbackStarContainer : MonoBehaviour {
        [SerializeField] GameObject star1;
        [SerializeField] GameObject star2;
        [SerializeField] GameObject star3;

        public void Init(Master.Quest quest) {
            var record = LocalUser.Instance.UserQuest.FirstOrDefault(q => q.QuestID == quest.quest_id);
            var score = record == null || record.ClearFlag == 0 ? 0 : record.Score;
            star1.SetActive(score >= 1);
            star2.SetActive(score >= 2);
            star3.SetActive(score >= 3);
        }
    }
}
