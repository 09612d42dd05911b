/*
 * Keeps the user's ships matched by ship id: known ships are updated in place and unknown ids
 * become new ships.
 */
using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public class ShipList : CustomList<Ship>
    {
        public ShipList(IEnumerable<t_user_ship> t_user_ship_list)
        {
            Update(t_user_ship_list);
        }

        /// <summary>Updates ships by ship id; new ships are appended.</summary>
        public void Update(IEnumerable<t_user_ship> t_user_ship_list)
        {
            // A new Ship runs its own Update in its constructor, so the updater is only needed for
            // existing ships.
            Merge(t_user_ship_list, (s, row) => s.ID == row.ship_id, row => new Ship(row), (s, row) => s.Update(row));
        }
    }
}
