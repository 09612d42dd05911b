/*
 * Present box receive reply declared as a class, so it is shared by reference. Fields carry
 * cleared_guidepost, present box entries, status and skill lists, while auto-properties satisfy
 * IResponse and ILoggableUpdateInfo with MS, parts, pilot, ship and item lists and an arena
 * record.
 */
using DRADELOR.Growthy;

namespace DRADELOR.DTO
{
    public class PresentBox_Receive : IResponse, ILoggableUpdateInfo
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

        #endregion

        public int cleared_guidepost;
        public t_user_present_box[] t_user_present_box;
        public t_user_status t_user_status;
        public t_user_ms_skill[] t_user_ms_skill_list;
        public t_user_pilot_skill[] t_user_pilot_skill_list;
        #region ILoggableUpdateInfo Members



        /// <summary>
        /// Each of these auto-properties is null on a new instance until set.
        /// </summary>
        public t_user_ms[] t_user_ms_list
        {
            get;set;
        }

        public t_user_parts[] t_user_parts_list
        {
            get;set;
        }

        public t_user_pilot[] t_user_pilot_list
        {
            get;set;
        }

        public t_user_ship[] t_user_ship_list
        {
            get;set;
        }

        public t_user_item[] t_user_item_list
        {
            get;set;
        }

        /// <summary>
        /// A single arena record in the loggable region, as in MyPage_GetGuidePostReward.
        /// </summary>
        public t_user_arena t_user_arena
        {
            get;
            set;
        }

        #endregion
    }
}
