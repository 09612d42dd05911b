using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Model
{
    public partial class UnlockList
    {
        /// <summary>Applies unlock records to the entry of their type; unknown ids are ignored.</summary>
        public void Update(IEnumerable<DTO.t_user_unlock> t_user_unlock_list)
        {
            if (t_user_unlock_list == null) return;
            foreach (var row in t_user_unlock_list)
            {
                var unlock = list.FirstOrDefault(u => (int)u.ID == row.unlock_id);
                if (unlock != null) unlock.Update(row);
            }
        }
    }
}
