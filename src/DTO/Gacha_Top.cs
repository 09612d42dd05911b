/*
 * Gacha top reply with tab entries, a banner_path string and the user status, all as
 * auto-properties declared after the IResponse region.
 */
namespace DRADELOR.DTO
{
    public struct Gacha_Top : IResponse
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

        /// <summary>
        /// An array of gacha_tab, unlike the single no_related_gacha_tab on Event_Top.
        /// </summary>
        public gacha_tab[] tab
        {
            get;set;
        }

        public string banner_path
        {
            get;set;
        }

        public t_user_status t_user_status
        {
            get;
            set;
        }
    }
}
