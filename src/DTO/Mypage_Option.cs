/*
 * Option screen reply carrying a t_user_option and a pass_book record next to the IResponse
 * properties, both at their defaults in a fresh struct.
 */
namespace DRADELOR.DTO
{
    public struct Mypage_Option:IResponse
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
        public pass_book pass_book;
    }
}
