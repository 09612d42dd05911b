using System.Linq;

namespace DRADELOR.Master {
    public static class StoryQuestRepository {
        /// <summary>The story stage of a series at an order, in the difficulty asked for (BOTH: normal first).</summary>
        public static Quest Get(int series_id, int order, STORY_DIFFICULTY_FILTER_TYPE difficulty) {
            return Quest.All.Where(q => q.series_id == series_id && q.order == order &&
                    (q.quest_mode == QuestMissionMode.NORMAL_STORY && difficulty != STORY_DIFFICULTY_FILTER_TYPE.HARD ||
                     q.quest_mode == QuestMissionMode.HARD_STORY && difficulty != STORY_DIFFICULTY_FILTER_TYPE.NORMAL))
                .OrderBy(q => q.quest_mode).FirstOrDefault();
        }
    }
}
