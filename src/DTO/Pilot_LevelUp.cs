/*
 * Pilot level-up reply with cleared_guidepost, one t_user_pilot and a t_user_status, declared
 * after the IResponse region.
 */
namespace DRADELOR.DTO
{
    public struct Pilot_LevelUp : IResponse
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

        public t_user_pilot t_user_pilot;
        public t_user_status t_user_status;
    }
}
