/*
 * Invite reply with cleared_guidepost, a user status and invitation_reward_list, a ResourcePair
 * array exposed as an auto-property; in a default struct that array is null.
 */
using DRADELOR.Model;

namespace DRADELOR.DTO
{
    public struct Friend_Invite : IResponse
    {
        public int cleared_guidepost;
        public t_user_status t_user_status;        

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

        public ResourcePair[] invitation_reward_list
        {
            get; set;
        }
    }
}
