/*
 * Looks up one item master row by id.
 */
using System.Linq;

namespace DRADELOR.Master {
    /// <summary>An item (parts) row.</summary>
    public class Item {
        public int item_id;
        public string name, description;

        public static Item Get(int item_id) {
            // Returns null when no row has this id.
            return MasterData.Rows<Item>().FirstOrDefault(r => r.item_id == item_id);
        }
    }
}
