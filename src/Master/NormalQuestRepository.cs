using System.Linq;

namespace DRADELOR.Master {
    public static class NormalQuestRepository {
        /// <summary>The cleared normal mission with the highest order, or null.</summary>
        public static Quest GetLastCleared() {
            return Quest.All.Where(q => q.quest_mode == QuestMissionMode.NORMAL_MISSION && Quest.IsCleared(q.quest_id))
                .OrderByDescending(q => q.order).FirstOrDefault();
        }
    }
}
