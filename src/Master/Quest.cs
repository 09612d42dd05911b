using System.Collections.Generic;
using System.Linq;
using DRADELOR.Model;

namespace DRADELOR.Master {
    /// <summary>
    /// A quest (stage). Quests form chains ordered by order: all normal missions form one chain
    /// across areas, story quests one per series and mode, event quests one per event quest.
    /// </summary>
    public class Quest {
        public int quest_id, area_no, series_id, event_quest_id, order, background_id, boss_resource_type, boss_resource_id;
        public string name;
        public QuestMissionMode quest_mode;
        public StageType stage_type;
        public bool hasBoss, one_time_flag;

        public static Quest Get(int quest_id) {
            return MasterData.Rows<Quest>().FirstOrDefault(r => r.quest_id == quest_id);
        }

        public static IEnumerable<Quest> All { get { return MasterData.Rows<Quest>(); } }

        public static IEnumerable<Quest> GetNormalByAreaNo(int area_no) {
            return All.Where(q => q.quest_mode == QuestMissionMode.NORMAL_MISSION && q.area_no == area_no).OrderBy(q => q.order);
        }

        /// <summary>Open when it is first in its chain or the quest before it is cleared.</summary>
        public bool CanAccess {
            get {
                var prev = All.FirstOrDefault(q => q.quest_mode == quest_mode && q.order == order - 1 &&
                    (quest_mode == QuestMissionMode.NORMAL_MISSION || q.series_id == series_id && q.event_quest_id == event_quest_id));
                return prev == null || IsCleared(prev.quest_id);
            }
        }

        public static bool IsCleared(int quest_id) {
            return LocalUser.Instance.UserQuest.Any(q => q.QuestID == quest_id && q.ClearFlag == 1);
        }
    }
}
