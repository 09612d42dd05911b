/*
 * Second billing list reply whose item_list holds billing_coin entries, with the IResponse
 * properties written in compact form.
 */
namespace DRADELOR.DTO
{
    public struct Billing_Top2nd : IResponse
    {
        public billing_coin[] item_list;

        #region IResponse Members

        public int res_status
        {
            get;set;
        }

        public int sv
        {
            get;set;
        }

        public string err_msg
        {
            get;set;
        }

        public int now
        {
            get;set;
        }

        #endregion
    }
}
