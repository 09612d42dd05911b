/*
 * Daily quest challenge reply carrying cleared_guidepost, daily quest entries and a user status in
 * one struct.
 */
namespace DRADELOR.DTO
{
    public struct Cure_Quest_Dailly_Challenge:IResponse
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

        /// <summary>
        /// Private setters let only code inside this struct assign these two properties; outside
        /// code can only read them.
        /// </summary>
        public t_user_quest_daily[] t_user_quest_daily
        {
            get;private set;
        }

        public t_user_status t_user_status
        {
            get;private set;
        }

        #endregion
    }
}
