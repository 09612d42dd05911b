/*
 * Charging reservation reply with an order_id string and an integer reservation_status; this
 * struct defines no meaning for the status values.
 */
namespace DRADELOR.DTO
{
    public struct Billing_ReserveCharging : IResponse
    {
        public string order_id;
        public int reservation_status;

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
