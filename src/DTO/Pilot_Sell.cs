/*
 * Pilot sell reply with cleared_guidepost, a t_user_pilot array rather than one record, and a
 * t_user_status.
 */
namespace DRADELOR.DTO
{
    public struct Pilot_Sell : IResponse
    {
        #region IResponse Members

        public int cleared_guidepost;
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

        public t_user_pilot[] t_user_pilot;
        public t_user_status t_user_status;
    }
}
