/*
 * First billing list reply; item_list holds billing_diamond entries, while Billing_Top2nd uses the
 * same field name for billing_coin entries.
 */
namespace DRADELOR.DTO
{
    public struct Billing_Top1st : IResponse
    {
        public billing_diamond[] item_list;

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
