/*
 * MS unlock reply with the same field layout as MS_GradeUp: cleared_guidepost, one t_user_ms, MS
 * skills and unlock entries.
 */
namespace DRADELOR.DTO
{
    public struct MS_Unlock : IResponse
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

        public t_user_ms t_user_ms;
        public t_user_ms_skill[] t_user_ms_skill;
        public t_user_unlock[] t_user_unlock;
    }
}
