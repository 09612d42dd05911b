/*
 * Event top reply whose only payload is a gacha_tab property of type no_related_gacha_tab, placed
 * inside the IResponse region next to the interface properties.
 */
namespace DRADELOR.DTO
{
    public struct Event_Top : IResponse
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

        public no_related_gacha_tab gacha_tab
        {
            get;set;
        }

        #endregion
    }
}
