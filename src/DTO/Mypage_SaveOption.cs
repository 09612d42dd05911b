/*
 * Option save reply whose only payload is a t_user_option, placed after the IResponse properties.
 */
namespace DRADELOR.DTO
{
    public struct Mypage_SaveOption:IResponse
    {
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
        public t_user_option t_user_option;
    }
}
