using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public partial class LineFriendList
    {
        /// <summary>Merges a page of friends by FriendID, so later pages append.</summary>
        public void Update(IEnumerable<line_friend> friends)
        {
            Merge(friends, (f, row) => f.FriendID == row.friend_id, row => new LineFriend(row), (f, row) => f.Update(row));
        }
    }
}
