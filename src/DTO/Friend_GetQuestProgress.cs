/*
 * Friend quest progress reply, declared as a class so it is passed by reference; progress_list
 * holds line_friend_progress_list entries and starts null.
 */
namespace DRADELOR.DTO
{
    public class Friend_GetQuestProgress : IResponse
    {
        public line_friend_progress_list[] progress_list;

        #region IResponse Members

        public int res_status
        {
            get;
            set;
        }

        public string err_msg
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

        #endregion
    }
}
