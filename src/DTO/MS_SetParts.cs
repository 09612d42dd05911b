/*
 * Parts setting reply with cleared_guidepost and a t_user_parts_set array, which is null until
 * filled.
 */
namespace DRADELOR.DTO
{
    public struct MS_SetParts : IResponse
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

        public t_user_parts_set[] t_user_parts_set;
    }
}
