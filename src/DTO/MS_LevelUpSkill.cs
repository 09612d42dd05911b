/*
 * Skill level-up reply with cleared_guidepost, one t_user_ms_skill rather than an array, a user
 * status and unlock entries.
 */
namespace DRADELOR.DTO
{
    public struct MS_LevelUpSkill : IResponse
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

        public t_user_ms_skill t_user_ms_skill;
        public t_user_status t_user_status;
        public t_user_unlock[] t_user_unlock;
    }
}
