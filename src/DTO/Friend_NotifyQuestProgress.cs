/*
 * Reply with no result fields of its own, carrying only the IResponse auto-properties, which are
 * zero or null in a default instance.
 */
namespace DRADELOR.DTO
{
    public struct Friend_NotifyQuestProgress:IResponse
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
    }
}
