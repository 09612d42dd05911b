/*
 * Guidepost reward reply. Fields carry the guidepost record, one reward, an array of cleared-count
 * rewards, the status and skill lists, and the ILoggableUpdateInfo region adds MS, parts, pilot,
 * ship and item lists plus an arena record as auto-properties. A copy shares these arrays.
 */
using DRADELOR.Growthy;

namespace DRADELOR.DTO
{
    public struct MyPage_GetGuidePostReward : IResponse,ILoggableUpdateInfo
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
        public t_user_guidepost guidepost;
        public GuidePostReward reward;
        /// <summary>
        /// Same GuidePostReward type as reward, but an array, so one reply can hold several.
        /// </summary>
        public GuidePostReward[] cleared_count_reward;
        public t_user_status t_user_status;
        public t_user_ms_skill[] t_user_ms_skill_list;
        public t_user_pilot_skill[] t_user_pilot_skill_list;

        #region ILoggableUpdateInfo Members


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
        /// Sits in the ILoggableUpdateInfo region but holds a single record, not a list.
        /// </summary>
        public t_user_arena t_user_arena
        {
            get;
            set;
        }

        #endregion
    }
}
