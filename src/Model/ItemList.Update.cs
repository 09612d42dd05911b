using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public partial class ItemList
    {
        /// <summary>Updates the held amounts by item id; new items are appended.</summary>
        public void Update(IEnumerable<t_user_item> t_user_item_list)
        {
            Merge(t_user_item_list, (item, row) => item.ItemID == row.item_id, row => new Item(row), (item, row) => item.Update(row));
        }
    }
}
