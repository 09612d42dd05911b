/*
 * Pilot setting reply with cleared_guidepost and a t_user_ms array, so several MS records can come
 * back at once.
 */
namespace DRADELOR.DTO
{
    public struct MS_SetPilot : IResponse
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

        public t_user_ms[] t_user_ms;
    }
}
