using DRADELOR.DTO;

namespace DRADELOR.Model
{
    /// <summary>The friends a friend popup has loaded, merged by user id, and how many pages the server has.</summary>
    public class FriendList : CustomList<Friend>
    {
        public int TotalPage { get; private set; }

        /// <summary>The friends at one stage come whole in one reply: one page.</summary>
        public void Update(Friend_GetQuestProgressDetail detail)
        {
            TotalPage = 1;
            Merge(detail.friend_list, (f, row) => f.UserID == row.user_id, row => new Friend(row));
        }

        public override void Dispose()
        {
            foreach (var friend in list) friend.Dispose();
            base.Dispose();
        }
    }
}
