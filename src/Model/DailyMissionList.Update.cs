/*
 * Applies daily mission rows from a reply to the list.
 */
using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public partial class DailyMissionList
    {
        /// <summary>Merges missions by id; null changes nothing.</summary>
        public void Update(IEnumerable<t_user_daily_mission> t_user_daily_mission_list)
        {
            // A row whose id matches an existing mission updates that mission in place, and a row
            // with a new id creates a DailyMission.
            Merge(t_user_daily_mission_list, (m, row) => m.DailyMissionID == row.daily_mission_id, row => new DailyMission(row), (m, row) => m.Update(row));
        }
    }
}
