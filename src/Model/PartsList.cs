using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    /// <summary>The parts the user holds, one row per parts id.</summary>
    public class PartsList : CustomList<t_user_parts>
    {
        public PartsList(IEnumerable<t_user_parts> t_user_parts_list)
        {
            Update(t_user_parts_list);
        }

        public void Update(IEnumerable<t_user_parts> t_user_parts_list)
        {
            Merge(t_user_parts_list, (p, row) => p.parts_id == row.parts_id, row => row);
        }
    }
}
