/*
 * Keeps the user's units matched by MS id. The constructor builds units together with their skill
 * rows. Later unit updates add or refresh units without skill rows, and a separate update spreads
 * skill rows to every unit held, each of which keeps only its own rows.
 */
using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public class UnitList : CustomList<Unit>
    {
        public UnitList(IEnumerable<t_user_ms> t_user_ms_list, IEnumerable<t_user_ms_skill> t_user_ms_skill_list)
        {
            // No updater is passed, so only new units are built, each taking the skill rows that
            // match its MS id.
            Merge(t_user_ms_list, (u, row) => u.ID == row.ms_id, row => new Unit(row, t_user_ms_skill_list));
        }

        /// <summary>Updates units by MS id; new units are appended.</summary>
        public void Update(IEnumerable<t_user_ms> t_user_ms_list)
        {
            // Units first created here get no skill rows, so their skills stay at level 1 until
            // the skill update runs.
            Merge(t_user_ms_list, (u, row) => u.ID == row.ms_id, row => new Unit(row), (u, row) => u.Update(row));
        }

        /// <summary>Gives each unit its skill rows.</summary>
        public void Update(IEnumerable<t_user_ms_skill> t_user_ms_skill_list)
        {
            if (t_user_ms_skill_list == null) return;
            // Each unit filters the full row list down to its own MS id.
            foreach (var unit in list) unit.Update(t_user_ms_skill_list);
        }
    }
}
