/*
 * Parts sell reply with cleared_guidepost, one t_user_parts and a t_user_status, beside the
 * IResponse properties.
 */
namespace DRADELOR.DTO
{
    public struct Parts_Sell:IResponse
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
        public t_user_parts t_user_parts;
        public t_user_status t_user_status;
    }
}
