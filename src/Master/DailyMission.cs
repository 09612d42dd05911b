using System.Linq;

namespace DRADELOR.Master {
    /// <summary>A daily mission: its name, map order and the map object that shows it.</summary>
    public class DailyMission {
        public int daily_mission_id, order, object_id;
        public string name;

        public static DailyMission Get(int daily_mission_id) {
            return MasterData.Rows<DailyMission>().FirstOrDefault(r => r.daily_mission_id == daily_mission_id);
        }
    }
}
