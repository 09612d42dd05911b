/*
 * Arena BP purchase reply carrying cleared_guidepost, a t_user_arena and a t_user_status together
 * with the IResponse properties, so both records arrive in one value.
 */
namespace DRADELOR.DTO
{
    public struct Arena_PurchaseBP : IResponse
    {
        public int cleared_guidepost;
        public t_user_arena t_user_arena;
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
    }
}
