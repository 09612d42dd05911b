using System.Linq;
using DRADELOR.Model;

namespace DRADELOR.Master {
    /// <summary>A reward of an arena title.</summary>
    public class ArenaTitleReward {
        public int title_id, resource_id, amount;
        public ResourceType resource_type;

        /// <summary>The rewards of a title, or null when it has none.</summary>
        public static ResourcePair[] GetsByTitleID(int title_id) {
            var rewards = MasterData.Rows<ArenaTitleReward>().Where(r => r.title_id == title_id)
                .Select(r => new ResourcePair(r.resource_type, r.resource_id, r.amount)).ToArray();
            return rewards.Length > 0 ? rewards : null;
        }
    }
}
