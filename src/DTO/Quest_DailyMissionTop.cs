/*
 * The reply of Quest/DailyMissionTop: JsonMapper fills it from the JSON, so its field and property
 * names must match the reply's keys, and the four IResponse properties carry the status fields
 * every reply shares.
 */
using System;

namespace DRADELOR.DTO
{
    /// <summary>
    /// Daily mission top, with status and missions.
    /// </summary>
    [Serializable]
    public class Quest_DailyMissionTop : IResponse 
    {
        public t_user_status t_user_status;
        public t_user_daily_mission[] t_user_daily_mission;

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
