/*
 * List of daily missions built from user mission DTOs; Dispose disposes each mission before the
 * base list cleanup.
 */
using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public partial class DailyMissionList : CustomList<DailyMission>
    {
        public DailyMissionList(IEnumerable<t_user_daily_mission> t_user_daily_mission_list = null)
        {
            Update(t_user_daily_mission_list);
        }

        public override void Dispose()
        {
            foreach (var m in list)
            {
                m.Dispose();
            }
            base.Dispose();
        }
    }
}
