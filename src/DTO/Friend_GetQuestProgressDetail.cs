/*
 * Progress detail reply that holds rest_present_count as a field and friend_list as an
 * auto-property declared after the IResponse region.
 */
namespace DRADELOR.DTO
{
    public struct Friend_GetQuestProgressDetail : IResponse
    {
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

        public friend[] friend_list
        {
            get;
            set;
        }
    }
}
