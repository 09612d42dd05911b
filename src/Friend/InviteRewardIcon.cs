using DRADELOR.Master;
using UnityEngine;

namespace DRADELOR.Friend {
    /// <summary>
    /// A milestone on the invitation gauge: the invite count that earns the reward, the reward,
    /// and whether the player has reached it.
    /// </summary>
    public class InviteRewardIcon : MonoBehaviour {
        [SerializeField] UILabel countLabel;
        [SerializeField] UISprite reachedSprite;

        public void SetReward(InviteReward reward, bool reached) {
            countLabel.text = reward.invite_cnt + ": " + reward.resource_type + " x" + reward.amount;
            reachedSprite.spriteName = reached ? "reward_reached" : "reward_locked";
        }
    }
}
