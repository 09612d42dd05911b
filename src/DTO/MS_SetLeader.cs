/*
 * Leader setting reply whose payload is cleared_guidepost and a t_user_status, next to the
 * IResponse properties.
 */
namespace DRADELOR.DTO
{
    public struct MS_SetLeader : IResponse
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

        public t_user_status t_user_status;
    }
}
