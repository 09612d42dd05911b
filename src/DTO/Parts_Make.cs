/*
 * Parts make reply with a single t_user_parts and no cleared_guidepost field, unlike Parts_Sell.
 */
namespace DRADELOR.DTO
{
    public struct Parts_Make:IResponse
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
        public t_user_parts t_user_parts;
    }
}
