/*
 * Item use reply: cleared_guidepost, an array of t_user_item and a single t_user_ms named target.
 */
namespace DRADELOR.DTO
{
    public struct Item_Use:IResponse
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

        public t_user_item[] t_user_item;
        /// <summary>
        /// One record rather than an array, unlike t_user_item above.
        /// </summary>
        public t_user_ms target;
    }
}
