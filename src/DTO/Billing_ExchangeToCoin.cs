/*
 * Coin exchange reply carrying cleared_guidepost and a t_user_status beside the IResponse
 * properties.
 */
namespace DRADELOR.DTO
{
    public struct Billing_ExchangeToCoin : IResponse
    {
        public int cleared_guidepost;
        public t_user_status t_user_status;

        #region IResponse Members

        /// <summary>
        /// The setter is private, so code outside this struct can read res_status but cannot assign
        /// it, unlike the other replies here.
        /// </summary>
        public int res_status
        {
            get;private set;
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
