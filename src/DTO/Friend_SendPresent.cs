/*
 * Present sending reply with cleared_guidepost and a t_user_status; the status field is declared
 * after the IResponse region but is an ordinary public field.
 */
namespace DRADELOR.DTO
{
    public struct Friend_SendPresent : IResponse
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

        public t_user_status t_user_status;
    }
}
