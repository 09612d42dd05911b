/*
 * MS evolution reply: cleared_guidepost and a single t_user_ms declared after the IResponse
 * region, with no arrays.
 */
namespace DRADELOR.DTO
{
    public struct MS_Evolution : IResponse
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

        #endregion

        public t_user_ms t_user_ms;
    }
}
