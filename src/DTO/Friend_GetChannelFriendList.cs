/*
 * Friend list reply with friend entries, a total_friend integer and rest_present_count, which are
 * null and zero in a fresh struct until the reply data fills them.
 */
namespace DRADELOR.DTO
{
    public struct Friend_GetChannelFriendList : IResponse
    {
        public friend[] friend_list;
        public int total_friend;
        public int rest_present_count;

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

        public string err_msg
        {
            get;
            set;
        }

        public int now
        {
            get;
            set;
        }

        #endregion
    }
}
