/*
 * Pilot union reply: cleared_guidepost, one t_user_pilot, a t_user_pilot_skill array and a
 * t_user_status, beside the IResponse properties.
 */
namespace DRADELOR.DTO
{
    public struct Pilot_Union : IResponse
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
        public t_user_pilot_skill[] t_user_pilot_skill;
        public t_user_status t_user_status;
    }
}
