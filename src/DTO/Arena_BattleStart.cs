/*
 * Arena battle start reply: a token string and cleared_guidepost as fields, plus deck members and
 * arena data exposed as auto-properties inside the IResponse region.
 */
namespace DRADELOR.DTO
{
    public struct Arena_BattleStart : IResponse
    {
        public int cleared_guidepost;
        /// <summary>
        /// No format is checked here, and the token is null until assigned.
        /// </summary>
        public string token;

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

        public t_user_deck_member[] t_user_deck_member
        {
            get;
            set;
        }

        public t_user_arena t_user_arena
        {
            get;
            set;
        }

        #endregion
    }
}
