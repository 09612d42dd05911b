/*
 * Keeps the user's pilots and gives each its skill rows, matching pilots by user pilot id.
 */
using System.Collections.Generic;
using System.Linq;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public class PilotList : CustomList<Pilot>
    {
        public PilotList(IEnumerable<t_user_pilot> t_user_pilot_list, IEnumerable<t_user_pilot_skill> t_user_pilot_skill_list)
        {
            // Pilots are merged before skills, because skill rows can only reach pilots already in
            // the list.
            Update(t_user_pilot_list);
            Update(t_user_pilot_skill_list);
        }

        /// <summary>Merges pilots by user pilot id.</summary>
        public void Update(IEnumerable<t_user_pilot> t_user_pilot_list)
        {
            // A matching pilot is updated in place, and a new id creates a Pilot.
            Merge(t_user_pilot_list, (p, row) => p.UserPilotID == row.user_pilot_id, row => new Pilot(row), (p, row) => p.Update(row));
        }

        /// <summary>Gives each pilot its skill rows; rows of unknown pilots are ignored.</summary>
        public void Update(IEnumerable<t_user_pilot_skill> t_user_pilot_skill_list)
        {
            if (t_user_pilot_skill_list == null) return;
            // Rows are grouped by pilot, so each pilot gets all its rows in one call.
            foreach (var rows in t_user_pilot_skill_list.GroupBy(row => row.user_pilot_id))
            {
                var pilot = list.FirstOrDefault(p => p.UserPilotID == rows.Key);
                // Rows for a pilot not in the list are dropped, not kept for later.
                if (pilot != null) pilot.Update(rows);
            }
        }
    }
}
