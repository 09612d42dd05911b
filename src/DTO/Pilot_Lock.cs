/*
 * Pilot lock reply with cleared_guidepost and a single t_user_pilot, declared after the IResponse
 * region.
 */
namespace DRADELOR.DTO
{
    public struct Pilot_Lock : IResponse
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

        public t_user_pilot t_user_pilot;
    }
}
