/*
 * Invitee friend list reply: line_friend entries and integer fields total_friend,
 * rest_invitation_count, coin_amount, total_invitation and reward_id, beside the IResponse
 * properties.
 */
namespace DRADELOR.DTO
{
    public struct Friend_GetInviteeFriendList : IResponse
    {
        public line_friend[]  friend_list;
        public int total_friend;
        public int rest_invitation_count;
        public int coin_amount;
        public int total_invitation;
        public int reward_id;

        #region IResponse Members

        public int res_status
        {
            get;
            set;
        }

        public int sv
        {
            get;
            set;
        }

        public int now
        {
            get;
            set;
        }

        public string err_msg
        {
            get;
            set;
        }

        #endregion
    }
}
