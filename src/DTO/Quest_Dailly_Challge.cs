/*
 * Daily quest challenge reply whose only payload is a t_user_quest_daily array with a public
 * setter, unlike the private setter in Cure_Quest_Dailly_Challenge.
 */
namespace DRADELOR.DTO
{
    public struct Quest_Dailly_Challge:IResponse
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

        public t_user_quest_daily[] t_user_quest_daily
        {
            get;set;
        }

        #endregion
    }
}
