/*
 * Reads the rewards for friend invitations from master data.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Master {
    /// <summary>A reward given once invite_cnt friends have been invited.</summary>
    public class InviteReward {
        public int reward_id, invite_cnt, resource_id, amount;
        public ResourceType resource_type;

        public static IEnumerable<InviteReward> GetsByRewardID(int reward_id) {
            // Rows are sorted by invite count, so each tier comes after the smaller ones.
            return MasterData.Rows<InviteReward>().Where(r => r.reward_id == reward_id).OrderBy(r => r.invite_cnt);
        }
    }
}
