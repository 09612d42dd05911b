/*
 * Quest clear reply. Fields carry cleared_guidepost, status, a quest record, skill lists, unlocks,
 * daily quest entries and four NewResourcePair lists for drops, bonus drops, first rewards and
 * area clear rewards; compact auto-properties meet IResponse and ILoggableUpdateInfo.
 */
using DRADELOR.Model;
using DRADELOR.Growthy;

namespace DRADELOR.DTO
{
    public struct Quest_Clear:IResponse,ILoggableUpdateInfo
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

        /// <summary>
        /// The same flag name appears on Gacha_Execute.
        /// </summary>
        public int app_review_flag { get; set; }

        #endregion

        public t_user_status t_user_status;
        public t_user_quest user_quest;
        public t_user_ms_skill[] t_user_ms_skill_list;
        public t_user_pilot_skill[] t_user_pilot_skill_list;
        public t_user_unlock[] t_user_unlock;
        public t_user_quest_daily[] t_user_quest_daily;
        /// <summary>
        /// All four reward lists use NewResourcePair, not the ResourcePair type found on
        /// Gacha_Execute and Friend_Invite.
        /// </summary>
        public NewResourcePair[] drop_list;
        public NewResourcePair[] bonus_drop_list;
        public NewResourcePair[] first_reward_list;
        public NewResourcePair[] area_clear_reward;

        #region ILoggableUpdateInfo Members

        /// <summary>
        /// These compact auto-properties start null until set.
        /// </summary>
        public t_user_item[] t_user_item_list { get; set; }
        public t_user_parts[] t_user_parts_list { get; set; }
        public t_user_ms[] t_user_ms_list { get; set; }
        public t_user_ship[] t_user_ship_list { get; set; }
        public t_user_pilot[] t_user_pilot_list { get; set; }

        #endregion
    }
}
