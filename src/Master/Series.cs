using System.Collections.Generic;
using System.Linq;
using DRADELOR.Model;

namespace DRADELOR.Master {
    /// <summary>A story series; open_quest_id is the quest that opens it (0: open from the start).</summary>
    public class Series {
        public int series_id, pilot_id, open_quest_id;
        public string name, description;

        public static Series Get(int series_id) {
            return MasterData.Rows<Series>().FirstOrDefault(r => r.series_id == series_id);
        }

        public static IEnumerable<Series> All { get { return MasterData.Rows<Series>(); } }

        public bool CanAccess { get { return open_quest_id == 0 || Quest.IsCleared(open_quest_id); } }

        /// <summary>Open, but none of its story quests has been played yet.</summary>
        public bool IsNew {
            get {
                return CanAccess && !Quest.All.Any(q => q.series_id == series_id && q.quest_mode != QuestMissionMode.NORMAL_MISSION &&
                    LocalUser.Instance.UserQuest.Any(u => u.QuestID == q.quest_id));
            }
        }
    }
}
