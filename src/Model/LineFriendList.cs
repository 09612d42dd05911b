/*
 * Keeps a paged list of invitable friends, refreshing totals, page count and the user's remaining
 * invitation count from each server list.
 */
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public partial class LineFriendList : CustomList<LineFriend>
    {
        public LineFriendList()
        {
            
        }

        public int TotalPage { get; private set; }
        public int TotalCount { get; private set; }

        public void Update(Friend_GetInviteeFriendList friend_getlist)
        {
            TotalCount = friend_getlist.total_friend;
            // Ceiling division at 30 per page: 0 friends give 0 pages, 30 give 1, and 31 give 2.
            TotalPage = (TotalCount + 29) / 30;
			LocalUser.Instance.SetRestFriendInvitationCount(friend_getlist.rest_invitation_count);
            Update(friend_getlist.friend_list);
        }

        public override void Dispose()
        {
            foreach (var friend in list)
            {
                friend.Dispose();
            }
            base.Dispose();
        }
    }
}
